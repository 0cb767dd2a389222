/*
 * Serves resource types as a per-call WCF service. It reads them through the resource type
 * repository and returns DTOResourceType objects mapped by AutoMapper, except in GetDefault, which
 * copies the fields by hand. Add and Edit map a DTO to an entity, and Delete marks an entity
 * inactive by setting Active to "N"; each then calls Save, which commits the unit of work. Lists
 * put active entries first and order them by Title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using JALNETRA.Services.Mappings;
using JALNETRA.DataTransfer.ResourceType;
using JALNETRA.Data;
using JALNETRA.Data.Repositories;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Linq.Expressions;
using System.Transactions;
using AutoMapper;


namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ResourceTypeService : IResourceTypeService
    {
        private readonly IResourceTypeRepository _ResourceTypeRepository;
        private readonly IUnitOfWork _unitOfWork;

        public ResourceTypeService(IUnitOfWork unitOfWork, IResourceTypeRepository ResourceTypeRepository)
        {
            _unitOfWork = unitOfWork;
            _ResourceTypeRepository = ResourceTypeRepository;
        }

        public ResourceTypeService()
        {
            // One factory backs both the unit of work and the repository, so Save commits through
            // the same factory that reads and writes go through.
            IDatabaseFactory factory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(factory);
            _ResourceTypeRepository = new ResourceTypeRepository(factory);
        }


        public IEnumerable<DTOResourceType> GetAll()
        {
            // Active holds "Y" or "N" as text, and descending order puts "Y" before "N", so active
            // types come first, followed by the rest in Title order.
            var model = _ResourceTypeRepository.GetAll().OrderByDescending(a => a.Active).ThenBy(t => t.Title);
            return AutoMapper.Mapper.Map<IEnumerable<DTOResourceType>>(model);
        }
        public IEnumerable<DTOResourceType> GetAllActive()
        {
            var model = _ResourceTypeRepository.GetMany(g => (g.Active == "Y")).OrderByDescending(a => a.Active).ThenBy(t => t.Title);
            return AutoMapper.Mapper.Map<IEnumerable<DTOResourceType>>(model);
        }

        public IEnumerable<DTOResourceType> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns every resource type, including inactive ones; otherwise
            // Title or Description must contain the term.
            var model = string.IsNullOrEmpty(term) ? _ResourceTypeRepository.GetAll() : _ResourceTypeRepository.GetMany(x => x.Title.Contains(term) || x.Description.Contains(term));
            // Mapping happens before sorting, so the ordering below runs over DTOs. The default
            // order puts active types first, then sorts by Title.
            var modelOrder = AutoMapper.Mapper.Map<IEnumerable<DTOResourceType>>(model);
            if (sortBy != "")
            {
                return modelOrder.OrderBy(sortBy, sortDirection);
            }
            return (modelOrder.OrderByDescending(x => x.Active).ThenBy(x => x.Title));
        }

        public DTOResourceType Get(int id)
        {
            var model = _ResourceTypeRepository.GetById(id);
            return AutoMapper.Mapper.Map<DTOResourceType>(model);
        }

        public void Add(DTOResourceType dtoResourceType)
        {
            var model = new JALNETRA.Domain.Entities.ResourceType();
            model = AutoMapper.Mapper.Map<JALNETRA.Domain.Entities.ResourceType>(dtoResourceType);
            _ResourceTypeRepository.Add(model);
            this.Save();
        }

        public void Delete(int id, string user)
        {
            var model = _ResourceTypeRepository.GetById(id);
            // Soft delete: the row stays but is flagged inactive, with who disabled it and the
            // local time, so GetAllActive no longer returns it.
            model.Active = "N";
            model.DisabledBy = user;
            model.DsabledAt = DateTime.Now;
            _ResourceTypeRepository.Update(model);
            Save();
        }

        public void Edit(DTOResourceType dtoResourceType)
        {
            var model = new JALNETRA.Domain.Entities.ResourceType();
            // Update receives a new entity built only from the DTO, not the stored row.
            model = AutoMapper.Mapper.Map<JALNETRA.Domain.Entities.ResourceType>(dtoResourceType);
            _ResourceTypeRepository.Update(model);
            this.Save();
        }


        public void Save()
        {
            _unitOfWork.Commit();
        }

        public DTOResourceType GetDefault()
        {
            // Looks for a type whose Title equals "RTC" exactly; when none exists, the method
            // returns null instead of throwing.
            var model = _ResourceTypeRepository.GetMany(r => r.Title.Equals("RTC")).FirstOrDefault();
            if (model != null)
            {
                return new DTOResourceType()
                {
                    Title = model.Title,
                    Active = model.Active,
                    CreatedAt = model.CreatedAt,
                    CreatedBy = model.CreatedBy,
                    Description = model.Description,
                    DisabledBy = model.DisabledBy,
                    DisplayOrder = model.DisplayOrder,
                    DsabledAt = model.DsabledAt,
                    Id = model.Id,
                    Weight = model.Weight
                };
            }
            else
            {
                return null;
            }
        }
    }
}

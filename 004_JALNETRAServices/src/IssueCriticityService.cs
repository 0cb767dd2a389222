/*
 * Serves issue criticity records over WCF and uses AutoMapper to convert between IssueCriticity
 * entities and DTOIssueCriticity objects. Reads go through the repository and list active rows
 * ("Y") before inactive ones, then sort by title. Add, Edit and Delete each stage one change on
 * the repository and then call Save, which commits the unit of work in that same call. Delete
 * keeps the row: it marks it inactive and records who disabled it and when.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using JALNETRA.DataTransfer.IssueCriticity;
using System.Collections.Generic;
using System;
using System.Linq;
using AutoMapper;
using AutoMapper.QueryableExtensions;

using JALNETRA.Data;

using System.ServiceModel;
using System.ServiceModel.Activation;


namespace JALNETRA.Services
{
    /// <summary>
    /// With PerCall, WCF creates a new service instance for each request, so each request runs a
    /// constructor and gets its own repository and unit of work.
    /// </summary>
    [AutomapServiceBehavior()]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class IssueCriticityService : IIssueCriticityService
    {

        private readonly IIssueCriticityRepository _IssueCriticityRepository;
        private readonly IUnitOfWork _unitOfWork;

        public IssueCriticityService(IUnitOfWork unitOfWork, IIssueCriticityRepository IssueCriticityRepository)
        {
            _unitOfWork = unitOfWork;
            _IssueCriticityRepository = IssueCriticityRepository;
        }

        /// <summary>
        /// When the host builds the service itself, one DatabaseFactory is created and passed to
        /// both the unit of work and the repository, so the two share a single factory.
        /// </summary>
        public IssueCriticityService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _IssueCriticityRepository = new IssueCriticityRepository(databaseFactory);
        }       

        public IEnumerable<DTOIssueCriticity> GetAll()
        {
            // A descending sort on the "Y"/"N" flag puts active rows first. For example, (N,
            // Alpha), (Y, Beta), (Y, Alpha) come out as (Y, Alpha), (Y, Beta), (N, Alpha).
            var _IssueCriticitys = _IssueCriticityRepository.GetAll()
                                                                .OrderByDescending(a => a.Active)
                                                                .ThenBy(t => t.Title);
            return Mapper.Map<IEnumerable<DTOIssueCriticity>>(_IssueCriticitys);
        }


        public IEnumerable<DTOIssueCriticity> GetAllActive()
        {
            // Only "Y" rows pass the filter, so every row has the same Active key and the order
            // depends on Title alone.
            var _IssueCriticitys = _IssueCriticityRepository.GetMany(g => g.Active == "Y")
                                                                .OrderByDescending(a => a.Active)
                                                                .ThenBy(t => t.Title);
            return Mapper.Map<IEnumerable<DTOIssueCriticity>>(_IssueCriticitys);
        }

        public IEnumerable<DTOIssueCriticity> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            IEnumerable<DTOIssueCriticity> _IssueCriticitys;


            // A null or empty term returns every row. Otherwise a row matches when the term
            // appears in its Title or its Description.
            if (String.IsNullOrEmpty(term))
                _IssueCriticitys = Mapper.Map<IEnumerable<DTOIssueCriticity>>(_IssueCriticityRepository.GetAll());
            else
                _IssueCriticitys = Mapper.Map<IEnumerable<DTOIssueCriticity>>(_IssueCriticityRepository.GetMany(x => x.Title.Contains(term) || x.Description.Contains(term)));



            // Sorting runs on the mapped DTOs. Any sortBy other than the empty string, null
            // included, goes to the string-named OrderBy; an empty sortBy falls back to active
            // first, then title.
            if (sortBy != "")
                return _IssueCriticitys.OrderBy(sortBy, sortDirection);
            else
                return _IssueCriticitys.OrderByDescending(a => a.Active)
                                            .ThenBy(t => t.Title);
        }

        public DTOIssueCriticity Get(int id)
        {
            IssueCriticity _DBIssueCriticity = _IssueCriticityRepository.GetById(id);
            return Mapper.Map<DTOIssueCriticity>(_DBIssueCriticity);
        }

        public void Add(DTOIssueCriticity dtoIssueCriticity)
        {
            IssueCriticity _IssueCriticity = new IssueCriticity();
            _IssueCriticity = Mapper.Map<IssueCriticity>(dtoIssueCriticity);
            _IssueCriticityRepository.Add(_IssueCriticity);
            Save();
        }

        /// <summary>
        /// This is a soft delete. Afterwards GetAll still lists the row, after the active ones,
        /// while GetAllActive leaves it out.
        /// </summary>
        public void Delete(int id, string user)
        {
            IssueCriticity _IssueCriticity = _IssueCriticityRepository.GetById(id);

            _IssueCriticity.Active = "N";
            _IssueCriticity.DisabledBy = user;
            _IssueCriticity.DisabledAt = DateTime.Now;
            _IssueCriticityRepository.Update(_IssueCriticity);
            Save();
        }

        /// <summary>
        /// The entity is built entirely from the DTO, so the stored record takes the DTO's value
        /// for every mapped property.
        /// </summary>
        public void Edit(DTOIssueCriticity dtoIssueCriticity)
        {
            IssueCriticity _IssueCriticity = new IssueCriticity();
            _IssueCriticity = Mapper.Map<IssueCriticity>(dtoIssueCriticity);
            _IssueCriticityRepository.Update(_IssueCriticity);
            Save();
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}

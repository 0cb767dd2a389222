/*
 * Serves project type records as DTOs and commits changes through a repository and a unit of work
 * that share one database factory. Read methods map entities with AutoMapper and sort active rows
 * first. GetAllProjectTypes caches a short active-only list under the ProjectTypes key. Every
 * write commits through Save and then drops that entry through Clear, so the cache never outlives
 * a committed change made here. The key differs from the project status key, so clearing one list
 * leaves the other cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.ProjectType;
using JALNETRA.Domain.Entities;
using System.ServiceModel;
using AutoMapper;
using JALNETRA.Services.Mappings;
using System.ServiceModel.Activation;
using JALNETRA.Services.Cache;

namespace JALNETRA.Services
{
    /// <summary>
    /// With PerCall instancing, each call builds its own service and its own repository and unit of
    /// work.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]

    public class ProjectTypeService : IProjectTypeService
    {
        private readonly IProjectTypeRepository _ProjectTypeRepository;
        private readonly IUnitOfWork _unitOfWork;

        public ProjectTypeService(IUnitOfWork unitOfWork, IProjectTypeRepository ProjectTypeRepository)
        {
            _unitOfWork = unitOfWork;
            _ProjectTypeRepository = ProjectTypeRepository;
        }

        public ProjectTypeService()
        {
            // Sharing this factory ties the repository's changes to the commit made in Save.
            var _databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(_databaseFactory);
            _ProjectTypeRepository = new ProjectTypeRepository(_databaseFactory);
        }

        public IEnumerable<DTOProjectType> GetAll()
        {
            // Y sorts after N, so descending order lists active types first, then by Title within
            // each group.
            var query = Mapper.Map<IEnumerable<DTOProjectType>>
                (   _ProjectTypeRepository
                    .GetAll().OrderByDescending(a => a.Active)
                    .ThenBy(t => t.Title)
                );
            return query;
        }


        public IEnumerable<DTOProjectType> GetAllActive()
        {
            var query = Mapper.Map<IEnumerable<DTOProjectType>>
                (_ProjectTypeRepository
                    .GetMany(g => g.Active == "Y").OrderByDescending(a => a.Active)
                    .ThenBy(t => t.Title)
                );
            return query;
        }


        public IEnumerable<DTOProjectType> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term skips filtering. Otherwise numeric fields are turned into text
            // before matching, so term 3 finds Id 3, Id 30 or Weight 13.
            var q = Mapper.Map<IEnumerable<DTOProjectType>>(
                string.IsNullOrEmpty(term) ? _ProjectTypeRepository.GetAll() :
                _ProjectTypeRepository.GetMany(x => x.Id.ToString().Contains(term) ||
                x.Title.Contains(term) || x.Description.Contains(term) ||
                x.Weight.ToString().Contains(term) ||
                x.DisplayOrder.ToString().Contains(term) ||
                x.Active.Contains(term)));             
            // The default ordering adds DisplayOrder between the active flag and Title, which
            // GetAll does not use.
            if (sortBy != "")
                return q.OrderBy(sortBy, sortDirection);          
            
            return q.OrderByDescending(a => a.Active)
                .ThenBy(d => d.DisplayOrder).ThenBy(t => t.Title);
        }

        public DTOProjectType Get(int id)
        {
            return Mapper.Map<DTOProjectType>(_ProjectTypeRepository.GetById(id));            
        }

        public void Add(DTOProjectType dtoProjectType)
        {
            
            var ProjectType = new ProjectType();
            ProjectType = Mapper.Map<ProjectType>(dtoProjectType);

            _ProjectTypeRepository.Add(ProjectType);
            Save();
            Clear();
        }


        public void Delete(int id, string user)
        {
            var ProjectType = _ProjectTypeRepository.GetById(id);
            // The record stays in the table: it is disabled, and the user and local time are
            // stamped on it.
            ProjectType.Active = "N";
            ProjectType.DisabledBy = user;
            ProjectType.DisabledAt = DateTime.Now;
            _ProjectTypeRepository.Update(ProjectType);
            
            // Committing before Clear means the rebuilt cached list reads the saved state.
            Save();
            Clear();
        }

        public void Edit(DTOProjectType dtoProjectType)
        {
            // Mapping replaces the blank entity just created, so the Id to update comes from the
            // DTO.
            var ProjectType = new ProjectType();
            ProjectType = Mapper.Map<ProjectType>(dtoProjectType);

            _ProjectTypeRepository.Update(ProjectType);
            Save();
                        Clear();
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }


        public IEnumerable<DTOProjectType> GetAllProjectTypes()
        {
            var cacheKey = string.Format("com.dorlatra.jalnetra.{0}", "ProjectTypes");

            return CacheFactory.CreateNewSystemCache().GetOrSet(cacheKey, () =>
            {
                // Active rows only, in DisplayOrder, with just colours, Id and Title in each DTO.
                var query = _ProjectTypeRepository.GetMany(x => x.Active == "Y").OrderBy(o => o.DisplayOrder).Select(x => new DTOProjectType
                {
                    ChartBgColor = x.ChartBgColor,
                    BgColor = x.BgColor,
                    Id = x.Id,
                    Title = x.Title
                });

                return query;
            });
        }
        private void Clear()
        {
            // This is the same key GetAllProjectTypes uses, which is what makes the removal take
            // effect.
            var cacheKey = string.Format("com.dorlatra.jalnetra.{0}", "ProjectTypes");
            CacheFactory.CreateNewSystemCache().Remove(cacheKey);
        }

    }
}

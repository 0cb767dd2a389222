/*
 * A per-call WCF service exposes project criticity records as DTOs, reading through the repository
 * and mapping entities with AutoMapper. Add, Edit and Delete each change the repository, commit
 * through the unit of work in Save, and then call Clear. Clear removes the cached list of active
 * records that GetAllProjectCriticity builds, so the next call rebuilds it from the repository.
 * Delete is a soft delete: it marks the row inactive and records who disabled it and when.
 */
using JALNETRA.Common;
using JALNETRA.Data;
using System.Collections.Generic;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.ProjectCriticity;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Cache;
using AutoMapper;
using JALNETRA.Services.Mappings;
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectCriticityService : IProjectCriticityService
    {
        #region "Private Member(s)..."

        private readonly IProjectCriticityRepository _ProjectCriticityRepository;
        private readonly IUnitOfWork _unitOfWork;

        #endregion

        #region Constructor(s)...

        /// <summary>
        /// Takes its dependencies from the caller, while the parameterless constructor builds its
        /// own.
        /// </summary>
        public ProjectCriticityService(IUnitOfWork unitOfWork, IProjectCriticityRepository ProjectCriticityRepository)
        {
            _unitOfWork = unitOfWork;
            _ProjectCriticityRepository = ProjectCriticityRepository;
        }


        /// <summary>
        /// Gives the same DatabaseFactory instance to both the unit of work and the repository.
        /// </summary>
        public ProjectCriticityService()
        {
            var databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _ProjectCriticityRepository = new ProjectCriticityRepository(databaseFactory);
        }
        #endregion

        public IEnumerable<DTOProjectCriticity> GetAll()
        {
            // Active holds "Y" or "N", and "Y" sorts after "N", so sorting descending lists active
            // rows first, then orders by title.
            return Mapper.Map<IEnumerable<DTOProjectCriticity>>
                (_ProjectCriticityRepository.GetAll().OrderByDescending(a => a.Active).ThenBy(t => t.Title));
        }

        public IEnumerable<DTOProjectCriticity> GetAllActive()
        {
            var data = _ProjectCriticityRepository.GetMany(g => g.Active == "Y").OrderByDescending(a => a.Active).ThenBy(t => t.Title);
            var mapperData = Mapper.Map<IEnumerable<DTOProjectCriticity>>(data);
            return mapperData;
        }

        public IEnumerable<DTOProjectCriticity> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A non-empty term is matched as a substring against the text of every column, numeric
            // ones included, so "1" matches Id 10 as well as a weight of 1. A null or empty term
            // returns all rows.
            IEnumerable<DTOProjectCriticity> result =
                Mapper.Map<IEnumerable<DTOProjectCriticity>>
                (!string.IsNullOrEmpty(term)
                    ? _ProjectCriticityRepository.GetMany(x => x.Id.ToString().Contains(term) || x.Title.Contains(term) || x.Description.Contains(term) || x.Acronym.Contains(term) || x.Weight.ToString().Contains(term) || x.DisplayOrder.ToString().Contains(term) || x.Active.Contains(term))
                    : _ProjectCriticityRepository.GetAll());

            // Sorting runs in memory on the mapped DTOs; a non-empty sortBy names the column and
            // sortDirection picks the direction.
            if (sortBy != "")
            {
                var orderBy = result.OrderBy(sortBy, sortDirection);
                return orderBy;
            }
            else
            {
                // With no sort column given, active rows come first, then rows are ordered by
                // DisplayOrder.
                var orderBy = result.OrderByDescending(x => x.Active).ThenBy(x => x.DisplayOrder);
                return orderBy;
            }
        }

        public DTOProjectCriticity Get(int id)
        {
            return Mapper.Map<DTOProjectCriticity>(_ProjectCriticityRepository.GetById(id));
        }

        public void Add(DTOProjectCriticity dtoProjectCriticity)
        {
            var obj = new ProjectCriticity();
            obj = Mapper.Map<ProjectCriticity>(dtoProjectCriticity);

            _ProjectCriticityRepository.Add(obj);
            Save();
            Clear();
        }

        public void Delete(int id, string user)
        {
            var obj = _ProjectCriticityRepository.GetById(id);
            // The row is kept and only marked inactive, so GetAll and GetByTerm still return it.
            obj.Active = "N";
            obj.DisabledBy = user;
            obj.DsabledAt = DateTime.Now;
            _ProjectCriticityRepository.Update(obj);
            Save();
            Clear();
        }

        public void Edit(DTOProjectCriticity dtoProjectCriticity)
        {
            // The entity is built entirely from the DTO, so every field the DTO leaves unset is
            // passed to Update unset.
            var obj = new ProjectCriticity();
            obj = Mapper.Map<ProjectCriticity>(dtoProjectCriticity);
            _ProjectCriticityRepository.Update(obj);
            Save();
            Clear();
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }

        public IEnumerable<DTOProjectCriticity> GetAllProjectCriticity()
        {
            // This key must stay identical to the one in Clear, or writes will leave a stale list
            // in the cache.
            string cachekey = string.Format("com.dorlatra.jalnetra.{0}", "ProjectCriticity");
            Common.Cache.ICacheService systemCache = CacheFactory.CreateNewSystemCache();
            // The cached DTOs carry only Id, Title and the two colours, ordered by DisplayOrder.
            // They are kept until Clear removes the key.
            var cachedData = systemCache.GetOrSet(cachekey, () => 
            _ProjectCriticityRepository.GetMany(x => x.Active == "Y").OrderBy(o => o.DisplayOrder)
                .Select(x => new DTOProjectCriticity()
            {
                ChartBgColor = x.ChartBgColor,
                BgColor=x.BgColor,
                Id = x.Id,
                Title = x.Title

            }));
            return cachedData;
        }

        private void Clear()
        {
            // Called after every commit so that GetAllProjectCriticity reflects the write.
            Common.Cache.ICacheService systemCache = CacheFactory.CreateNewSystemCache();
            string cachekey = string.Format("com.dorlatra.jalnetra.{0}", "ProjectCriticity");
            systemCache.Remove(cachekey);

        }
    }
}

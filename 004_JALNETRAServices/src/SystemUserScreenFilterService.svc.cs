/*
 * Manages saved per-user screen filters as a per-call WCF service. Plain filters are mapped
 * between entity and DTO with AutoMapper. Filters for the "Report - Custom Pivot" screen of the
 * "iDemand" system keep their value as a JSON string. Every write goes through the repository,
 * then Save commits the unit of work, then Clear drops the cached filter list for that user and
 * tax id, so GetAllDemandCustomPivotFilterCached reloads it on the next call. The cache key format
 * appears in both the cached getter and Clear and must stay identical in the two.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.ServiceModel;
using System.Web.Mvc;
using AutoMapper;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Services.Mappings;
using JALNETRA.DataTransfer.SystemUserScreenFilter;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Repositories;
using System.ServiceModel.Activation;
using Newtonsoft.Json;
using JALNETRA.Data;
using JALNETRA.Services.Cache;

namespace JALNETRA.Services
{
    /// <summary>
    /// With per-call instancing each request gets a new instance, so the repository and
    /// unit-of-work fields are never shared between requests.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SystemUserScreenFilterService : ISystemUserScreenFilterService
    {
        #region Initializaion
        private readonly ISystemUserScreenFilterRepository _SystemUserScreenFilterRepository;
        private readonly IJalnetraScreenRepository _JalnetraScreenRepository;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// The screen repository is not injected; it is built from the factory that
        /// UnitOfWork.DatabaseFactoryOf returns for the supplied unit of work.
        /// </summary>
        public SystemUserScreenFilterService(IUnitOfWork unitOfWork, ISystemUserScreenFilterRepository SystemUserScreenFilterRepository)
        {
            _unitOfWork = unitOfWork;
            _SystemUserScreenFilterRepository = SystemUserScreenFilterRepository;
            IDatabaseFactory dbfactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _JalnetraScreenRepository = new JalnetraScreenRepository(dbfactory);
        }
        /// <summary>
        /// One factory feeds the unit of work and both repositories, so Save commits against the
        /// same factory the repositories read and write through.
        /// </summary>
        public SystemUserScreenFilterService()
        {
            IDatabaseFactory dbfactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(dbfactory);
            _SystemUserScreenFilterRepository = new SystemUserScreenFilterRepository(dbfactory);
            _JalnetraScreenRepository = new JalnetraScreenRepository(dbfactory);
        }
        #endregion
        public IEnumerable<DTOSystemUserScreenFilter> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOSystemUserScreenFilter>>(_SystemUserScreenFilterRepository.GetAll());
        }
        public IEnumerable<DTOSystemUserScreenFilter> GetAllActive()
        {
            return Mapper.Map<IEnumerable<DTOSystemUserScreenFilter>>(_SystemUserScreenFilterRepository.GetAll());
        }
        /// <summary>
        /// A null or empty term returns every filter; otherwise a filter matches when its Name or
        /// Description contains the term, e.g. term "north" matches Name "north zone". Only an
        /// exact empty sortBy skips sorting; a null sortBy still goes to the OrderBy extension.
        /// </summary>
        public IEnumerable<DTOSystemUserScreenFilter> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            var list = (Mapper.Map<IEnumerable<DTOSystemUserScreenFilter>>(string.IsNullOrEmpty(term) ? _SystemUserScreenFilterRepository.GetAll() :
                                                                                                            _SystemUserScreenFilterRepository.GetMany(x => (x.Name.Contains(term)
                                                                                                                                                         || x.Description.Contains(term))
                                                                                                                                                )));
            if (sortBy != "")
                return list.OrderBy(sortBy, sortDirection);
            else
                return list;

        }

        public DTOSystemUserScreenFilter Get(int id)
        {
            return Mapper.Map<DTOSystemUserScreenFilter>(_SystemUserScreenFilterRepository.GetById(id));
        }

        /// <summary>
        /// The new entity is discarded and replaced by the mapped DTO. Save runs before Clear, so
        /// if Commit throws, the cached list is left untouched.
        /// </summary>
        public void Add(DTOSystemUserScreenFilter dtoSystemUserScreenFilter)
        {
            SystemUserScreenFilter SystemUserScreenFilter = new SystemUserScreenFilter();
            SystemUserScreenFilter = Mapper.Map<SystemUserScreenFilter>(dtoSystemUserScreenFilter);
            _SystemUserScreenFilterRepository.Add(SystemUserScreenFilter);
            Save();
            Clear(SystemUserScreenFilter.SystemUserId, SystemUserScreenFilter.TaxId);
        }

        /// <summary>
        /// The entity is loaded before deletion so its SystemUserId and TaxId are still at hand for
        /// clearing the cache afterwards.
        /// </summary>
        public void Delete(int id, string user)
        {
            SystemUserScreenFilter SystemUserScreenFilter = _SystemUserScreenFilterRepository.GetById(id);
            _SystemUserScreenFilterRepository.Delete(SystemUserScreenFilter);
            Save();
            Clear(SystemUserScreenFilter.SystemUserId, SystemUserScreenFilter.TaxId);
        }

        /// <summary>
        /// The updated entity is built from the DTO alone, not loaded first, so every mapped field,
        /// including unchanged ones, comes from the caller.
        /// </summary>
        public void Edit(DTOSystemUserScreenFilter dtoSystemUserScreenFilter)
        {
            SystemUserScreenFilter SystemUserScreenFilter = new SystemUserScreenFilter();
            SystemUserScreenFilter = Mapper.Map<SystemUserScreenFilter>(dtoSystemUserScreenFilter);
            _SystemUserScreenFilterRepository.Update(SystemUserScreenFilter);
            Save();
            Clear(SystemUserScreenFilter.SystemUserId, SystemUserScreenFilter.TaxId);
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// The key joins user and tax id, e.g. user "u1" and tax "T9" end in
        /// "SystemUserScreenFilter.u1.T9". The lambda yields the list stored under that key, with
        /// only Id and Name filled in each DTO.
        /// </summary>
        public IEnumerable<DTOSystemUserScreenFilter> GetAllDemandCustomPivotFilterCached(string systemUserId, string taxId)
        {
            return CacheFactory.CreateNewSystemCache().GetOrSet(string.Format("com.dorlatra.jalnetra.{0}", $"SystemUserScreenFilter.{systemUserId}.{taxId}"), () => _SystemUserScreenFilterRepository.GetMany(x => x.SystemUserId == systemUserId && x.TaxId == taxId && x.JalnetraScreen.Name == "Report - Custom Pivot" && x.JalnetraScreen.JalnetraSystem.Name == "iDemand")
                                                                                     .Select(x => new DTOSystemUserScreenFilter()
                                                                                     {
                                                                                         Id = x.Id,
                                                                                         Name = x.Name
                                                                                     }
                                                                                          ));
        }

        /// <summary>
        /// Unlike the cached variant this reads the repository every time and fills the descriptive
        /// fields. It leaves Value and C3RenderOption unset, so callers needing the pivot settings
        /// use GetDemandCustomPivotFilterById.
        /// </summary>
        public IEnumerable<DTOSystemUserScreenFilterWithValue<DTOCustomPivotFilter>> GetAllDemandCustomPivotFilterByUser(string systemUserId, string taxId)
        {
            return _SystemUserScreenFilterRepository.GetMany(x => x.SystemUserId == systemUserId && x.TaxId == taxId && x.JalnetraScreen.Name == "Report - Custom Pivot" && x.JalnetraScreen.JalnetraSystem.Name == "iDemand")
                                                    .Select(x => new DTOSystemUserScreenFilterWithValue<DTOCustomPivotFilter>()
                                                    {
                                                        Name = x.Name,
                                                        JalnetraScreenId = x.JalnetraScreenId,
                                                        Description = x.Description,
                                                        Id = x.Id,
                                                        SystemUserId = x.SystemUserId,
                                                        TaxId = x.TaxId
                                                    }
                                                         );
        }

        /// <summary>
        /// The screen and system conditions are part of the query, so an id that belongs to a
        /// filter on another screen returns null just like a missing id.
        /// </summary>
        public DTOSystemUserScreenFilterWithValue<DTOCustomPivotFilter> GetDemandCustomPivotFilterById(int id)
        {
            var systemUserScreenFilter = _SystemUserScreenFilterRepository.GetMany(x => x.Id == id && x.JalnetraScreen.Name == "Report - Custom Pivot" && x.JalnetraScreen.JalnetraSystem.Name == "iDemand").FirstOrDefault();
            if (systemUserScreenFilter == null)
                return null;
            return new DTOSystemUserScreenFilterWithValue<DTOCustomPivotFilter>()
            {
                Id = systemUserScreenFilter.Id,
                Description = systemUserScreenFilter.Description,
                JalnetraScreenId = systemUserScreenFilter.JalnetraScreenId,
                Name = systemUserScreenFilter.Name,
                SystemUserId = systemUserScreenFilter.SystemUserId,
                TaxId = systemUserScreenFilter.TaxId,
                Value = JsonConvert.DeserializeObject<DTOCustomPivotFilter>(systemUserScreenFilter.JsonValue),
                C3RenderOption = (dynamic)systemUserScreenFilter.C3RenderOption
            };
        }

        /// <summary>
        /// The screen id is looked up by screen and system name rather than taken from the DTO, so
        /// every filter saved here is tied to the custom pivot screen.
        /// </summary>
        public void AddDemandCustomPivotFilter(DTOSystemUserScreenFilterWithValue<DTOCustomPivotFilter> systemUserScreenFilter)
        {
            var jalnetraScreen = _JalnetraScreenRepository.GetMany(x => x.Name == "Report - Custom Pivot" && x.JalnetraSystem.Name == "iDemand").FirstOrDefault();
            // Null vals, cols or rows become empty arrays before serialization, so the stored JSON
            // holds [] instead of null for them.
            FillInitCustomPivotFilter(systemUserScreenFilter.Value);
            SystemUserScreenFilter db = new SystemUserScreenFilter()
            {
                Name = systemUserScreenFilter.Name,
                Description = systemUserScreenFilter.Description,
                SystemUserId = systemUserScreenFilter.SystemUserId,
                TaxId = systemUserScreenFilter.TaxId,
                JalnetraScreenId = jalnetraScreen.Id,
                JsonValue = JsonConvert.SerializeObject(systemUserScreenFilter.Value),
                C3RenderOption = systemUserScreenFilter.C3RenderOption
            };
            _SystemUserScreenFilterRepository.Add(db);
            Save();
            Clear(systemUserScreenFilter.SystemUserId, systemUserScreenFilter.TaxId);
        }

        /// <summary>
        /// The existing row is loaded by Id and its fields are overwritten one by one, then Update
        /// and Save persist them.
        /// </summary>
        public void EditDemandCustomPivotFilter(DTOSystemUserScreenFilterWithValue<DTOCustomPivotFilter> systemUserScreenFilter)
        {
            var jalnetraScreen = _JalnetraScreenRepository.GetMany(x => x.Name == "Report - Custom Pivot" && x.JalnetraSystem.Name == "iDemand").FirstOrDefault();
            // Normalizing here keeps edited filters in the same JSON shape as added ones.
            FillInitCustomPivotFilter(systemUserScreenFilter.Value);
            var db = _SystemUserScreenFilterRepository.GetById(systemUserScreenFilter.Id);
            db.Name = systemUserScreenFilter.Name;
            db.Description = systemUserScreenFilter.Description;
            db.SystemUserId = systemUserScreenFilter.SystemUserId;
            db.TaxId = systemUserScreenFilter.TaxId;
            db.JalnetraScreenId = jalnetraScreen.Id;
            db.JsonValue = JsonConvert.SerializeObject(systemUserScreenFilter.Value);
            db.C3RenderOption = systemUserScreenFilter.C3RenderOption;
            _SystemUserScreenFilterRepository.Update(db);
            Save();
            // The key is built from the user and tax id in the incoming DTO.
            Clear(systemUserScreenFilter.SystemUserId, systemUserScreenFilter.TaxId);
        }

        /// <summary>
        /// The key must match the one in GetAllDemandCustomPivotFilterCached exactly, or removal
        /// misses the cached entry and stale lists are served.
        /// </summary>
        private void Clear(string systemUserId, string taxId)
        {
            CacheFactory.CreateNewSystemCache().Remove(string.Format("com.dorlatra.jalnetra.{0}", $"SystemUserScreenFilter.{systemUserId}.{taxId}"));
        }

        /// <summary>
        /// Changes the passed object in place, so the caller's DTO also ends up with empty arrays
        /// where it had nulls; arrays that are already set, even empty ones, are kept.
        /// </summary>
        private void FillInitCustomPivotFilter(DTOCustomPivotFilter customPivotFilter)
        {
            if (customPivotFilter.vals == null)
                customPivotFilter.vals = new string[0];
            if (customPivotFilter.cols == null)
                customPivotFilter.cols = new string[0];
            if (customPivotFilter.rows == null)
                customPivotFilter.rows = new string[0];
        }
    }
}

/*
 * Stores each user's saved pivot filters, whose settings are kept as JSON, and lists the pivot
 * data sources they draw on, behind a per-call WCF service. Reads map entities to DTOs, either
 * directly or through AutoMapper. Add, edit and delete each commit through the unit of work and
 * then remove one cache entry. That entry's key is built from the system name, user id and tax id,
 * so the next cached list read reloads from the repository. The public demand and project methods
 * pass the fixed names "iDemand" or "iProject" to shared private helpers, which filter on the data
 * source's system name.
 */
using System.Collections.Generic;
using System.Linq;
using JALNETRA.DataTransfer;
using JALNETRA.DataTransfer.SystemUserPivotFilter;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Repositories;
using Newtonsoft.Json;
using JALNETRA.Services.Mappings;
using System.ServiceModel;
using System.ServiceModel.Activation;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Services.Cache;

namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives each call a fresh instance, so the repositories and unit of work held in
    /// fields are never shared between calls even though ConcurrencyMode is Multiple.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class SystemUserPivotFilterService : ISystemUserPivotFilterService
    {
        /// <summary>
        /// Filter entities, whose JsonValue column holds the serialized DTOCustomPivotFilter.
        /// </summary>
        readonly ISystemUserPivotFilterRepository _SystemUserPivotFilterRepository;
        /// <summary>
        /// Data source lookups, used both for listing and for resolving the system name that forms
        /// part of the cache key.
        /// </summary>
        readonly IPivotDataSourceRepository _PivotDataSourceRepository;
        readonly IJalnetraSystemRepository _JalnetraSystemRepository;
        readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Takes the pivot data source repository from the database factory behind the given unit
        /// of work, so its reads use the same factory as the injected unit of work.
        /// </summary>
        public SystemUserPivotFilterService(IUnitOfWork unitOfWork,
              ISystemUserPivotFilterRepository SystemUserPivotFilterRepository)
        {
            this._unitOfWork = unitOfWork;
            this._SystemUserPivotFilterRepository = SystemUserPivotFilterRepository;
            IDatabaseFactory factory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._PivotDataSourceRepository = new PivotDataSourceRepository(factory);
        }

        /// <summary>
        /// One DatabaseFactory is passed to the unit of work and every repository, so Save commits
        /// changes made through any of them together.
        /// </summary>
        public SystemUserPivotFilterService()
        {
            var factory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(factory);
            this._SystemUserPivotFilterRepository = new SystemUserPivotFilterRepository(factory);
            this._JalnetraSystemRepository = new JalnetraSystemRepository(factory);
            this._PivotDataSourceRepository = new PivotDataSourceRepository(factory);
        }

        #region Implementation ISystemUserPivotFilterService

        /// <summary>
        /// Maps every stored filter through the AutoMapper configuration, with no filtering by user
        /// or system.
        /// </summary>
        public IEnumerable<JALNETRA.DataTransfer.SystemUserPivotFilter.DTOSystemUserPivotFilter> GetAll()
        {
             return AutoMapper.Mapper.Map<IEnumerable<DTOSystemUserPivotFilter>>(_SystemUserPivotFilterRepository.GetAll());
        }

        public IEnumerable<DTOSystemUserPivotFilter> GetAllActive()
        {
           return AutoMapper.Mapper.Map<IEnumerable<DTOSystemUserPivotFilter>>(_SystemUserPivotFilterRepository.GetAll());
        }

        /// <summary>
        /// The data source is read before the delete because its system name is needed afterwards
        /// to build the cache key.
        /// </summary>
        public void Delete(int id, string user)
        {
            var entity = _SystemUserPivotFilterRepository.GetById(id);
            var pivotDataSource = _PivotDataSourceRepository.GetById(entity.PivotDatasourceId);
            _SystemUserPivotFilterRepository.Delete(entity);
            // Commit comes before the cache removal, so a read that refills the cache afterwards
            // finds the row already gone.
            Save();
            Clear(entity.SystemUserId,entity.TaxId,pivotDataSource.JalnetraSystem.Name);
        }


        /// <summary>
        /// Commits all changes pending in the unit of work, not only those made by the calling
        /// method.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// For systemUserId "u1" and taxId "t1" the cache key ends in
        /// "SystemUserPivotFilter.iDemand.u1.t1".
        /// </summary>
        public IEnumerable<DTOSystemUserPivotFilter> GetAllDemandCustomPivotFilterCached(string systemUserId,string taxId)
        {
            return GetAllCustomPivotFilterCached(systemUserId, taxId, "iDemand");
        }

        public IEnumerable<DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter>> GetAllDemandCustomPivotFilterByUser(string systemUserId, string taxId)
        {
            return GetAllCustomPivotFilterByUser(systemUserId, taxId, "iDemand");
        }

        public IEnumerable<DTOSystemUserPivotFilter> GetAllProjectCustomPivotFilterCached(string systemUserId, string taxId)
        {
            return GetAllCustomPivotFilterCached(systemUserId, taxId, "iProject");
        }


        public IEnumerable<DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter>> GetAllProjectCustomPivotFilterByUser(string systemUserId, string taxId)
        {
            return GetAllCustomPivotFilterByUser(systemUserId, taxId, "iProject");
        }

        /// <summary>
        /// FirstOrDefault yields null when no row has this id, and that null is returned unchanged.
        /// Otherwise Value is rebuilt by deserializing the stored JSON.
        /// </summary>
        public DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter> GetCustomPivotFilterById(int id)
        {
            var entity = _SystemUserPivotFilterRepository.GetMany(x => x.Id == id).FirstOrDefault();
            if (entity == null) return null;
            return new DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter>
            {
                Id = entity.Id,
                Description = entity.Description,
                PivotDataSourceId = entity.PivotDatasourceId,
                Name = entity.Name,
                SystemUserId = entity.SystemUserId,
                TaxId = entity.TaxId,
                Value = JsonConvert.DeserializeObject<DTOCustomPivotFilter>(entity.JsonValue),
                C3RenderOption = entity.C3RenderOption
            };
           
        }

        /// <summary>
        /// The data source is loaded first only to get its system name for the cache key.
        /// </summary>
        public void AddCustomPivotFilter(DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter> systemUserPivotFilter)
        {

            var pivotDataSource = _PivotDataSourceRepository.GetById(systemUserPivotFilter.PivotDataSourceId);
          
            // Null vals, cols or rows become empty arrays before serialization, so the stored JSON
            // holds [] rather than null for them.
            FillArraysCustomPivotFilter(systemUserPivotFilter.Value);

            var entity = new SystemUserPivotFilter
            {
                Name = systemUserPivotFilter.Name,
                Description = systemUserPivotFilter.Description,
                SystemUserId = systemUserPivotFilter.SystemUserId,
                TaxId = systemUserPivotFilter.TaxId,
                PivotDatasourceId = systemUserPivotFilter.PivotDataSourceId,
                JsonValue = JsonConvert.SerializeObject(systemUserPivotFilter.Value),
                C3RenderOption = systemUserPivotFilter.C3RenderOption
            };

            _SystemUserPivotFilterRepository.Add(entity);
            Save();
            // Uses the same user, tax id and system values that GetAllCustomPivotFilterCached puts
            // into its key, so that user's cached list for this system is dropped.
            Clear(systemUserPivotFilter.SystemUserId, systemUserPivotFilter.TaxId, pivotDataSource.JalnetraSystem.Name);
           
        }

        /// <summary>
        /// Overwrites every editable field of the existing row, including owner, tax id and data
        /// source, with the DTO's values. The removed cache key is built from these new values.
        /// </summary>
        public void EditCustomPivotFilter(DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter> systemUserPivotFilter)
        {
            var pivotDataSource = _PivotDataSourceRepository.GetById(systemUserPivotFilter.PivotDataSourceId);

            // Normalizes the arrays before the value is serialized into JsonValue, as in
            // AddCustomPivotFilter.
            FillArraysCustomPivotFilter(systemUserPivotFilter.Value);
            var entity = _SystemUserPivotFilterRepository.GetById(systemUserPivotFilter.Id);
            entity.Name = systemUserPivotFilter.Name;
            entity.Description = systemUserPivotFilter.Description;
            entity.SystemUserId = systemUserPivotFilter.SystemUserId;
            entity.TaxId = systemUserPivotFilter.TaxId;
            entity.PivotDatasourceId = systemUserPivotFilter.PivotDataSourceId;
            entity.JsonValue = JsonConvert.SerializeObject(systemUserPivotFilter.Value);
            entity.C3RenderOption = systemUserPivotFilter.C3RenderOption;
            _SystemUserPivotFilterRepository.Update(entity);
            Save();
            Clear(systemUserPivotFilter.SystemUserId, systemUserPivotFilter.TaxId, pivotDataSource.JalnetraSystem.Name);
        }

        public IEnumerable<DTOPivotDataSource> GetPivotDatasourceProjectActive()
        {
            return GetPivotDatasource("iProject");
        }

        public IEnumerable<DTOPivotDataSource> GetPivotDatasourceDemandActive()
        {
            return GetPivotDatasource("iDemand");
        }

        /// <summary>
        /// Copies each data source field into a new DTO by hand, without AutoMapper.
        /// </summary>
        public DTOPivotDataSource GetPivotDatasourceById(int id)
        {
            var entity = _PivotDataSourceRepository.GetById(id);
            return new DTOPivotDataSource
            {
                CreatedBy = entity.CreatedBy,
                CreationAt = entity.CreationAt,
                DisabledAt = entity.DisabledAt,
                DisabledBy = entity.DisabledBy,
                JalnetraSystemId = entity.JalnetraSystemId,
                Id = entity.Id,
                Purpose = entity.Purpose,
                Title = entity.Title,
                Url = entity.Url
            };
        }

        /// <summary>
        /// The key format here must stay identical to the one in GetAllCustomPivotFilterCached, or
        /// the removal would miss the cached entry.
        /// </summary>
        void Clear(string systemUserId, string taxId,string jalnetraSystem)
        {
            var actualCache = CacheFactory.CreateNewSystemCache();
            var key = string.Format("com.dorlatra.jalnetra.{0}", string.Format("SystemUserPivotFilter.{0}.{1}.{2}", jalnetraSystem, systemUserId, taxId));
            actualCache.Remove(key);
        }

        /// <summary>
        /// Mutates the DTO in place. Arrays that are already non-null, including empty ones, are
        /// left as they are.
        /// </summary>
        void FillArraysCustomPivotFilter(DTOCustomPivotFilter customPivotFilter)
        {
            if (customPivotFilter.vals == null) customPivotFilter.vals = new string[0];
            if (customPivotFilter.cols == null) customPivotFilter.cols = new string[0];
            if (customPivotFilter.rows == null) customPivotFilter.rows = new string[0];
        }

        #endregion

        #region GetAllCustomPivotFilterCached

        /// <summary>
        /// GetOrSet returns the entry stored under the key if there is one. Otherwise it runs the
        /// delegate to fill it. Only Id and Name are projected, so callers needing the filter value
        /// must use GetCustomPivotFilterById.
        /// </summary>
        IEnumerable<DTOSystemUserPivotFilter> GetAllCustomPivotFilterCached(string systemUserId, string taxId, string jalnetraSystem)
        {
            var actualCache = CacheFactory.CreateNewSystemCache();
            var key = string.Format("com.dorlatra.jalnetra.{0}", string.Format("SystemUserPivotFilter.{0}.{1}.{2}",jalnetraSystem,systemUserId,taxId));
             
            return actualCache.GetOrSet(key,
                () =>
                {
                    // Matches on user id, tax id and the name of the system reached through the
                    // filter's data source. Only filters of the same owner and system share a
                    // cache entry.
                    return _SystemUserPivotFilterRepository.GetMany(x => x.SystemUserId == systemUserId
                        && x.TaxId == taxId && x.PivotDataSource.JalnetraSystem.Name == jalnetraSystem)
                   .Select(x => new DTOSystemUserPivotFilter
                   {
                       Id=x.Id,
                       Name = x.Name,
                   });
                });
        }


        /// <summary>
        /// Not cached, so each call queries the repository. Value and C3RenderOption are not filled
        /// in this projection.
        /// </summary>
        IEnumerable<DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter>> GetAllCustomPivotFilterByUser(string systemUserId, string taxId ,string jalnetraSystem)
        {
            return _SystemUserPivotFilterRepository.GetMany(x => x.SystemUserId == systemUserId
                        && x.TaxId == taxId && x.PivotDataSource.JalnetraSystem.Name == jalnetraSystem)
                       .Select(x => new DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter>
                       {
                           Name = x.Name,
                           Description = x.Description,
                           Id = x.Id,
                           SystemUserId = x.SystemUserId,
                           TaxId = x.TaxId,
                           PivotDataSourceId = x.PivotDatasourceId,
                       });
        }

        /// <summary>
        /// A data source counts as active when DisabledAt is null. For example, an "iProject"
        /// source with a DisabledAt date is left out of GetPivotDatasourceProjectActive.
        /// </summary>
        IEnumerable<DTOPivotDataSource> GetPivotDatasource(string jalnetraSystem)
        {
            return _PivotDataSourceRepository.GetMany(x => x.JalnetraSystem.Name == jalnetraSystem && x.DisabledAt == null)
                .Select(x => new DTOPivotDataSource
                 {
                         CreatedBy = x.CreatedBy,
                         CreationAt=x.CreationAt,
                         DisabledAt = x.DisabledAt,
                         DisabledBy = x.DisabledBy,
                         JalnetraSystemId = x.JalnetraSystemId,
                         Id = x.Id,
                         Purpose = x.Purpose,
                         Title = x.Title,
                         Url = x.Url
                 });
        }
        
        #endregion

    }
}

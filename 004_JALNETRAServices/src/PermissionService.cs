using AutoMapper;
using LinqKit;
using JALNETRA.Common;
using JALNETRA.Common.Cache;
using JALNETRA.Common.Log;
using JALNETRA.DataTransfer.Permission;
using JALNETRA.DataTransfer.UserPreference;
using JALNETRA.Data.Repositories;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using JALNETRA.Services.Cache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Activation;
using System.ServiceModel;

namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives each request its own instance and repositories. Only the system cache is
    /// shared between requests.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]    
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]    
    public class PermissionService : IPermissionService
    {
        /// <summary>
        /// The jalnetra system repository
        /// </summary>
        private readonly IJalnetraSystemRepository _jalnetraSystemRepository;

        /// <summary>
        /// The system group repository
        /// </summary>
        private readonly ISystemGroupRepository _systemGroupRepository;

        /// <summary>
        /// The feature repository
        /// </summary>
        private readonly IFeatureRepository _featureRepository;

        /// <summary>
        /// The feature type repository
        /// </summary>
        private readonly IFeatureTypeRepository _featureTypeRepository;

        /// <summary>
        /// The feature group repository
        /// </summary>
        private readonly IFeatureGroupRepository _featureGroupRepository;

        /// <summary>
        /// The instance repository
        /// </summary>
        private readonly IInstanceRepository _instanceRepository;

        /// <summary>
        /// The _user preference service
        /// </summary>
        private readonly IUserPreferenceService _UserPreferenceService;

        /// <summary>
        /// The unit of work
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionService"/> class.
        /// </summary>
        /// <param name="unitOfWork">The unit of work.</param>
        /// <param name="jalnetraSystemRepository">The jalnetra system repository.</param>
        public PermissionService(IUnitOfWork unitOfWork, IJalnetraSystemRepository jalnetraSystemRepository)
        {
            // The other repositories its methods use are built on the unit of work's factory; the
            // preference service builds its own.
            _unitOfWork = unitOfWork;
            _jalnetraSystemRepository = jalnetraSystemRepository;
            IDatabaseFactory factory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._UserPreferenceService = new UserPreferenceService();
            this._featureGroupRepository = new FeatureGroupRepository(factory);
            this._featureRepository = new FeatureRepository(factory);
            this._featureTypeRepository = new FeatureTypeRepository(factory);
            this._instanceRepository = new InstanceRepository(factory);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionService"/> class.
        /// </summary>
        public PermissionService()
        {
            
            // All repositories and the unit of work share one factory. Their work therefore goes
            // through the same database context for this call.
            IDatabaseFactory factory = new DatabaseFactory();

            _unitOfWork = new UnitOfWork(factory);

            this._jalnetraSystemRepository = new JalnetraSystemRepository(factory);
            this._systemGroupRepository = new SystemGroupRepository(factory);
            this._featureRepository = new FeatureRepository(factory);
            this._featureGroupRepository = new FeatureGroupRepository(factory);
            this._featureTypeRepository = new FeatureTypeRepository(factory);
            this._instanceRepository = new InstanceRepository(factory);

            // The preference service supplies the language and instance. These decide the labels
            // and the permission scope of each cached result.
            this._UserPreferenceService = new UserPreferenceService();
           
        }


        /// <summary>
        /// Gets all menus
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DTOMenu> GetAllMenuByUserId(string company, string systemUserId)
        {
            var cacheService = CacheFactory.CreateNewSystemCache();

            // The key combines a kind, the company and the user. ClearAll rebuilds the same format
            // to remove the entry, so both places must change together.
            var cacheId = string.Format("com.dorlatra.jalnetra.{0}.{1}.{2}", "menu", company, systemUserId);

            // The factory runs only when nothing is cached under this key. A user's menu stays as
            // it is until ClearAll removes it, even if their language, instance or permissions
            // change.
            var dtoMenu = cacheService.GetOrSet<List<DTOMenu>>(cacheId, () =>
            {
                var dtoLanguage = _UserPreferenceService.GetPreferenceLanguage(company, systemUserId);

                var dtoInstance = _UserPreferenceService.GetPreferenceInstance(company, systemUserId);

                // Convert.ToInt32 returns 0 for a null Instance and throws FormatException on
                // non-numeric text. With 0, only groups whose InstanceId is 0 can match.
                var instance = Convert.ToInt32(dtoInstance.Instance);

                #region Query

                // Menu entries are features whose type name contains "url", except types
                // containing "Hidden URL" or "Tab Buttons". A feature is granted through any
                // permission whose group has a profile linked to this user and whose group belongs
                // to the preferred instance. The company is not part of this filter, only of the
                // cache key.
                var all = _featureRepository.GetMany(x => x.Permission.Any(p => p.SystemGroup.SystemProfile.Any(s => s.SystemUser_SystemUserId.Any(u => u.Id == systemUserId)) && p.SystemGroup.InstanceId == instance ) && x.FeatureType.Name.Contains("url") && !x.FeatureType.Name.Contains("Hidden URL") && !x.FeatureType.Name.Contains("Tab Buttons"));

                // Features with a type name containing "Dividor" are added for every user. They
                // are not filtered by permission or instance, and they keep their untranslated
                // Name and Title.
                var all1 = _featureRepository.GetMany(x => x.FeatureType.Name.Contains("Dividor"));

                var dtoMenuCustom = new List<DTOMenu>();

                dtoMenuCustom.AddRange(all.Select(x => new DTOMenu()
                {
                    Active = x.Active,
                    Class = x.Class,
                    DisplayOrder = x.DisplayOrder,
                    JalnetraSystemId = x.JalnetraSystemId,
                    Icon = x.Icon,
                    Id = x.Id,
                    Location = x.Location,
                    Name = GetTranslationByLanguage(x, dtoLanguage.Language).Name,
                    ParentId = x.ParentId,
                    Purpose = x.Purpose,
                    Title = GetTranslationByLanguage(x, dtoLanguage.Language).Title,
                    OpenInNewWindow = x.OpenInNewWindow
                }));


                dtoMenuCustom.AddRange(all1.Select(x => new DTOMenu()
                {
                    Active = x.Active,
                    Class = x.Class,
                    DisplayOrder = x.DisplayOrder,
                    JalnetraSystemId = x.JalnetraSystemId,
                    Icon = x.Icon,
                    Id = x.Id,
                    Location = x.Location,
                    Name = x.Name,
                    ParentId = x.ParentId,
                    Purpose = x.Purpose,
                    Title = x.Title,
                }));

                #endregion

                return dtoMenuCustom;
            });

            return dtoMenu;
        }


        /// <summary>
        /// Gets all features by user identifier.
        /// </summary>
        /// <param name="company">Company or tax identifier</param>
        /// <param name="systemUserId">The system user identifier.</param>
        /// <returns></returns>
        public IEnumerable<DTOFeature> GetAllFeaturesByUserId(string company, string systemUserId)
        {
            var cacheService = CacheFactory.CreateNewSystemCache();

            var cacheId = string.Format("com.dorlatra.jalnetra.{0}.{1}.{2}", "features", company, systemUserId);

            // The cached value is the projection itself, not a materialized list. What a cache hit
            // returns therefore depends on how GetOrSet stores it.
            var dtoFeature = cacheService.GetOrSet<IEnumerable<DTOFeature>>(cacheId, () =>
            {
                var dtoLanguage = _UserPreferenceService.GetPreferenceLanguage(company, systemUserId);

                var dtoInstance = _UserPreferenceService.GetPreferenceInstance(company, systemUserId);

                var instance = Convert.ToInt32(dtoInstance.Instance);

                #region Query

                // The feature list is wider than the menu. It takes "url", "Hidden URL", "button"
                // and "Tab Buttons" types under the same user and instance rule.
                var all = _featureRepository.GetMany(x => x.Permission.Any(p => p.SystemGroup.SystemProfile.Any(s => s.SystemUser_SystemUserId.Any(u => u.Id == systemUserId))
                    && p.SystemGroup.InstanceId == instance ) && (x.FeatureType.Name.Contains("url") || x.FeatureType.Name.Contains("Hidden URL") || x.FeatureType.Name.Contains("button") || x.FeatureType.Name.Contains("Tab Buttons")));

                IEnumerable<DTOFeature> temp = all.Select(x => new DTOFeature()
                {
                    Active = x.Active,
                    Class = x.Class,
                    DisplayOrder = x.DisplayOrder,
                    JalnetraSystemId = x.JalnetraSystemId,
                    Icon = x.Icon,
                    Id = x.Id,
                    Location = x.Location,
                    Name = GetTranslationByLanguage(x, dtoLanguage.Language).Name,
                    ParentId = x.ParentId,
                    Purpose = x.Purpose,
                    Title = GetTranslationByLanguage(x, dtoLanguage.Language).Title,
                    AccessKey = x.AccessKey,
                    IsTextButton = x.IsTextButton,
                    SpanClass = x.SpanClass,
                    FeatureTypeName = x.FeatureType.Name
                });

                #endregion

                return temp;
            });

            
            return dtoFeature;
        }

        /// <summary>
        /// Gets all systems.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DTOJalnetraSystem> GetAllSystems()
        {
            var cacheService = CacheFactory.CreateNewSystemCache();

            // The key has no company or user part, so all callers share one cached system list.
            var cacheId = string.Format("com.dorlatra.jalnetra.{0}", "systems");

            var dtoJalnetraSystem = cacheService.GetOrSet<IEnumerable<DTOJalnetraSystem>>(cacheId, () =>
            {
                var temp = _jalnetraSystemRepository.GetAll().Select(x => new DTOJalnetraSystem
                {
                    Active = x.Active,
                    DisplayOrder = x.DisplayOrder,
                    Id =  x.Id,
                    Name = x.Name
                });

                return temp;
            });

            
            return dtoJalnetraSystem;
        }

        /// <summary>
        /// Gets all JALNETRA systems which active = 'Y'
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DTOJalnetraSystem> GetAllSystemsActive()
        {
            // The Active column holds the single-character text "Y". Rows with any other value,
            // including lowercase "y" or null, are left out.
            var active = 'Y'.ToString();

            var temp = _jalnetraSystemRepository.GetMany(g => g.Active == active);

            return temp.Select(x => new DTOJalnetraSystem
            {
                Active = x.Active,
                DisplayOrder = x.DisplayOrder,
                Id = x.Id,
                Name = x.Name
            });
        }

        
        /// <summary>
        /// Gets all instances by user identifier.
        /// </summary>
        /// <param name="company">Company or tax identifier</param>
        /// <param name="systemUserId">The system user identifier.</param>
        /// <returns></returns>
        public IEnumerable<DTOInstance> GetAllInstancesByUserId(string company, string systemUserId)
        {

            var cacheService = CacheFactory.CreateNewSystemCache();

            var cacheId = string.Format("com.dorlatra.jalnetra.{0}.{1}.{2}", "instance", company, systemUserId);

            var temp = cacheService.GetOrSet<IEnumerable<DTOInstance>>(cacheId, () =>
            {

                // Unlike the feature queries, this one also requires the user's TaxId to equal the
                // company. Only instances reachable through one of the user's groups are listed.
                var oInstance = _instanceRepository.GetMany(x => x.SystemGroup.Any(g => g.SystemProfile.Any(s => s.SystemUser_SystemUserId.Any(j => j.Id == systemUserId && j.TaxId == company))));

                #region Query

                var tempInstance = oInstance.Select(x => new DTOInstance
                {
                    Id = x.Id,
                    Name = x.Name
                });

                #endregion

                return tempInstance;
            });

            
            return temp;
        }

        /// <summary>
        /// Gets all feature identifier name.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DTOFeatureType> GetAllFeatureTypes()
        {
            var temp = _featureTypeRepository.GetAll().Select(x => new DTOFeatureType
            {
                Description = x.Description,
                Id = x.Id,
                Name = x.Name
            });

            return temp;
        }

        /// <summary>
        /// Gets all feature groups.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DTOFeatureGroup> GetAllFeatureGroups()
        {
            var temp = _featureGroupRepository.GetAll().Select(x => new DTOFeatureGroup
            {
                Description = x.Description,
                Id = x.Id,
                Name = x.Name
            });

            return temp;
        }

        /// <summary>
        /// Gets all feature groups related by jalnetra system identifier.
        /// </summary>
        /// <param name="jalnetraSystemId">The jalnetra system identifier.</param>
        /// <returns></returns>
        public IEnumerable<DTOFeatureGroup> GetAllFeatureGroupsRelatedBy(int jalnetraSystemId)
        {

            var jalnetraSystemName = _jalnetraSystemRepository.GetById(jalnetraSystemId)?.Name;

            // Passing 0 returns every feature group, and then GetById finds nothing to read. With
            // a positive id, groups match by a substring of the system name, so a short name can
            // match other systems' groups too.
            var temp = _featureGroupRepository.GetMany(x=> jalnetraSystemId == 0 || jalnetraSystemId > 0 && x.Name.Contains(jalnetraSystemName)).Select(x => new DTOFeatureGroup
            {
               Description = x.Description,
               Id = x.Id,
               Name = x.Name
            });

            return temp;
        }

        /// <summary>
        /// Clears all caches related by permissions.
        /// </summary>
        public void ClearAll(string company, string systemUserId)
        {
            ICacheService cacheService = CacheFactory.CreateNewSystemCache();

            cacheService.Remove(string.Format("com.dorlatra.jalnetra.{0}.{1}.{2}", "features", company, systemUserId));

            cacheService.Remove(string.Format("com.dorlatra.jalnetra.{0}.{1}.{2}", "menu", company, systemUserId));

            // GetAllSystems caches under the bare "com.dorlatra.jalnetra.systems" key. This per-user key
            // is therefore a different entry from the one that method sets.
            cacheService.Remove(string.Format("com.dorlatra.jalnetra.{0}.{1}.{2}", "systems", company, systemUserId));

            cacheService.Remove(string.Format("com.dorlatra.jalnetra.{0}.{1}.{2}", "instance", company, systemUserId));
        }

        /// <summary>
        /// Determines whether features by user in the specified features.
        /// </summary>
        /// <param name="features">The features.</param>
        /// <param name="systemUserId">The system user identifier.</param>
        /// <returns>
        ///   <c>true</c> if there is features by user] [the specified features]; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsFeaturesByUserId(string company, string systemUserId, string[] features)
        {
            // The match is on feature Id, and it goes through the cached feature list. Permission
            // changes are not seen here until ClearAll is called. If features is empty, the result
            // is false.
            return GetAllFeaturesByUserId(company, systemUserId).Any(x=> features.Contains(x.Id));
        }

        /// <summary>
        /// Gets the translation by language.
        /// </summary>
        /// <param name="feature">The feature.</param>
        /// <param name="language">The language.</param>
        /// <returns></returns>
        private FeatureTranslation GetTranslationByLanguage(Feature feature, string language)
        {

            // The language is compared exactly with JalnetraLanguage.Name. When several translations
            // share a language, the first one in collection order wins.
            var temp = feature.FeatureTranslation.FirstOrDefault(x => x.JalnetraLanguage.Name == language);

            // If no translation exists for the language, the feature's own Name and Title are
            // used. A null or unknown language therefore still yields labels.
            if (temp == null)
            {
                return new FeatureTranslation()
                {
                    Name = feature.Name,
                    Title = feature.Title
                };
            }

            return temp;
        }


        

    }
}

/*
 * Keeps two per-user preferences, language and instance, in a user cache that CacheFactory creates
 * from the user id and company. Keys come from one prefixed format. The setters overwrite an
 * entry. The getters fall back to "en-US" for language and to the first instance the user reaches
 * through groups and profiles for instance. Save commits the unit of work, although none of the
 * preference methods here change a repository.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.DataTransfer.UserPreference;
using JALNETRA.Services;
using JALNETRA.Services.Cache;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Services
{
    public class UserPreferenceService : IUserPreferenceService
    {
        private readonly IJalnetraSystemRepository _jalnetraSystemRepository;
        private readonly ISystemUserPropertyRepository _systemUserPropertyRepository;
        private readonly IInstanceRepository _instanceRepository;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Expands to the full cache key, so "language" becomes "com.dorlatra.jalnetra.language".
        /// </summary>
        private readonly string userPreferencePrefixProp = "com.dorlatra.jalnetra.{0}";


        /// <summary>
        /// This constructor builds its own instance repository for the instance lookups in
        /// GetPreferenceInstance and ResetPreferenceInstance.
        /// </summary>
        public UserPreferenceService(IUnitOfWork unitOfWork, ISystemUserPropertyRepository systemUserPropertyRepository)
        {
            this._unitOfWork = unitOfWork;
            this._systemUserPropertyRepository = systemUserPropertyRepository;
            IDatabaseFactory databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._instanceRepository = new InstanceRepository(databaseFactory);
        }

        /// <summary>
        /// Builds one DatabaseFactory that the unit of work and both repositories share.
        /// </summary>
        public UserPreferenceService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _systemUserPropertyRepository = new SystemUserPropertyRepository(databaseFactory);
            _instanceRepository = new InstanceRepository(databaseFactory);
        }

        /// <summary>
        /// The language string is stored as given, with no check against supported languages.
        /// </summary>
        public void SetPreferenceLanguage(string company, string systemUserId, string language)
        {
            var keyLanguage = GetBuildPropUserPreference("language");
            var cache = CacheFactory.CreateNewUserCache(systemUserId, company);
            cache.Add(keyLanguage, language);
        }

        public DTOUserLanguage GetPreferenceLanguage(string company, string systemUserId)
        {
            var keyLanguage = GetBuildPropUserPreference("language");
            var cacheUserLanguage = CacheFactory.CreateNewUserCache(systemUserId, company);
            // A user with no cached language gets "en-US".
            var language =  cacheUserLanguage.GetOrSet(keyLanguage,
                    () =>
                    {
                        return "en-US";
                    }
             );
            return new DTOUserLanguage { Language = language };
        }

        /// <summary>
        /// The instance is cached as given, without checking that GetUserInstances would return it
        /// for this user.
        /// </summary>
        public void SetPreferenceInstance(string company, string systemUserId, string instance)
        {
            var keyInstance = GetBuildPropUserPreference("instance");
            var cache = CacheFactory.CreateNewUserCache(systemUserId, company);
            cache.Add(keyInstance, instance);
        }

        public DTOUserInstance GetPreferenceInstance(string company, string systemUserId)
        {
            var keyInstance = GetBuildPropUserPreference("instance");
            var cacheUserInstance = CacheFactory.CreateNewUserCache(systemUserId, company);
            // When no instance is cached, the first instance reachable through the user's groups
            // and profiles is stored. A user with no such instance gets a null Instance, and
            // nothing is stored.
            var instance = cacheUserInstance.GetOrSet(keyInstance,
                    () =>
                    {
                        return GetUserInstances(company, systemUserId).FirstOrDefault()?.Id.ToString();
                    }
             );
            return new DTOUserInstance { Instance = instance };
        }

        public void Save()
        {
            _unitOfWork.Commit();
            
        }

        /// <summary>
        /// Overwrites any chosen instance with the user's first reachable instance, or removes the
        /// choice when there is none.
        /// </summary>
        public void ResetPreferenceInstance(string company, string systemUserId)
        {
            var keyInstance = GetBuildPropUserPreference("instance");
            var cacheUserInstance = CacheFactory.CreateNewUserCache(systemUserId, company);
            // This writes the entry whether or not one exists. The value is null when the user
            // reaches no instance.
            cacheUserInstance.Add(keyInstance, GetUserInstances(company, systemUserId).FirstOrDefault()?.Id.ToString());
        }

        /// <summary>
        /// "instance" expands to "com.dorlatra.jalnetra.instance". Because the same format is used,
        /// getters and setters of the same preference always share a key.
        /// </summary>
        private string GetBuildPropUserPreference(string userPreferenceKey)
        {
            return String.Format(userPreferencePrefixProp, userPreferenceKey);
        }

        /// <summary>
        /// An instance qualifies when any of its system groups has a profile whose user list
        /// contains systemUserId. The company argument plays no part in the filter. Callers take
        /// FirstOrDefault, so the repository's order decides which instance becomes the default.
        /// </summary>
        private IEnumerable<Instance> GetUserInstances(string company, string systemUserId)
        {
            return _instanceRepository.GetMany(x => 
            
                x.SystemGroup.Any(
                       g => g.SystemProfile.Any(
                           s => s.SystemUser_SystemUserId.Any(j => j.Id == systemUserId))));
        }
    }
}

/*
 * Builds option lists for drop-downs from named static data, with each option's text translated
 * into the requesting user's preferred language. GetOptionsYesNoByUserId fixes the data name.
 * GetStaticDataByUser looks up the user's language, loads the named static data, and maps each
 * value to text and value. GetTranslationByLanguage picks the matching translation or falls back
 * to the value's own name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.StaticData;
using JALNETRA.DataTransfer.UserPreference;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Services
{
    public class StaticDataService : IStaticDataService
    {
        private readonly IStaticDataRepository _staticDataRepository;
        private readonly IInstanceRepository _instanceRepository;
        private readonly IUnitOfWork _unitOfWork;

        public StaticDataService(IUnitOfWork unitOfWork, IJalnetraSystemRepository jalnetraSystemRepository)
        {
            _unitOfWork = unitOfWork;
            // The repository is built on the factory taken from the given unit of work, so both
            // work through one factory.
            IDatabaseFactory _databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _staticDataRepository = new StaticDataRepository(_databaseFactory);
        }

        public StaticDataService()
        {
            var _databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(_databaseFactory);
            _staticDataRepository = new StaticDataRepository(_databaseFactory);
            _instanceRepository = new InstanceRepository(_databaseFactory);
        }

        public IEnumerable<DTOOptionData> GetOptionsYesNoByUserId(string company, string systemUserId)
        {
            var list = GetStaticDataByUser("Yes/No combobox", company, systemUserId);
            return list;
        }

        #region private methods

        private IEnumerable<DTOOptionData> GetStaticDataByUser(string staticDataName, string company, string systemUserId)
        {
            // A separate UserPreferenceService is created on each call to read the language.
            var upService = new UserPreferenceService();

            DTOUserLanguage dtoLanguage = upService.GetPreferenceLanguage(company, systemUserId);

            // Select is deferred, so the translation lookups run only when the caller enumerates
            // the result.
            var staticdata = _staticDataRepository.Get(x => x.Name == staticDataName).StaticDataValue.Select(x => new DTOOptionData
            {
                Text = GetTranslationByLanguage(x, dtoLanguage.Language).Name,
                Value = x.Value
            });

            return staticdata;
        }

        /// <summary>
        /// No repository should exist for child tables - this is a workaround
        /// </summary>
        private StaticDataValueTranslation GetTranslationByLanguage(StaticDataValue staticData, string language)
        {
            // A translation matches when its language's Name equals the user's language, and the
            // first such match wins.
            var translation = staticData.StaticDataValueTranslation.FirstOrDefault(x => x.JalnetraLanguage.Name == language);

            // With no match, a stand-alone translation carrying the value's own Name is returned,
            // so the option text falls back to the untranslated name.
            if (translation == null)
            {
                return new StaticDataValueTranslation()
                {
                    Name = staticData.Name
                };
            }


            return translation;
        }

        #endregion

     }
    }

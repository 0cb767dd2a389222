/*
 * Serves project difficulty levels over WCF, with repository reads mapped to DTOProjectDifficulty
 * and edits committed through the unit of work in Save. It also keeps an active-only list of
 * difficulties in the system cache under one fixed key. Add, Edit and Delete first commit and then
 * call Clear, which removes that key so the next GetAllProjectDifficulty call rebuilds the list
 * from the repository.
 */
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using AutoMapper;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.ProjectDifficulty;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using JALNETRA.Services.Mappings;

namespace JALNETRA.Services
{
    [AutomapServiceBehaviorAttribute]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectDifficultyService : IProjectDifficultyService
    {
        #region Members
        private readonly IProjectDifficultyRepository _ProjectDifficultyRepository;
        private readonly IUnitOfWork _unitOfWork;

        #endregion

        #region Ctor
        public ProjectDifficultyService(IUnitOfWork unitOfWork, IProjectDifficultyRepository ProjectDifficultyRepository)
        {
            _unitOfWork = unitOfWork;
            _ProjectDifficultyRepository = ProjectDifficultyRepository;
        }

        public ProjectDifficultyService()
        {
            var database = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(database);
            _ProjectDifficultyRepository = new ProjectDifficultyRepository(database);            
        }
        #endregion

        #region Get Methods

        public IEnumerable<DTOProjectDifficulty> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOProjectDifficulty>>
                (_ProjectDifficultyRepository.GetAll().OrderByDescending(a => a.Active).ThenBy(t => t.Title));
        }

        public IEnumerable<DTOProjectDifficulty> GetAllActive()
        {
            return Mapper.Map<IEnumerable<DTOProjectDifficulty>>
                (_ProjectDifficultyRepository.GetMany(g => g.Active == "Y").OrderByDescending(a => a.Active).ThenBy(t => t.Title));
        }

        public IEnumerable<DTOProjectDifficulty> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // Numeric fields are matched through ToString, so a term of "2" matches an Id, Weight
            // or DisplayOrder of 12 as well as 2.
            var items = Mapper.Map<IEnumerable<DTOProjectDifficulty>>(string.IsNullOrEmpty(term) ?
                _ProjectDifficultyRepository.GetAll() :
                _ProjectDifficultyRepository.GetMany(x => x.Id.ToString().Contains(term) || x.Title.Contains(term) || x.Description.Contains(term) || x.Acronym.Contains(term) || x.Weight.ToString().Contains(term) || x.DisplayOrder.ToString().Contains(term) || x.Active.Contains(term)));

            // Without a sortBy, active rows come first and are then ordered by DisplayOrder rather
            // than by Title.
            return sortBy != "" ? items.OrderBy(sortBy, sortDirection) :
                items.OrderByDescending(x => x.Active).ThenBy(x => x.DisplayOrder);

        }

        public DTOProjectDifficulty Get(int id)
        {
            // The int id is widened to long for the repository lookup, for example 7 becomes 7L.
            return Mapper.Map<DTOProjectDifficulty>(_ProjectDifficultyRepository.GetById((long)id));
        }

        #endregion

        #region Edit Methods
        public void Add(DTOProjectDifficulty dtoProjectDifficulty)
        {
            //map to entity
            var entity = new Domain.Entities.ProjectDifficulty();
            entity = Mapper.Map<Domain.Entities.ProjectDifficulty>(dtoProjectDifficulty);
            _ProjectDifficultyRepository.Add(entity);
            Save();
            // Clear runs only after Save returns, so if the commit throws, the cached list is left
            // as it was.
            Clear();
        }

        public void Delete(int id, string user)
        {
            // The entry is kept; Active becomes "N" and DsabledAt and DisabledBy record when and
            // by whom it was disabled.
            var entity = _ProjectDifficultyRepository.GetById((long)id);
            entity.Active = 'N'.ToString();
            entity.DsabledAt = System.DateTime.Now;
            entity.DisabledBy = user;
            _ProjectDifficultyRepository.Update(entity);
            Save();
            Clear();
        }

        public void Edit(DTOProjectDifficulty dtoProjectDifficulty)
        {
            //map to entity
            var entity = new Domain.Entities.ProjectDifficulty();
            entity = Mapper.Map<Domain.Entities.ProjectDifficulty>(dtoProjectDifficulty);
            _ProjectDifficultyRepository.Update(entity);
            Save();
            Clear();
        }
        #endregion

        #region Save
        public void Save()
        {
            _unitOfWork.Commit();
        }
        #endregion

        #region Cache

        public IEnumerable<DTOProjectDifficulty> GetAllProjectDifficulty()
        {
            var systemCache = Cache.CacheFactory.CreateNewSystemCache();
            // The lambda is passed to GetOrSet as the source of the list for this key; the key
            // string must stay identical to the one built in Clear.
            return systemCache.GetOrSet(string.Format("com.dorlatra.jalnetra.{0}", "ProjectDifficulty"), () =>
            {
                // Only active rows in DisplayOrder are kept, and each DTO carries just
                // ChartBgColor, BgColor, Id and Title, so every other field keeps its default
                // value.
                return _ProjectDifficultyRepository.GetMany(x => x.Active=="Y").OrderBy(o => o.DisplayOrder).Select(
                    x => new DTOProjectDifficulty { ChartBgColor = x.ChartBgColor, BgColor = x.BgColor, Id = x.Id, Title = x.Title });
            });            
        }

        #endregion
        #region Helper methods
        private void Clear()
        {
            // Builds the same key as GetAllProjectDifficulty; if the two strings differ, edits
            // would no longer refresh the cached list.
            Cache.CacheFactory.CreateNewSystemCache().Remove(string.Format("com.dorlatra.jalnetra.{0}", "ProjectDifficulty"));
        }

        #endregion
    }
}

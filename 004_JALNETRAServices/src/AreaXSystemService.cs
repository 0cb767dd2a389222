using System;
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Repositories;
using JALNETRA.Data.Infrastructure;
using JALNETRA.DataTransfer.AreaXSystem;
using JALNETRA.DataTransfer.Area;

namespace JALNETRA.Services
{
    /// <summary>
    /// Service for the links between areas and systems. Each link carries an AreaOwnsSystem flag,
    /// compared against "Y" when filtering owners.
    /// </summary>
    public class AreaXSystemService : IAreaXSystemService
    {
        #region Variables

        private readonly IAreaXSystemRepository _AreaXSystemRepository;
        private readonly IAreaRepository _areaRepository;
        private readonly ISystemEntityRepository _SystemEntityRepository;

        private readonly IUnitOfWork _unitOfWork;
        #endregion

        #region Constructors

        /// <summary>
        /// For DependencyInjection Mechanisms such as Ninject.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="AreaXSystemRepository"></param>
        public AreaXSystemService(IUnitOfWork unitOfWork, IAreaXSystemRepository AreaXSystemRepository)
        {
            _unitOfWork = unitOfWork;
            _AreaXSystemRepository = AreaXSystemRepository;
            IDatabaseFactory context = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _SystemEntityRepository = new SystemEntityRepository(context);
            _areaRepository = new AreaRepository(context);
        }
        /// <summary>
        /// Parameterless constructor builds every repository on one shared DatabaseFactory, so a
        /// single Commit persists changes made through any of them. The injecting constructor builds
        /// the area and system repositories on the unit of work's factory.
        /// </summary>
        public AreaXSystemService()
        {
            var context = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(context);
            _areaRepository = new AreaRepository(context);
            _AreaXSystemRepository = new AreaXSystemRepository(context);
            _SystemEntityRepository = new SystemEntityRepository(context);                       
        }
        #endregion
        #region Methods

        /// <summary>
        /// Get all AreaXSystem.
        /// </summary>
        public IEnumerable<DTOAreaXSystem> GetAll()
        {
            return _AreaXSystemRepository.GetAll().Select(x =>
                new DTOAreaXSystem()
                {
                    AreaId = x.AreaId,
                    SystemId = x.SystemId,
                    AreaOwnsSystem = x.AreaOwnsSystem
                });
        }

        /// <summary>
        /// Method to Get the Area tree view filtered by Search Term.
        /// </summary>
        /// <param name="term"></param>
        /// <returns cref="DTOAreaTreeView"></returns>
        public IEnumerable<DTOAreaTreeView> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null term becomes empty, which returns the whole tree. Lowering both sides makes
            // the match case-insensitive.
            term = (term ?? string.Empty).ToLower();
            // A row matches when the term appears in its Active flag, its name or its AreaSystem
            // text. Any of these being null would throw inside the filter. sortBy and
            // sortDirection are not applied here.
            var treeUser = string.IsNullOrEmpty(term) ? _areaRepository.GetAreaTreeView() : _areaRepository.GetAreaTreeView().Where(
                x => x.Active.ToLower().Contains(term)
                || x.Name.ToLower().Contains(term)
                || x.AreaSystem.ToLower().Contains(term)
                );
            return treeUser.Select(x => new DTOAreaTreeView
            {
                Active = x.Active,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                Name = x.Name,
                HierachizedName = x.HierachizedName,
                Level = x.Level,
                ParentId = x.ParentId,
                Thread = x.Thread,
                AreaContact = x.AreaContact,
                AreaSystem = x.AreaSystem,
                IsGroupHeader = x.IsGroupHeader
            });
        }

        /// <summary>
        /// Get specific AreaXSystem by its Id.
        /// </summary>
        /// <param name="id"></param>
        public DTOAreaXSystem Get(int id)
        {
            // An unknown id gives null here, and reading its fields then throws
            // NullReferenceException.
            var areaXSystem = _AreaXSystemRepository.GetById(id);
            return new DTOAreaXSystem()
            {
                AreaId = areaXSystem.AreaId,
                SystemId = areaXSystem.SystemId,
                AreaOwnsSystem = areaXSystem.AreaOwnsSystem
            };
        }

        /// <summary>
        /// Return All active systems with their relation to the given area.
        /// </summary>
        public IEnumerable<DTOAreaXSystem> GetAllAreaXSystemsBy(int areaId, string term, bool? isOwner)
        {
            // "Y" marks both an active system and an owning link.
            string active = 'Y'.ToString();
            // Only active systems are returned. An empty term skips the name and description
            // filter. When isOwner is true a system is kept only if areaId owns it; when false,
            // only if areaId does not own it.
            var systems = _SystemEntityRepository.GetMany(x => ((string.IsNullOrEmpty(term)) || (!string.IsNullOrEmpty(term) && (x.Name.Contains(term) || x.Description.Contains(term))))
                && ((!isOwner.HasValue)
                    || (isOwner.Value && x.AreaXSystem.Any(a => a.AreaId == areaId && a.AreaOwnsSystem == active))
                    || (!isOwner.Value && !x.AreaXSystem.Any(a => a.AreaId == areaId && a.AreaOwnsSystem == active)))
                && x.Active == active)
                .OrderBy(o => o.Name);
            // Each system reports its own relation to areaId. For a system with no link to that
            // area, AreaOwnsSystem is empty and IsSystemForArea is false.
            return systems.Select(x =>
                new DTOAreaXSystem()
                {
                    SystemId = x.Id,
                    AreaOwnsSystem = GetAreaOwnsSystem(x, areaId),
                    SystemName = x.Name,
                    IsSystemForArea = x.AreaXSystem.Any(a => a.AreaId == areaId)
                }
            );
        }

        /// <summary>
        /// Method to Save All <paramref name="areaXSystems"/>
        /// </summary>
        /// <param name="areaId"></param>
        /// <param name="areaXSystems"></param>
        public void SaveAreaXSystemByAreaId(int areaId, IEnumerable<DTOAreaXSystem> areaXSystems, string systemUserLogin)
        {
            //Get Area
            var area = _areaRepository.GetById(areaId);
            // A missing area stops the save before any link is touched.
            if (area == null)
                throw new System.ArgumentNullException("AreaXSystem");

            // The area's links are replaced wholesale: every existing link is dropped and the
            // given list becomes the new set. An empty list leaves the area with no systems.
            // Duplicate SystemIds are added as given.
            area.AreaXSystem.Clear();
            foreach (var item in areaXSystems)
            {
                area.AreaXSystem.Add(new AreaXSystem
                {
                    SystemId = item.SystemId,
                    AreaOwnsSystem = item.AreaOwnsSystem,
                });
            }
            // Nothing is written until this commit.
            Save();
        }

        /// <summary>
        /// Method to Commit persists data in the underlaying context.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
        #endregion

        #region Auxiliary
        /// <summary>
        /// Returns the area's ownership flag for this system, or an empty string when the system
        /// has no link to that area.
        /// </summary>
        string GetAreaOwnsSystem(SystemEntity x, int areaId)
        {
            var areaXSystem = x.AreaXSystem.FirstOrDefault(a => a.AreaId == areaId );
            if (areaXSystem != null) return areaXSystem.AreaOwnsSystem;

            return string.Empty;
        }

        #endregion
    }
}

/*
 * Reads system groups as tree rows and lists features with a flag for whether a given group holds
 * a permission for each, then replaces a group's whole permission set. Both read methods filter on
 * an optional term plus optional ids and project the rows to DTOs.
 * SaveSystemGroupFeaturesByGroupId clears the group's permissions, adds one per feature id it
 * receives and commits once through the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.DataTransfer.SystemGroup;
using JALNETRA.DataTransfer.SystemGroupPermission;
namespace JALNETRA.Services
{
    /// <summary>
    /// Commits only through SaveSystemGroupFeaturesByGroupId; the read methods never call Save.
    /// </summary>
    public class SystemGroupPermissionService : ISystemGroupPermissionService
    {
        private readonly ISystemGroupRepository _SystemGroupRepository;
        private readonly IFeatureRepository _FeatureRepository;
        private readonly IUnitOfWork _unitOfWork;

        #region Constructors

        /// <summary>
        /// The group repository is injected; the feature repository is built on the unit of work's
        /// factory.
        /// </summary>
        public SystemGroupPermissionService(IUnitOfWork unitOfWork, ISystemGroupRepository SystemGroupRepository)
        {
            _unitOfWork = unitOfWork;
            _SystemGroupRepository = SystemGroupRepository;
            IDatabaseFactory factory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _FeatureRepository = new FeatureRepository(factory);
        }

        public SystemGroupPermissionService()
        {
            IDatabaseFactory factory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(factory);
            _SystemGroupRepository = new SystemGroupRepository(factory);
            _FeatureRepository = new FeatureRepository(factory);
        }

        #endregion

        /// <summary>
        /// term is matched with plain Contains without lowering, unlike the supplier search;
        /// instance is a number held in text, and null or empty means every instance.
        /// </summary>
        public IEnumerable<DTOSystemGroupTreeView> GetTreeByTerm(String term, string instance)
        {
            var query = _SystemGroupRepository.GetSystemGroupTreeView().Where(x =>
                                        (String.IsNullOrEmpty(term)
                                        || x.InstanceName.Contains(term)
                                        || x.HierachizedName.Contains(term)
                                        || x.Purpose.Contains(term) 
                                        || x.Active.Contains(term)
                                        || x.AreaName.Contains(term))
                                        && (String.IsNullOrEmpty(instance) || !String.IsNullOrEmpty(instance) && x.InstanceId == int.Parse(instance))
                                       );

            // Copies every tree-view field, Level, ParentId and IsGroupHeader included.
            var list = query.Select(x => new DTOSystemGroupTreeView()
            {
                Active = x.Active,
                AreaId = x.AreaId,
                AreaName = x.AreaName,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                JalnetraSystemId = x.JalnetraSystemId,
                JalnetraSystemName = x.JalnetraSystemName,
                GroupFeature = x.GroupFeature,
                HierachizedName = x.HierachizedName,
                Id = x.Id,
                InstanceId = x.InstanceId,
                InstanceName = x.InstanceName,
                IsGroupHeader = x.IsGroupHeader,
                Level = x.Level,
                Name = x.Name,
                ParentId = x.ParentId,
                Purpose = x.Purpose
            });
            return list;
        }

        /// <summary>
        /// Zero for featureGroupId or jalnetraSystemId means no filter on that field; features whose
        /// type name contains "Dividor" are always left out.
        /// </summary>
        public IEnumerable<DTOFeatureGroupPermission> GetAllSystemGroupFeaturesBy(int systemGroupId, String term, int featureGroupId, int jalnetraSystemId)
        {
            // Term matches Name, Purpose or the feature's string Id; for example, featureGroupId 0
            // with jalnetraSystemId 3 returns the features of system 3 from every feature group.
            return _FeatureRepository.GetMany(x=> 
                (String.IsNullOrEmpty(term) || !String.IsNullOrEmpty(term) && (
                x.Name.Contains(term) 
                || x.Purpose.Contains(term) 
                || x.Id.Contains(term))
                )
                && (featureGroupId == 0 || featureGroupId > 0 && x.FeatureGroupId == featureGroupId)
                && (jalnetraSystemId == 0 || jalnetraSystemId > 0 && x.JalnetraSystemId == jalnetraSystemId)
                && !x.FeatureType.Name.Contains("Dividor")
                ).Select(x=> new DTOFeatureGroupPermission() {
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
                IsFeatureForSystemGroup = (x.Permission.Any(p=>p.SystemGroupId == systemGroupId))
            });
        }

        public void SaveSystemGroupFeaturesByGroupId(int systemGroupId, IEnumerable<string> features, string systemUserLogin)
        {
            String active = 'Y'.ToString();
            var group = _SystemGroupRepository.GetById(systemGroupId);

            // A missing group throws ArgumentNullException with parameter name "SystemGroup"
            // before any permission is changed.
            if (group == null)
                throw new ArgumentNullException("SystemGroup");

            // Clearing first makes the saved set equal the features argument; an empty sequence
            // leaves the group with no permissions.
            group.Permission.Clear();

            // Each id adds one Permission, so an id listed twice yields two rows; SystemGroupId is
            // not set here, since the row is added through the group's own collection.
            foreach (var feature in features)
            {
                group.Permission.Add(new Domain.Entities.Permission()
                {
                    Active = active,
                    CreatedAt = DateTime.Now,
                    CreatedBy = systemUserLogin,
                    FeatureId = feature
                });
            }
            
            // One commit covers both the clearing and all the additions.
            Save();
        }
        
        #region Private

        private void Save()
        {
            this._unitOfWork.Commit();
        }
        #endregion

    }
}

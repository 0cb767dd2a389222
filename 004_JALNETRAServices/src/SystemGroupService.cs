/*
 * Manages system groups: reads them from a repository as DTOSystemGroup or tree-view DTOs, and
 * adds, edits and soft-deletes SystemGroup rows, committing through a unit of work. Searches
 * filter by term across the group's own name and the names of its related system, area and
 * instance, with optional sorting by a property name. Deactivating a group, through Delete or
 * through an Edit that sets Active to "N", walks its subtree and marks every descendant inactive
 * before one commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.DataTransfer;
using JALNETRA.DataTransfer.SystemGroup;
using JALNETRA.Services.Mappings;
using JALNETRA.Data;


namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    public class SystemGroupService : ISystemGroupService
    {

        /// <summary>
        /// Supplies SystemGroup rows and the flattened group tree view; writes are staged here
        /// until Save.
        /// </summary>
        private readonly ISystemGroupRepository _SystemGroupRepository;
        /// <summary>
        /// Commits staged changes; each write method calls it once at its end.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;


        public SystemGroupService(IUnitOfWork unitOfWork, ISystemGroupRepository SystemGroupRepository)
        {
            this._unitOfWork = unitOfWork;
            this._SystemGroupRepository = SystemGroupRepository;
        }

        //empty constructor
        public SystemGroupService()
        {
            // Both members below are built from the single factory instance created here.
            IDatabaseFactory _databaseFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(_databaseFactory);
            this._SystemGroupRepository = new SystemGroupRepository(_databaseFactory);
        }

        #region ISystemGroupService Members

        /// <summary>
        /// Returns every group regardless of Active, copied field by field; the query is deferred
        /// until enumerated.
        /// </summary>
        public IEnumerable<DTOSystemGroup> GetAll()
        {
            return this._SystemGroupRepository.GetAll().Select(x => new DTOSystemGroup
            {
                Id = x.Id,
                InstanceId = x.InstanceId,
                ParentId = x.ParentId,
                Name = x.Name,
                JalnetraSystemId = x.JalnetraSystemId,
                Active = x.Active,
                AreaId = x.AreaId,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                Purpose = x.Purpose
            });
        }


        public IEnumerable<DTOSystemGroup> GetAllActive()
        {
            // Filters on Active == "Y" inside the repository call, before projection, so groups
            // marked "N" are left out.
            return this._SystemGroupRepository.GetMany(g => g.Active == "Y").Select(x => new DTOSystemGroup
            {
                Id = x.Id,
                InstanceId = x.InstanceId,
                ParentId = x.ParentId,
                Name = x.Name,
                JalnetraSystemId = x.JalnetraSystemId,
                Active = x.Active,
                AreaId = x.AreaId,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                Purpose = x.Purpose
            });
        }

        /// <summary>
        /// A null or empty term returns all groups. Otherwise a group matches when its own Name, or
        /// the Name of its JalnetraSystem, Area or Instance, contains the term. sortBy and
        /// sortDirection control the optional ordering below.
        /// </summary>
        public IEnumerable<DTOSystemGroup> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            var groups = string.IsNullOrEmpty(term) ? this._SystemGroupRepository.GetAll()
                                             : this._SystemGroupRepository.GetMany(x => x.Name.Contains(term) ||
                                                                                        x.JalnetraSystem.Name.Contains(term) || 
                                                                                        x.Area.Name.Contains(term) || 
                                                                                        x.Instance.Name.Contains(term));

            var result = groups.Select(x => new DTOSystemGroup
            {
                Id = x.Id,
                InstanceId = x.InstanceId,
                ParentId = x.ParentId,
                Name = x.Name,
                JalnetraSystemId = x.JalnetraSystemId,
                Active = x.Active,
                AreaId = x.AreaId,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                Purpose = x.Purpose
            });
            //sorting
            if (sortBy != "")
            {
                // An empty sortBy keeps the repository's order. Any other value is passed, with
                // sortDirection, to the OrderBy overload that takes a string property name.
                return result.OrderBy(sortBy, sortDirection);
            }
            return result;
        }



        /// <summary>
        /// Copies a single group, looked up by id, into a DTO with the same fields the list methods
        /// fill.
        /// </summary>
        public DTOSystemGroup Get(int id)
        {
            var x = this._SystemGroupRepository.GetById(id);

            return new DTOSystemGroup
            {
                Id = x.Id,
                InstanceId = x.InstanceId,
                ParentId = x.ParentId,
                Name = x.Name,
                JalnetraSystemId = x.JalnetraSystemId,
                Active = x.Active,
                AreaId = x.AreaId,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                Purpose = x.Purpose
            };
        }

        /// <summary>
        /// Copies every DTO field, including Id and the audit fields, into a new SystemGroup, then
        /// commits at once.
        /// </summary>
        public void Add(DTOSystemGroup x)
        {
            var group = new SystemGroup
            {
                Id = x.Id,
                InstanceId = x.InstanceId,
                ParentId = x.ParentId,
                Name = x.Name,
                JalnetraSystemId = x.JalnetraSystemId,
                Active = x.Active,
                AreaId = x.AreaId,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                Purpose = x.Purpose
            };
            this._SystemGroupRepository.Add(group);

            Save();
        }

        /// <summary>
        /// Soft delete: the group gets Active "N" with the user and the current time, then its
        /// subtree is deactivated, and all of it commits in one Save.
        /// </summary>
        public void Delete(int id, string user)
        {
            string status = 'N'.ToString();
            var group = this._SystemGroupRepository.GetById(id);
            group.Active = status;
            group.DisabledBy = user;
            group.DisabledAt = DateTime.Now;

            this._SystemGroupRepository.Update(group);

            // The helper sets Active again and stages a second Update on this same group.
            // Descendants get only Active changed; their DisabledBy and DisabledAt keep their
            // previous values.
            InactiveAllChildrens(group);

            Save();
        }

        public void Edit(DTOSystemGroup x)
        {
            string blocked = 'N'.ToString();

            // AutoMapper builds a new, detached SystemGroup from the DTO, so Update overwrites
            // every mapped property with the DTO's values.
            var group = Mapper.Map<SystemGroup>(x);

            this._SystemGroupRepository.Update(group);

            // Only an edit that sets Active to "N" cascades; setting it back to "Y" leaves the
            // children as they are. Example: editing group 3 with Active "N" marks group 3 and
            // every group below it inactive.
            if (x.Active == blocked)
            {
                InactiveAllChildrens(group);
            }


            Save();
        }

        /// <summary>
        /// Marks the given group "N" and stages it, then recurses into each group whose ParentId
        /// equals its Id. A group with no children ends its branch after its own update.
        /// </summary>
        private void InactiveAllChildrens(SystemGroup group)
        {
            string status = 'N'.ToString();

            group.Active = status;
            this._SystemGroupRepository.Update(group);

            var children = this._SystemGroupRepository.GetMany(p => p.ParentId == group.Id);

            foreach (var g in children)
            {
                InactiveAllChildrens(g);
            }
        }

        /// <summary>
        /// Commits all changes staged on the repository.
        /// </summary>
        public void Save()
        {
            this._unitOfWork.Commit();
        }

        /// <summary>
        /// Filters the group tree view by term across instance name, hierarchized name, purpose,
        /// Active and area name, then copies each row, including the tree fields Level,
        /// IsGroupHeader and GroupFeature. Unlike GetByTerm, this method gives a null or empty term
        /// no special handling and does not sort.
        /// </summary>
        public IEnumerable<DTOSystemGroupTreeView> GetTreeByTerm(string term)
        {
            return _SystemGroupRepository.GetSystemGroupTreeView().Where(x => x.InstanceName.Contains(term) || 
                                                                x.HierachizedName.Contains(term) || 
                                                                x.Purpose.Contains(term) || 
                                                                x.Active.Contains(term) || 
                                                                x.AreaName.Contains(term)).Select(x => new DTOSystemGroupTreeView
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
        }

      

        #endregion
    }
}

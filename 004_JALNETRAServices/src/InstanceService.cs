/*
 * Exposes instances as a WCF service that maps repository Instance entities to DTOs through
 * AutoMapper and commits writes through the unit of work. Instances carry an Active flag of "Y" or
 * "N" and a parent link, and the tree-view methods read a hierarchical projection from the
 * repository and copy it field by field into DTOInstanceTreeView. Deletion comes in two forms:
 * Delete deactivates the row and stamps who disabled it and when, while Remove erases it. Each
 * service call gets its own service instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;

using AutoMapper;

using JALNETRA.Common;
using JALNETRA.Common.Log;
using JALNETRA.DataTransfer.Instance;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using LinqKit;


namespace JALNETRA.Services

{
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]

    public class InstanceService : IInstanceService
    {
        /// <summary>
        /// Add, Delete, Remove and Edit change this repository and then call Save, which commits
        /// through _unitOfWork.
        /// </summary>
        private readonly IInstanceRepository _InstanceRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly LogManager _log = new LogManager();

        public InstanceService(IUnitOfWork unitOfWork, IInstanceRepository InstanceRepository)
        {
            _unitOfWork = unitOfWork;
            _InstanceRepository = InstanceRepository;
        }

        /// <summary>
        /// Builds one DatabaseFactory and hands it to both the unit of work and the repository.
        /// </summary>
        public InstanceService()
        {
            IDatabaseFactory df = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(df);
            _InstanceRepository = new InstanceRepository(df);
        }

        public IEnumerable<DTOInstance> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOInstance>>(_InstanceRepository.GetAll());
        }

        public IEnumerable<DTOInstance> GetAllActive()
        {
            // 'Y'.ToString() gives "Y", the Active value of enabled instances; Delete sets
            // disabled ones to "N".
            var statusActive = 'Y'.ToString();
            return Mapper.Map<IEnumerable<DTOInstance>>(_InstanceRepository.GetMany(g => g.Active == statusActive));
        }

        public IEnumerable<DTOInstance> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns every instance; otherwise the term is matched as a
            // substring of the id, name, owner, purpose or Active flag.
            var dtoInstances =
                Mapper.Map<IEnumerable<DTOInstance>>(
                    (string.IsNullOrEmpty(term) ?
                        _InstanceRepository.GetAll() :
                        _InstanceRepository.GetMany(x =>
                        x.Id.ToString().Contains(term)
                        || x.Name.Contains(term)
                        || x.OwnerId.Contains(term)
                        || x.Purpose.Contains(term)
                        || x.Active.ToString().Contains(term)

                        )
                    ));

            //If no sorting given
            if (sortBy == "")
                return dtoInstances.OrderByDescending(a => a.Active).ThenBy((o => o.Name));

            // A non-empty sortBy goes with sortDirection to the OrderBy extension; the default
            // above lists "Y" before "N" because Active is ordered descending, then orders by
            // Name.
            return dtoInstances.OrderBy(sortBy, sortDirection);
        }

        public IEnumerable<DTOInstanceTreeView> GetTreeViewByTerm(string term)
        {
            // Lowercasing the term and the compared text fields makes the match case-insensitive;
            // the null check avoids calling ToLower on null, and IsNullOrEmpty then treats null as
            // no filter.
            term = term == null ? null : term.ToLower();
            var result = (string.IsNullOrEmpty(term) ?
                    _InstanceRepository.GetInstanceTreeView() :
                    _InstanceRepository.GetInstanceTreeView().Where(x =>
                    x.Id.ToString().Contains(term)
                    || x.Name.ToLower().Contains(term)
                    || x.OwnerId.ToLower().Contains(term)
                    || x.Purpose.ToLower().Contains(term)
                    || x.Active.ToLower().Contains(term)
                    ))
                    .Select(x =>
                    {
                        // Copies every tree field into a new DTO; the same projection repeats in
                        // the other tree-view methods, so a new field has to be added to each.
                        return new DTOInstanceTreeView()
                        {
                            Thread=x.Thread,
                            ParentId= x.ParentId,
                            Level= x.Level,
                            Active= x.Active,
                            CreatedAt= x.CreatedAt,
                            CreatedBy= x.CreatedBy,
                            DisabledAt= x.DisabledAt,
                            DisabledBy= x.DisabledBy,
                            HierachizedName= x.HierachizedName,
                            Id= x.Id,
                            IsGroupHeader= x.IsGroupHeader,
                            Name= x.Name,
                            OwnerId= x.OwnerId,
                            Purpose= x.Purpose
                        };
                    });
            return result;
        }

        /// <summary>
        /// Returns the full tree projection without filtering, in repository order.
        /// </summary>
        public IEnumerable<DTOInstanceTreeView> GetAllTreeView()
        {
            return _InstanceRepository.GetInstanceTreeView()
                .Select(x =>
                {
                    return new DTOInstanceTreeView()
                    {
                        Thread = x.Thread,
                        ParentId = x.ParentId,
                        Level = x.Level,
                        Active = x.Active,
                        CreatedAt = x.CreatedAt,
                        CreatedBy = x.CreatedBy,
                        DisabledAt = x.DisabledAt,
                        DisabledBy = x.DisabledBy,
                        HierachizedName = x.HierachizedName,
                        Id = x.Id,
                        IsGroupHeader = x.IsGroupHeader,
                        Name = x.Name,
                        OwnerId = x.OwnerId,
                        Purpose = x.Purpose
                    };
                });



        }
        /// <summary>
        /// GetDescendantIds is given a lambda that returns the ids of the instances whose ParentId
        /// equals a given id.
        /// </summary>
        public  IEnumerable<DTOInstanceTreeView> GetAllTreeViewExcept(int id)
        {

            // Drops the instance and all its descendants.
            List<int> descendantIds = DataExtensions.GetDescendantIds(id, parentId => _InstanceRepository.GetMany(p => p.ParentId == parentId).Select(p => p.Id));
            // Keeps an entry only if it is not id itself, not a direct child of id, and not in
            // descendantIds; with id 5, entry 5 and every entry whose ParentId is 5 drop out
            // before the list is consulted.
            return _InstanceRepository.GetInstanceTreeView()
                .Where(a =>
                a.Id != id
                && a.ParentId != id
                && !descendantIds.Contains((int)a.Id))
                .Select(x =>
                {
                    return new DTOInstanceTreeView()
                    {
                        Thread = x.Thread,
                        ParentId = x.ParentId,
                        Level = x.Level,
                        Active = x.Active,
                        CreatedAt = x.CreatedAt,
                        CreatedBy = x.CreatedBy,
                        DisabledAt = x.DisabledAt,
                        DisabledBy = x.DisabledBy,
                        HierachizedName = x.HierachizedName,
                        Id = x.Id,
                        IsGroupHeader = x.IsGroupHeader,
                        Name = x.Name,
                        OwnerId = x.OwnerId,
                        Purpose = x.Purpose
                    };
                });

        }
        public IEnumerable<DTOInstanceTreeView> GetAllTreeViewActive()
        {
            
            var statusActive = 'Y';
            // Keeps only entries whose Active text equals "Y", then projects them.
            return _InstanceRepository.GetInstanceTreeView()
                .Where(a => a.Active == statusActive.ToString())
                .Select(x =>
                new DTOInstanceTreeView()
                {
                    Thread = x.Thread,
                    ParentId = x.ParentId,
                    Level = x.Level,
                    Active = x.Active,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    HierachizedName = x.HierachizedName,
                    Id = x.Id,
                    IsGroupHeader = x.IsGroupHeader,
                    Name = x.Name,
                    OwnerId = x.OwnerId,
                    Purpose = x.Purpose
                });
            
        }


        public DTOInstance Get(int id)
        {
            return Mapper.Map<DTOInstance>(_InstanceRepository.GetById(id));
        }

        /// <summary>
        /// Maps the DTO to an entity, adds it and commits at once.
        /// </summary>
        public void Add(DTOInstance dtoInstance)
        {
            Instance instanceEntity = new Instance();

            instanceEntity = Mapper.Map<Instance>(dtoInstance);
            _InstanceRepository.Add(instanceEntity);

            Save();
        }

        /// <summary>
        /// Soft delete: the row stays, with Active set to "N", DisabledBy set to the given user and
        /// DisabledAt set to the server's local time, so GetAllActive and GetAllTreeViewActive stop
        /// returning it.
        /// </summary>
        public void Delete(int id, string user)
        {
            var statusInactive = 'N';
            Instance instanceEntity = _InstanceRepository.GetById(id);
            instanceEntity.Active = statusInactive.ToString();
            instanceEntity.DisabledBy = user;
            instanceEntity.DisabledAt = DateTime.Now;
            _InstanceRepository.Update(instanceEntity);

            Save();
        }
        /// <summary>
        /// Hard delete: loads the entity by id, removes it through the repository and commits.
        /// </summary>
        public void Remove(int id)
        {
            Instance instanceEntity = _InstanceRepository.GetById(id);
            _InstanceRepository.Delete(instanceEntity);

            Save();
        }

        /// <summary>
        /// Builds a fresh entity from the DTO instead of loading the stored one, so the DTO
        /// supplies every value passed to Update, Id included.
        /// </summary>
        public void Edit(DTOInstance dtoInstance)
        {
            Instance instanceEntity = new Instance();
            instanceEntity = Mapper.Map<Instance>(dtoInstance);
            _InstanceRepository.Update(instanceEntity);

            Save();
        }

        /// <summary>
        /// Commits pending changes; each write method calls it once at its end.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

    }


}

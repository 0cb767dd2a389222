/*
 * Manages system profiles and the user groups linked to them. It lists and searches profiles with
 * optional sorting, reads one, adds one with its group links, soft-deletes by setting Active to
 * "N", and edits one by replacing its group links. Reads project entities field by field into
 * DTOSystemProfile, and writes go through the profile repository and end in Save, which commits
 * the unit of work. The group repository, built on the unit of work's database factory, resolves
 * group ids during Add and Edit. It also feeds GetAllSystemUserGroupsBy, which lists filtered
 * groups with a flag marking those already linked to a given profile.
 */
using JALNETRA.DataTransfer.SystemProfile;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;

using JALNETRA.Data;
using JALNETRA.Data.Repositories;
using JALNETRA.Data.Infrastructure;

using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace JALNETRA.Services
{

    [AutomapServiceBehavior]
    public class SystemProfileService : ISystemProfileService
    {
        #region Private fields

        private readonly ISystemProfileRepository _SystemProfileRepository;
        private readonly ISystemGroupRepository _SystemGroupRepository;
        private readonly IUnitOfWork _unitOfWork;

        #endregion Private fields

        #region Constructor

        /// <summary>
        /// Only the profile repository is supplied; _SystemGroupRepository, only read from, is
        /// built on the unit of work's factory.
        /// </summary>
        public SystemProfileService(IUnitOfWork unitOfWork, ISystemProfileRepository SystemProfileRepository)
        {
            _unitOfWork = unitOfWork;
            _SystemProfileRepository = SystemProfileRepository;
            IDatabaseFactory _databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _SystemGroupRepository = new SystemGroupRepository(_databaseFactory);
        }

        /// <summary>
        /// Without arguments, one new DatabaseFactory backs the unit of work and both repositories.
        /// </summary>
        public SystemProfileService( )
        {
            IDatabaseFactory _databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(_databaseFactory);
            _SystemProfileRepository = new SystemProfileRepository(_databaseFactory);
            _SystemGroupRepository = new SystemGroupRepository(_databaseFactory);

        }

        #endregion Constructor

        #region Public Methods

        public IEnumerable<DTOSystemProfile> GetAll()
        {
            return _SystemProfileRepository.GetAll().Select(x => new DTOSystemProfile
            {
                Id = x.Id,
                Name = x.Name,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                Purpose = x.Purpose

            }
              );
        }
        /// <summary>
        /// Active is a flag string and only "Y" counts; Delete sets it to "N", so deleted profiles
        /// drop out of this list.
        /// </summary>
        public IEnumerable<DTOSystemProfile> GetAllActive()
        {
            return _SystemProfileRepository.GetMany(g=>  g.Active == "Y").Select(x => new DTOSystemProfile
            {
                Id = x.Id,
                Name = x.Name,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                Purpose = x.Purpose

            }
              );
        }

        /// <summary>
        /// A null or empty term returns every profile, disabled ones included; otherwise Name or
        /// Purpose must contain the term. The result is sorted only when sortBy is not the empty
        /// string.
        /// </summary>
        public IEnumerable<DTOSystemProfile> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            IEnumerable<DTOSystemProfile> q = (string.IsNullOrEmpty(term)) ? _SystemProfileRepository.GetAll()
                .Select(x => new DTOSystemProfile
                {

                    Id = x.Id,
                    Name = x.Name,
                    Active = x.Active,
                    CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt,
                    DisabledBy = x.DisabledBy,
                    DisabledAt = x.DisabledAt,
                    Purpose = x.Purpose
                }
                ) : _SystemProfileRepository.GetMany(x => x.Name.Contains(term) || x.Name.Contains(term) || x.Purpose.Contains(term))
                .Select(x => new DTOSystemProfile
                {

                    Id = x.Id,
                    Name = x.Name,
                    Active = x.Active,
                    CreatedBy = x.CreatedBy,
                    CreatedAt = x.CreatedAt,
                    DisabledBy = x.DisabledBy,
                    DisabledAt = x.DisabledAt,
                    Purpose = x.Purpose
                }

                );
            if (sortBy != "")
                return q.OrderBy(sortBy, sortDirection);
            return q;
        }

        /// <summary>
        /// The fetched profile is read with no null check, so id must exist; this method does not
        /// set the DTO's SystemGroups.
        /// </summary>
        public DTOSystemProfile Get(int id)
        {
            var q = _SystemProfileRepository.GetById(id);

            var or = new DTOSystemProfile
            {
                Id = q.Id,
                Name = q.Name,
                Active = q.Active,
                CreatedBy = q.CreatedBy,
                CreatedAt = q.CreatedAt,
                DisabledBy = q.DisabledBy,
                DisabledAt = q.DisabledAt,
                Purpose = q.Purpose
            };

            return or;
        }

        /// <summary>
        /// Each id in x.SystemGroups, which must not be null because it is enumerated, is resolved
        /// with GetById and attached to the new profile. This happens before the single Add and
        /// Save, so the profile and its group links are committed together.
        /// </summary>
        public void Add(DTOSystemProfile x)
        {
            var items = new SystemProfile
            {
                Id = x.Id,
                Name = x.Name,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                Purpose = x.Purpose

            };
            foreach (var systemGroupId in x.SystemGroups)
            {
                SystemGroup systemGroup = _SystemGroupRepository.GetById(systemGroupId);
                items.SystemGroup.Add(systemGroup);
            }

            _SystemProfileRepository.Add(items);
            Save();
        }

        /// <summary>
        /// Soft delete: the profile stays, with Active set to "N" and DisabledBy and DisabledAt
        /// recording the user and the server's local time.
        /// </summary>
        public void Delete(int id, string user)
        {
            string inActive = 'N'.ToString();
            var SystemProfile = _SystemProfileRepository.GetById(id);
            SystemProfile.Active = inActive;
            SystemProfile.DisabledBy = user;
            SystemProfile.DisabledAt = DateTime.Now;
            _SystemProfileRepository.Update(SystemProfile);
            Save();
            
            
        }

        /// <summary>
        /// Edits the loaded profile in place, and only Name, Active and Purpose take DTO values.
        /// CreatedBy, CreatedAt and the disabled fields therefore keep their stored values.
        /// </summary>
        public void Edit(DTOSystemProfile x)
        {

            var items = _SystemProfileRepository.GetById(x.Id);
            items.Id = x.Id;
            items.Name = x.Name;
            items.Active = x.Active;
            items.Purpose = x.Purpose;
            // Clearing before re-adding makes x.SystemGroups the full new set of links: groups
            // missing from it are unlinked, and an empty list removes every link. For example,
            // stored groups {1,2} with DTO groups {2,3} end as {2,3}.
            items.SystemGroup.Clear();
            foreach (var systemGroupId in x.SystemGroups)
            {
                SystemGroup systemGroup = _SystemGroupRepository.GetById(systemGroupId);
                items.SystemGroup.Add(systemGroup);
            }
            _SystemProfileRepository.Update(items);
            Save();
           
        }
        public void Save()
        {
            _unitOfWork.Commit();
        }
        #endregion Public Methods

        #region More methods
        /// <summary>
        /// A zero instanceId, jalnetraSystemId or areaId means that filter is off, and a null or empty
        /// term means no text filter; only active groups are returned. IsGroupForSystemProfile
        /// marks groups already linked to systemProfileId. Results sort active first, then by
        /// instance, system, area and name.
        /// </summary>
        public IEnumerable<DTOSystemProfileGroup> GetAllSystemUserGroupsBy(int systemProfileId, string term, int instanceId,int jalnetraSystemId,int areaId)
        {
            string active = 'Y'.ToString();
            // Each id filter is off only at exactly zero and on only above zero. A negative value
            // satisfies neither branch, so instanceId -1, for example, returns no groups.
            return _SystemGroupRepository.GetMany(x => (string.IsNullOrEmpty(term) 
               || (!string.IsNullOrEmpty(term) && (x.Name.Contains(term) || x.Purpose.Contains(term))))  && x.Active == active
               && (instanceId == 0x0 || (instanceId > 0x0 && x.InstanceId == instanceId)) 
               && (jalnetraSystemId == 0x0 || (jalnetraSystemId > 0x0 && x.JalnetraSystemId == jalnetraSystemId)) 
               && (areaId == 0x0 || (areaId > 0x0 && x.AreaId == areaId)) 
               ).Select(x => new DTOSystemProfileGroup
                {
                    Active = x.Active,
                    Id = x.Id,
                    Name = x.Name,
                    ParentId = x.ParentId,
                    Purpose = x.Purpose,
                    IsGroupForSystemProfile = x.SystemProfile.Any(s => s.Id == systemProfileId),
                    AreaName = x.Area.Name,
                    InstanceName = x.Instance.Name,
                    JalnetraSystemName = x.JalnetraSystem.Name
                }
                ).OrderByDescending(a => a.Active).ThenBy(i => i.InstanceName).ThenBy(s => s.JalnetraSystemName).ThenBy(a => a.AreaName).ThenBy(n => n.Name)
;
        }
      
        #endregion More methods

    }
}

/*
 * Exposes release records as a per-call WCF service. Each read filters releases by the numeric
 * project instance and optionally by a search term in Title or Description, then projects them
 * into DTORelease objects that carry the project and status titles. Writes map DTOs to Release
 * entities through AutoMapper, pass them to the release repository and commit the unit of work
 * through Save. A release counts as closed by id threshold, not by title: every status whose Id is
 * at or above the first status whose title contains "Completed" is closed, and the opened and
 * closed queries split on that set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using JALNETRA.Services.Mappings;
using JALNETRA.DataTransfer.Release;
using JALNETRA.Data;
using JALNETRA.Data.Repositories;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Linq.Expressions;
using System.Transactions;
using AutoMapper;
using JALNETRA.DataTransfer.ProjectStatus;


namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ReleaseService : IReleaseService
    {
        private readonly IReleaseRepository _ReleaseRepository;
        private readonly IProjectStatusRepository _ProjectStatusRepository;
        /// <summary>
        /// Commit point for repository changes; Add, Delete and Edit reach it through Save.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public ReleaseService(IUnitOfWork unitOfWork, IReleaseRepository ReleaseRepository)
        {
            _unitOfWork = unitOfWork;
            _ReleaseRepository = ReleaseRepository;
            // The project status repository is built over the same database factory as the
            // supplied unit of work, so status lookups and release writes go through one factory.
            IDatabaseFactory factory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _ProjectStatusRepository = new ProjectStatusRepository(factory);
        }

        /// <summary>
        /// This constructor creates the unit of work and both repositories itself.
        /// </summary>
        public ReleaseService()
        {
            // One factory is shared by the unit of work and both repositories, so Save commits
            // through the same factory the repositories use.
            IDatabaseFactory factory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(factory);
            _ReleaseRepository = new ReleaseRepository(factory);
            _ProjectStatusRepository = new ProjectStatusRepository(factory);
        }


        public IEnumerable<DTORelease> GetAll(string instance)
        {
            // Convert.ToInt32 turns a null instance into 0 and throws FormatException for
            // non-numeric text, so callers must pass the instance id as digits.
            int instanceId = Convert.ToInt32(instance);
            // ProjectName, ReleaseStatus and ReleaseStatusBgColor are flattened from the Project
            // and ProjectStatus navigation properties; the other fields copy straight across.
            var model = _ReleaseRepository.GetMany(x => x.Project.InstanceId == instanceId).Select(x => new DTORelease()
            {
                ReleaseDate = x.ReleaseDate,
                ClosedAt = x.ClosedAt,
                ClosedBy = x.ClosedBy,
                CreatedBy = x.CreatedBy,
                CreationAt = x.CreationAt,
                CvcBranchId = x.CvcBranchId,
                CvcTagId = x.CvcTagId,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                EmailContent = x.EmailContent,
                Id = x.Id,
                SendEmail = x.SendEmail,
                Title = x.Title,
                ReleaseTag = x.ReleaseTag,
                ProjectId = x.ProjectId,
                ProjectName = x.Project.Title,
                ProjectReleaseStatusId = x.ProjectReleaseStatusId,
                ReleaseStatus = x.ProjectStatus.Title,
                ReleaseStatusBgColor = x.ProjectStatus.BgColor
            });
            return model;
        }

        public IEnumerable<DTORelease> GetByTerm(string term, string sortBy, bool sortDirection, string instance)
        {
            int instanceId = Convert.ToInt32(instance);
            // A null or empty term selects every release of the instance; otherwise a release
            // matches when its Title or Description contains the term.
            var model = (string.IsNullOrEmpty(term) ? _ReleaseRepository.GetMany(x => x.Project.InstanceId == instanceId) : _ReleaseRepository.GetMany(x => x.Project.InstanceId == instanceId && (x.Title.Contains(term) || x.Description.Contains(term)))).Select(x => new DTORelease()
              {
                  ReleaseDate = x.ReleaseDate,
                  ClosedAt = x.ClosedAt,
                  ClosedBy = x.ClosedBy,
                  CreatedBy = x.CreatedBy,
                  CreationAt = x.CreationAt,
                  CvcBranchId = x.CvcBranchId,
                  CvcTagId = x.CvcTagId,
                  Description = x.Description,
                  DisabledAt = x.DisabledAt,
                  DisabledBy = x.DisabledBy,
                  EmailContent = x.EmailContent,
                  Id = x.Id,
                  SendEmail = x.SendEmail,
                  Title = x.Title,
                  ReleaseTag = x.ReleaseTag,
                  ProjectId = x.ProjectId,
                  ProjectName = x.Project.Title,
                  ProjectReleaseStatusId = x.ProjectReleaseStatusId,
                  ReleaseStatus = x.ProjectStatus.Title,
                  ReleaseStatusBgColor = x.ProjectStatus.BgColor
              });
            // Only an exact empty string skips sorting; any other sortBy, including null, is
            // passed to the OrderBy extension together with the direction flag.
            if (sortBy != "")
            {
                return model.OrderBy(sortBy, sortDirection);
            }
            return model;
        }

        public DTORelease Get(int id)
        {
            var model = _ReleaseRepository.GetById(id);
            // Project and ProjectStatus are dereferenced here, so if GetById yields null or either
            // navigation property is null, this throws NullReferenceException rather than
            // returning null.
            return new DTORelease()
            {
                ReleaseDate = model.ReleaseDate,
                ClosedAt = model.ClosedAt,
                ClosedBy = model.ClosedBy,
                CreatedBy = model.CreatedBy,
                CreationAt = model.CreationAt,
                CvcBranchId = model.CvcBranchId,
                CvcTagId = model.CvcTagId,
                Description = model.Description,
                DisabledAt = model.DisabledAt,
                DisabledBy = model.DisabledBy,
                EmailContent = model.EmailContent,
                Id = model.Id,
                SendEmail = model.SendEmail,
                Title = model.Title,
                ReleaseTag = model.ReleaseTag,
                ProjectId = model.ProjectId,
                ProjectName = model.Project.Title,
                ProjectReleaseStatusId = model.ProjectReleaseStatusId,
                ReleaseStatus = model.ProjectStatus.Title,
                ReleaseStatusBgColor = model.ProjectStatus.BgColor
            };


        }

        public void Add(DTORelease dtoRelease)
        {
            var model = new JALNETRA.Domain.Entities.Release();
            // The entity holds whatever the configured AutoMapper mapping copies from the DTO; the
            // instance created on the line above is replaced.
            model = AutoMapper.Mapper.Map<JALNETRA.Domain.Entities.Release>(dtoRelease);
            _ReleaseRepository.Add(model);
            this.Save();
        }

        public void Delete(int id, string user)
        {
            // Deletion is soft: the release keeps its row and moves to the first status whose
            // title contains "Deleted". First throws InvalidOperationException when no such status
            // exists, before the release is loaded.
            var projectStatus = _ProjectStatusRepository.GetMany(x => x.Title.Contains("Deleted")).First();
            var model = _ReleaseRepository.GetById(id);
            model.DisabledBy = user;
            model.DisabledAt = DateTime.Now;
            model.ProjectReleaseStatusId = projectStatus.Id;
            _ReleaseRepository.Update(model);
            Save();
        }

        public void Edit(DTORelease dtoRelease)
        {
            var model = new JALNETRA.Domain.Entities.Release();
            // Edit builds a fresh entity from the DTO instead of loading the stored one, so the
            // update writes whatever the mapping produces for each field.
            model = AutoMapper.Mapper.Map<JALNETRA.Domain.Entities.Release>(dtoRelease);
            _ReleaseRepository.Update(model);
            this.Save();
        }


        public void Save()
        {
            _unitOfWork.Commit();
        }

        public IEnumerable<DTORelease> GetOpenedByTerm(string term, string sortBy, bool sortDirection, string instance)
        {
            // The closed-status id set is resolved first and captured by the filter lambdas below;
            // open releases are those whose status id is not in it.
            var closedStatus = this.GetClosedStatusForRelease();
            int instanceId = Convert.ToInt32(instance);
            // For example, if the first "Completed" status has Id 4 and statuses 1 to 6 exist, the
            // closed set is {4, 5, 6}, so a release in status 2 is returned here and one in status
            // 5 is not.
            var model = (string.IsNullOrEmpty(term) ? _ReleaseRepository.GetMany(x => (x.Project.InstanceId == instanceId && !closedStatus.Contains(x.ProjectReleaseStatusId))) : _ReleaseRepository.GetMany(x => (x.Project.InstanceId == instanceId && !closedStatus.Contains(x.ProjectReleaseStatusId) && (x.Title.Contains(term) || x.Description.Contains(term))))).Select(x => new DTORelease()
              {
                  ReleaseDate = x.ReleaseDate,
                  ClosedAt = x.ClosedAt,
                  ClosedBy = x.ClosedBy,
                  CreatedBy = x.CreatedBy,
                  CreationAt = x.CreationAt,
                  CvcBranchId = x.CvcBranchId,
                  CvcTagId = x.CvcTagId,
                  Description = x.Description,
                  DisabledAt = x.DisabledAt,
                  DisabledBy = x.DisabledBy,
                  EmailContent = x.EmailContent,
                  Id = x.Id,
                  SendEmail = x.SendEmail,
                  Title = x.Title,
                  ReleaseTag = x.ReleaseTag,
                  ProjectId = x.ProjectId,
                  ProjectName = x.Project.Title,
                  ProjectReleaseStatusId = x.ProjectReleaseStatusId,
                  ReleaseStatus = x.ProjectStatus.Title,
                  ReleaseStatusBgColor = x.ProjectStatus.BgColor
              });
            if (sortBy != "")
            {
                return model.OrderBy(sortBy, sortDirection);
            }
            return model;


        }

        public IEnumerable<DTORelease> GetClosedByTerm(string term, string sortBy, bool sortDirection, string instance)
        {
            var closedStatus = this.GetClosedStatusForRelease();
            int instanceId = Convert.ToInt32(instance);
            // Mirror of GetOpenedByTerm: the status id must be in the closed set, and then the
            // optional term test on Title or Description applies.
            var model = (string.IsNullOrEmpty(term) ? _ReleaseRepository.GetMany(x => (x.Project.InstanceId == instanceId && closedStatus.Contains(x.ProjectReleaseStatusId))) : _ReleaseRepository.GetMany(x => (x.Project.InstanceId == instanceId && closedStatus.Contains(x.ProjectReleaseStatusId)) && (x.Title.Contains(term) || x.Description.Contains(term)))).Select(x => new DTORelease()
              {
                  ReleaseDate = x.ReleaseDate,
                  ClosedAt = x.ClosedAt,
                  ClosedBy = x.ClosedBy,
                  CreatedBy = x.CreatedBy,
                  CreationAt = x.CreationAt,
                  CvcBranchId = x.CvcBranchId,
                  CvcTagId = x.CvcTagId,
                  Description = x.Description,
                  DisabledAt = x.DisabledAt,
                  DisabledBy = x.DisabledBy,
                  EmailContent = x.EmailContent,
                  Id = x.Id,
                  SendEmail = x.SendEmail,
                  Title = x.Title,
                  ReleaseTag = x.ReleaseTag,
                  ProjectId = x.ProjectId,
                  ProjectName = x.Project.Title,
                  ProjectReleaseStatusId = x.ProjectReleaseStatusId,
                  ReleaseStatus = x.ProjectStatus.Title,
                  ReleaseStatusBgColor = x.ProjectStatus.BgColor
              });
            if (sortBy != "")
            {
                return model.OrderBy(sortBy, sortDirection);
            }
            return model;
        }


        public IEnumerable<DTOProjectStatus> GetProjectStatusForOpenedRelease(int releaseId)
        {
            IEnumerable<ProjectStatus> model;
            // A positive releaseId offers every status except those whose title contains
            // "Deleted"; zero or a negative id offers only statuses whose title contains "Not
            // Started".
            if (releaseId > 0)
            {
                model = _ProjectStatusRepository.GetMany(x => !x.Title.Contains("Deleted"));
            }
            else
            {
                model = _ProjectStatusRepository.GetMany(x => x.Title.Contains("Not Started"));
            }
            return model.Select(x => new DTOProjectStatus()
            {
                Title = x.Title,
                Active = x.Active,
                BgColor = x.BgColor,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                DisplayOrder = x.DisplayOrder,
                Id = x.Id,
                Weight = x.Weight
            });
        }


        /// <summary>
        /// Returns false when projectStatusId falls in the closed set and true otherwise. With
        /// Completed at Id 4, status 5 gives false and status 2 gives true.
        /// </summary>
        public bool CheckClosedStatusForRelease(int releaseId, int projectStatusId)
        {
            var closedStatus = this.GetClosedStatusForRelease();
            if (closedStatus.Contains(projectStatusId))
                return false;
            return true;
        }

        private IEnumerable<int> GetClosedStatusForRelease()
        {
            // The first status whose title contains "Completed" sets the threshold. First throws
            // InvalidOperationException if no title matches.
            var projectStatusCompleted = _ProjectStatusRepository.GetMany(x => x.Title.Contains("Completed")).First();
            // Every status id greater than or equal to that threshold counts as closed, whatever
            // its title.
            return _ProjectStatusRepository.GetMany(x => x.Id >= projectStatusCompleted.Id).Select(x => x.Id);
        }


    }
}

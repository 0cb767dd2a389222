/*
 * Exposes release content, the links between a release and project steps, as a per-call WCF
 * service. Reads map repository entities to DTOs with AutoMapper. Writes map DTOs back to
 * entities, hand them to a repository and commit through the unit of work. Delete only stamps
 * DisabledBy and DisabledAt, while SaveReleaseContentByReleaseId removes and recreates a release's
 * whole set of step links in one commit. GetContentTreeViewByTerm reads the project's step tree
 * for a release and flags which steps are already linked, so a caller can show the selection that
 * SaveReleaseContentByReleaseId later stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using AutoMapper;
using JALNETRA.Data;
using JALNETRA.Data.Repositories;
using System.ServiceModel.Activation;
using Newtonsoft.Json;
using JALNETRA.DataTransfer.ReleaseContent;

namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives each WCF call its own instance, so the repositories and unit of work built in
    /// a constructor live for that one call only.
    /// </summary>
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehaviorAttribute(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ReleaseContentService : IReleaseContentService
    {
        private readonly IReleaseRepository _ReleaseRepository;
        private readonly IReleaseContentRepository _ReleaseContentRepository;
        private readonly IProjectStepRepository _ProjectStepRepository;
        private readonly IUnitOfWork _unitOfWork;


        #region Constructors

        /// <summary>
        /// Only the unit of work and the release content repository come from the caller. The
        /// project step and release repositories are built here from the database factory taken
        /// from that unit of work.
        /// </summary>
        public ReleaseContentService(IUnitOfWork unitOfWork, IReleaseContentRepository ReleaseContentRepository)
        {
            _unitOfWork = unitOfWork;
            _ReleaseContentRepository = ReleaseContentRepository;
            IDatabaseFactory databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _ProjectStepRepository = new ProjectStepRepository(databaseFactory);
            _ReleaseRepository = new ReleaseRepository(databaseFactory);
        }
        public ReleaseContentService()
        {
            // One new factory is handed to the unit of work and to all three repositories.
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _ReleaseContentRepository = new ReleaseContentRepository(databaseFactory);
            _ProjectStepRepository = new ProjectStepRepository(databaseFactory);
            _ReleaseRepository = new ReleaseRepository(databaseFactory);
        }

        #endregion //Constructors

        #region Interface Implementation


        public IEnumerable<DTOReleaseContent> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOReleaseContent>>(_ReleaseContentRepository.GetAll());
        }

        public IEnumerable<DTOReleaseContent> GetAllActive()
        {
            // A null DisabledAt marks a row that Delete has not disabled.
            return Mapper.Map<IEnumerable<DTOReleaseContent>>(_ReleaseContentRepository.GetMany(g => g.DisabledAt == null));
        }

        /// <summary>
        /// A null or empty term returns every row, disabled ones included. Otherwise only rows
        /// whose release title or release tag contains the term are returned. An empty sortBy keeps
        /// the mapped order; any other value is passed with sortDirection to the OrderBy extension.
        /// </summary>
        public IEnumerable<DTOReleaseContent> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            var ReleaseContent = Mapper.Map<IEnumerable<DTOReleaseContent>>

                                (
                                    string.IsNullOrEmpty(term) ?
                                    _ReleaseContentRepository.GetAll() :
                                    _ReleaseContentRepository
                                    .GetMany(x => x.Release.Title.Contains(term) || x.Release.ReleaseTag.Contains(term)
                                    )

                            );

            if (sortBy != "")
            {
                return ReleaseContent.OrderBy(sortBy, sortDirection);
            }
            else
            {
                return ReleaseContent;
            }

        }

        public DTOReleaseContent Get(int id)
        {
            return Mapper.Map<DTOReleaseContent>(_ReleaseContentRepository.GetById(id));
        }

        public void Add(DTOReleaseContent dtoReleaseContent)
        {
            ReleaseContent ReleaseContent = new ReleaseContent();
            ReleaseContent = Mapper.Map<ReleaseContent>(dtoReleaseContent);
            _ReleaseContentRepository.Add(ReleaseContent);
            // The commit follows straight after staging, so each Add is saved on its own.
            this.Save();
        }

        /// <summary>
        /// This is a soft delete: the row stays, stamped with the user and the local time, so
        /// GetAll still returns it and GetAllActive no longer does.
        /// </summary>
        public void Delete(int id, string user)
        {
            ReleaseContent _ReleaseContent = _ReleaseContentRepository.GetById(id);

            _ReleaseContent.DisabledBy = user;
            _ReleaseContent.DisabledAt = DateTime.Now;

            _ReleaseContentRepository.Update(_ReleaseContent);
            this.Save();
        }

        public void Edit(DTOReleaseContent dtoReleaseContent)
        {
            // The entity is mapped from the DTO rather than loaded, so the update carries only
            // what the caller sent.
            ReleaseContent ReleaseContent = new ReleaseContent();
            ReleaseContent = Mapper.Map<ReleaseContent>(dtoReleaseContent);
            _ReleaseContentRepository.Update(ReleaseContent);
            this.Save();
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Replaces a release's links wholesale: every existing row for the release is deleted, one
        /// row per item is added, and a single Save commits both steps. An empty list therefore
        /// leaves the release with no content. Only ProjectStepId and CreatedBy are taken from each
        /// DTO, and CreationAt is set to the local time.
        /// </summary>
        public void SaveReleaseContentByReleaseId(int releaseId, List<DTOReleaseContent> releaseContent)
        {
            // The release is loaded first, and its Id drives both the lookup of old rows and the
            // new rows' ReleaseId.
            var release = _ReleaseRepository.GetById(releaseId);

            var releaseDoc = _ReleaseContentRepository.GetMany(x => x.ReleaseId == release.Id);

            foreach (var r in releaseDoc)
            {
                _ReleaseContentRepository.Delete(r);
            }

            foreach (var item in releaseContent)
            {
                var dbReleaseContent = new ReleaseContent();
                dbReleaseContent.ReleaseId = release.Id;
                dbReleaseContent.ProjectStepId = item.ProjectStepId;
                dbReleaseContent.CreatedBy = item.CreatedBy;
                dbReleaseContent.CreationAt = DateTime.Now;
                _ReleaseContentRepository.Add(dbReleaseContent);
            }

            this.Save();
        }


        /// <summary>
        /// Returns the step tree of the release's project, optionally filtered by a
        /// case-insensitive term, with each step flagged for a content picker.
        /// </summary>
        public IEnumerable<DTOProjectStepContentTreeView> GetContentTreeViewByTerm(string term, int releaseId)
        {

            var release = _ReleaseRepository.GetById(releaseId);

            // Lowercasing the term here and each field below makes the match case-insensitive. A
            // null term becomes empty and so skips filtering.
            term = (term ?? string.Empty).ToLower();

            // These are the links already saved for this release; they set IsCheckedContent below.
            var releaseContent = _ReleaseContentRepository.GetMany(x => x.ReleaseId == releaseId);

            // With a term, a step is kept if its name, status title or the text of
            // EstimatedWorkInHour contains it. For example, term "8" keeps a step whose
            // EstimatedWorkInHour prints as 8 or 18.
            var treeview = (
                                string.IsNullOrEmpty(term) ?
                                _ProjectStepRepository.GetProjectStepTreeView(release.ProjectId) :
                                _ProjectStepRepository.GetProjectStepTreeView(release.ProjectId).Where(x =>   x.Name.ToLower().Contains(term)
                                                                                                            || x.ProjectStepStatusTitle.ToLower().Contains(term)
                                                                                                            || x.EstimatedWorkInHour.ToString().ToLower().Contains(term)
                                                                                                            )

                            );

            // Select is deferred, so the filter, this copy and the link lookups all run when the
            // caller enumerates the result. Checkable is true when the status title contains
            // "Completed", matched case-sensitively. IsCheckedContent is true when some saved link
            // for the release points at the step's Id.
            var tvz = treeview.Select(x => new DTOProjectStepContentTreeView()
                                        {
                                            HierachizedName = x.HierachizedName,
                                            Active = x.Active,
                                            CalculatedPctCompleted = x.CalculatedPctCompleted,
                                            CreatedAt = x.CreatedAt,
                                            CreatedBy = x.CreatedBy,
                                            CurrencyId = x.CurrencyId,
                                            Description = x.Description,
                                            DisabledAt = x.DisabledAt,
                                            DisabledBy = x.DisabledBy,
                                            EndDate = x.EndDate,
                                            EstimatedCost = x.EstimatedCost,
                                            EstimatedCostDate = x.EstimatedCostDate,
                                            EstimatedCostRationale = x.EstimatedCostRationale,
                                            EstimatedWork = x.EstimatedWork,
                                            EstimatedWorkInHour = x.EstimatedWorkInHour,
                                            Id = x.Id,
                                            IsGroupHeader = x.IsGroupHeader,
                                            Level = x.Level,
                                            Note = x.Note,
                                            OrderBy = x.OrderBy,
                                            Outstanding = x.Outstanding,
                                            ParentId = x.ParentId,
                                            ProjectId = x.ProjectId,
                                            ProjectStepStatusId = x.ProjectStepStatusId,
                                            Publish = x.Publish,
                                            ResourcePctCompleted = x.ResourcePctCompleted,
                                            StartDate = x.StartDate,
                                            Testeable = x.Testeable,
                                            ThenBy = x.ThenBy,
                                            Thread = x.Thread,
                                            TimeUnitId = x.TimeUnitId,
                                            Name = x.Name,
                                            UnitTestScript = x.UnitTestScript,
                                            ProjectStepStatusBgColor = x.ProjectStepStatusBgColor,
                                            ProjectStepStatusTitle = x.ProjectStepStatusTitle,
                                            TimeUnitAcronym = x.TimeUnitAcronym,
                                            Resource = x.Resource,
                                            RealizedCost = x.RealizedCost,
                                            RealizedWorkInHour = x.RealizedWorkInHour,
                                            Checkable = x.ProjectStepStatusTitle.Contains("Completed"),
                                            IsCheckedContent = releaseContent.Any(a=>a.ProjectStepId == x.Id)
                                        }
                                      );

            return tvz;
        }

        #endregion // Interface Implementation
    }
}

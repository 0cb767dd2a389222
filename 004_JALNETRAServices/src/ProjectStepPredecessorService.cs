/*
 * Maintains predecessor links between steps of a project as a per-call WCF service, mapping
 * ProjectStepPredecessor entities to and from DTOProjectStepPredecessor. Besides single-link
 * create, read, update and delete, AddQuickPredecessors takes a comma-separated list of tree-view
 * line numbers and reconciles the step's stored predecessors with it. It maps line numbers to step
 * ids through ProjectStepService's tree view, deletes links whose line is missing from the list
 * and adds links for the lines that remain. Every Add and Delete commits through Save on its own,
 * and the reconciliation ends by having ProjectCommonRepository update project attributes for the
 * step before a last Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Infrastructure;
using System.ServiceModel;
using JALNETRA.Services.Mappings;
using System.ServiceModel.Activation;
using JALNETRA.DataTransfer.ProjectStep;

namespace JALNETRA.Services
{

    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectStepPredecessorService : IProjectStepPredecessorService
    {
        private readonly IProjectStepPredecessorRepository _ProjectStepPredecessorRepository;
        private readonly IProjectStepService _ProjectStepService;
        private readonly IProjectCommonRepository _ProjectCommonRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// The predecessor and common repositories share the unit of work's database factory;
        /// ProjectStepService is created through its own parameterless constructor.
        /// </summary>
        public ProjectStepPredecessorService(IUnitOfWork unitOfWork, IProjectStepRepository ProjectStepRepository)
        {
            this._unitOfWork = unitOfWork;
            IDatabaseFactory _databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._ProjectCommonRepository = new ProjectCommonRepository(_databaseFactory);
            this._ProjectStepService = new ProjectStepService();
            this._ProjectStepPredecessorRepository = new ProjectStepPredecessorRepository(_databaseFactory);
        }

        public ProjectStepPredecessorService()
        {
            IDatabaseFactory _databaseFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(_databaseFactory);
            this._ProjectStepPredecessorRepository = new ProjectStepPredecessorRepository(_databaseFactory);
            this._ProjectStepService = new ProjectStepService();
            this._ProjectCommonRepository = new ProjectCommonRepository(_databaseFactory);

        }


        public IEnumerable<DTOProjectStepPredecessor> GetPredecessorByProjectStepId(int ProjectStepId, string sortBy, bool sortDirection)
        {
            // Besides the link fields, each DTO carries display names read through three
            // navigations: the predecessor step, the trigger and the project.
            return _ProjectStepPredecessorRepository.GetMany(x => x.ProjectStepId == ProjectStepId)
                .Select(x => new DTOProjectStepPredecessor
                {
                    ProjectStepId = x.ProjectStepId,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    ProjectId = x.ProjectId,
                    ProjectStepPredecessorId = x.ProjectStepPredecessorId,
                    Rationale = x.Rationale,
                    ProjectStepPredecessorName = x.ProjectStep_ProjectStepPredecessorId.Name,
                    ProjectStepTriggerName = x.ProjectStepTrigger_ProjectStepTrigger.Name,
                    ProjectTitle = x.Project.Title,
                    Id = x.Id,
                    ProjectStepTrigger = x.ProjectStepTrigger
                });

        }

        public DTOProjectStepPredecessor GetPredecessor(int id)
        {

            // Only the stored fields are mapped here; the name fields that the listing fills
            // through navigations stay unset.
            var x = _ProjectStepPredecessorRepository.GetById(id);

            return new DTOProjectStepPredecessor
            {
                Id = x.Id,
                ProjectStepId = x.ProjectStepId,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                ProjectId = x.ProjectId,
                ProjectStepPredecessorId = x.ProjectStepPredecessorId,
                Rationale = x.Rationale,
                ProjectStepTrigger = x.ProjectStepTrigger
            };
        }

        public void AddPredecessor(DTOProjectStepPredecessor ProjectStepPredecessor)
        {
            // Id, DisabledAt and DisabledBy are not copied, so a new link starts with their
            // defaults.
            var predecessor = new ProjectStepPredecessor
            {
                Rationale = ProjectStepPredecessor.Rationale,
                ProjectStepTrigger = ProjectStepPredecessor.ProjectStepTrigger,
                ProjectStepPredecessorId = ProjectStepPredecessor.ProjectStepPredecessorId,
                ProjectId = ProjectStepPredecessor.ProjectId,
                CreatedAt = ProjectStepPredecessor.CreatedAt,
                CreatedBy = ProjectStepPredecessor.CreatedBy,
                ProjectStepId = ProjectStepPredecessor.ProjectStepId
            };

            _ProjectStepPredecessorRepository.Add(predecessor);
            Save();

        }

        public void DeletePredecessor(int id)
        {

            var predecessor = _ProjectStepPredecessorRepository.GetById(id);

            _ProjectStepPredecessorRepository.Delete(predecessor);
            Save();

        }

        public void EditPredecessor(DTOProjectStepPredecessor ProjectStepPredecessor)
        {
            // Builds a detached entity from the DTO, Id included, so every mapped field, the audit
            // fields among them, is passed to Update as the caller supplies it.
            var predecessor = new ProjectStepPredecessor
            {
                Rationale = ProjectStepPredecessor.Rationale,
                ProjectStepTrigger = ProjectStepPredecessor.ProjectStepTrigger,
                ProjectStepPredecessorId = ProjectStepPredecessor.ProjectStepPredecessorId,
                ProjectId = ProjectStepPredecessor.ProjectId,
                CreatedAt = ProjectStepPredecessor.CreatedAt,
                CreatedBy = ProjectStepPredecessor.CreatedBy,
                DisabledAt = ProjectStepPredecessor.DisabledAt,
                DisabledBy = ProjectStepPredecessor.DisabledBy,
                ProjectStepId = ProjectStepPredecessor.ProjectStepId,
                Id = ProjectStepPredecessor.Id
            };

            _ProjectStepPredecessorRepository.Update(predecessor);
            Save();

        }

        /// <summary>
        /// predecessors holds tree-view line numbers, each expected between commas, e.g. ",1,3,5,";
        /// a number at either end without an enclosing comma is not matched by the Replace calls
        /// below, and a null predecessors throws at the first Replace.
        /// </summary>
        public void AddQuickPredecessors(int projectId, int projectStepId, string predecessors, string userId)
        {
            // Pairs each tree-view line's NrLine (key) with its step Id (value) so line numbers
            // can be turned into step ids and back; a missing NrLine or Id becomes 0.
            List<KeyValuePair<int, int>> lstTreeView = new List<KeyValuePair<int, int>>();
            // Starts as ",", which is also what predecessors shrinks to once every entry has been
            // consumed; the comparison further down relies on that.
            string predecessoresString = ",";
            foreach (var line in _ProjectStepService.GetTreeViewByTerm("", projectId))
            {
                lstTreeView.Add(new KeyValuePair<int, int>(line.NrLine.GetValueOrDefault(), line.Id.GetValueOrDefault()));
            }

            predecessors = predecessors.Replace(",1,", ",");
            // The step's own line is removed next so the step cannot become its own predecessor.
            // If the step is not in the tree view, findKVPListByValue returns 0 and only a ",0,"
            // entry is removed.
            int stepLine = findKVPListByValue(lstTreeView, projectStepId);
            predecessors = predecessors.Replace("," + stepLine + ",", ",");

            bool exist = false;
            foreach (var kvp in GetPredecessorByProjectStepId(projectStepId, "", false))
            {
                exist = true;
                int line2Compare = findKVPListByValue(lstTreeView, kvp.ProjectStepPredecessorId);
                if (predecessors.IndexOf("," + line2Compare + ",") == -1)
                {
                    DeletePredecessor(kvp.Id);
                }
                predecessors = predecessors.Replace("," + line2Compare + ",", ",");
            }

            // With no stored links the remaining list is used as is; with links, a list reduced to
            // "," becomes "" and anything else is kept, and since the check below skips both ""
            // and ",", the two branches lead to the same additions.
            if (!exist)
            {
                predecessoresString = predecessors;
            }
            else
            {
                if (predecessoresString.Equals(predecessors))
                {
                    predecessoresString = "";
                }
                else
                {
                    predecessoresString = predecessors;
                }
            }



            if (!predecessoresString.Equals("") && !predecessoresString.Equals(","))
            {
                // Splitting ",5," yields "", "5" and ""; empty and non-numeric pieces are skipped.
                foreach (var str in predecessoresString.Split(','))
                {
                    int value = 0;
                    if (!str.Equals("") &&
                        Int32.TryParse(str, out value))
                    {
                        // Every tree-view line whose number matches gets a link, so a number
                        // carried by several tree-view lines adds one link per match, and a number
                        // with no match adds nothing.
                        foreach (var line in lstTreeView)
                        {
                            if (line.Key == Int32.Parse(str))
                            {
                                DTOProjectStepPredecessor ProjectStepPredecessor = new DTOProjectStepPredecessor();
                                ProjectStepPredecessor.ProjectId = projectId;
                                ProjectStepPredecessor.ProjectStepId = projectStepId;
                                ProjectStepPredecessor.ProjectStepPredecessorId = line.Value;
                                // Links created here always get trigger 3 and the server's local
                                // time; AddPredecessor commits each one as it is added.
                                ProjectStepPredecessor.ProjectStepTrigger = 3;
                                ProjectStepPredecessor.CreatedBy = userId;
                                ProjectStepPredecessor.CreatedAt = DateTime.Now;
                                AddPredecessor(ProjectStepPredecessor);
                            }
                        }
                    }

                }
            }

            // Runs after all additions and deletions, so the attribute update sees the links as
            // they stand once the reconciliation is done; the closing Save commits anything staged
            // after the last per-link commit.
            UpdateProjectAttributes(projectStepId);
            Save();
        }

        /// <summary>
        /// Forward lookup from line number to step id: returns the value of the first pair whose
        /// key matches, or 0 when none does.
        /// </summary>
        private int findKVPListByKey(List<KeyValuePair<int, int>> kvpList, int key)
        {
            int returnValue = 0;
            foreach (var kvp in kvpList)
            {
                if (kvp.Key == key)
                {
                    returnValue = kvp.Value;
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Reverse lookup from step id to line number: returns the key of the first pair whose
        /// value matches, or 0 when none does.
        /// </summary>
        private int findKVPListByValue(List<KeyValuePair<int, int>> kvpList, int value)
        {
            int returnValue = 0;
            foreach (var kvp in kvpList)
            {
                if (kvp.Value == value)
                {
                    returnValue = kvp.Key;
                    break;
                }
            }

            return returnValue;
        }

        private void UpdateProjectAttributes(int projectStepId)
        {
            _ProjectCommonRepository.UpdateProjectAttributes(null, projectStepId, null);
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}

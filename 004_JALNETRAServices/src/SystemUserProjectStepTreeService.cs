/*
 * Keeps, for each combination of system user, tax id and project, a list of project step views
 * (with their expanded state) serialized as JSON in the JsonValue of a single
 * SystemUserProjectStepTree row. Reads find that row through the repository by the three keys and
 * deserialize the JSON. Writes rebuild the list, serialize it back and call Save, which commits
 * through the unit of work. SaveProjectStepView merges one view into the list and, when that view
 * is collapsed, also collapses all its descendants. SaveProjectStepViewsList replaces the whole
 * list.
 */
using AutoMapper;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.SystemUserProjectStepTree;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;

namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives each service call its own instance, so the repository and unit of work built
    /// in a constructor are not shared between calls.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class SystemUserProjectStepTreeService : ISystemUserProjectStepTreeService
    {
        #region Fields

        private readonly ISystemUserProjectStepTreeRepository _SystemUserProjectStepTreeRepository;
        private readonly IUnitOfWork _unitOfWork;

        #endregion Fields

        #region Ctor

        public SystemUserProjectStepTreeService(IUnitOfWork unitOfWork, ISystemUserProjectStepTreeRepository SystemUserProjectStepTreeRepository)
        {
            this._unitOfWork = unitOfWork;
            this._SystemUserProjectStepTreeRepository = SystemUserProjectStepTreeRepository;
        }

        /// <summary>
        /// The unit of work and the repository get the same DatabaseFactory instance; Save depends
        /// on the unit of work committing the changes the repository made.
        /// </summary>
        public SystemUserProjectStepTreeService()
        {
            var database = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(database);
            this._SystemUserProjectStepTreeRepository = new SystemUserProjectStepTreeRepository(database);
        }

        #endregion Ctor

        #region Methods

        public IEnumerable<DTOSystemUserProjectStepTree> GetAll()
        {
            var r = _SystemUserProjectStepTreeRepository.GetAll();
            // Entity-to-DTO conversion uses the static AutoMapper configuration; JsonValue is not
            // deserialized here, unlike in Get.
            var r1 = Mapper.Map<IEnumerable<DTOSystemUserProjectStepTree>>(r);
            return r1;
        }
        public void Add(DTOSystemUserProjectStepTree dtoSystemUserProjectStepTree)
        {
            var SystemUserProjectStepTree = new SystemUserProjectStepTree();
            SystemUserProjectStepTree = Mapper.Map<SystemUserProjectStepTree>(dtoSystemUserProjectStepTree);

            // The view list goes into JsonValue as a JSON string. If ProjectStepViews is null,
            // Json.NET writes the text "null", which later deserializes back to null;
            // GetProjectStepViews and the save methods guard against that.
            SystemUserProjectStepTree.JsonValue = JsonConvert.SerializeObject(dtoSystemUserProjectStepTree.ProjectStepViews);
            _SystemUserProjectStepTreeRepository.Add(SystemUserProjectStepTree);
            Save();
        }

        public void Delete(int id, string user)
        {
            // The user argument plays no part in the lookup; the row is found by id alone.
            var SystemUserProjectStepTree = _SystemUserProjectStepTreeRepository.GetById(id);

            _SystemUserProjectStepTreeRepository.Delete(SystemUserProjectStepTree);
            Save();
        }

        public void Edit(DTOSystemUserProjectStepTree dtoSystemUserProjectStepTree)
        {
            SystemUserProjectStepTree SystemUserProjectStepTree = new SystemUserProjectStepTree();
            SystemUserProjectStepTree = Mapper.Map<SystemUserProjectStepTree>(dtoSystemUserProjectStepTree);
            SystemUserProjectStepTree.JsonValue = JsonConvert.SerializeObject(dtoSystemUserProjectStepTree.ProjectStepViews);
            // The entity comes fresh from the DTO, so its key values must come from the DTO for
            // Update to target the existing row.
            _SystemUserProjectStepTreeRepository.Update(SystemUserProjectStepTree);
            Save();
        }

        /// <summary>
        /// Every mutating method ends here, so each call commits its own changes in one
        /// unit-of-work commit.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        public DTOSystemUserProjectStepTree Get(string systemUserId, string taxId, int projectId)
        {
            // Only the first row matching all three keys is used; the code treats the triple as
            // identifying one row.
            var systemUserProjectStepTree = _SystemUserProjectStepTreeRepository.GetMany(x => x.SystemUserId == systemUserId
                                                                                         && x.TaxId == taxId && x.ProjectId == projectId)
                                                                                         .FirstOrDefault();
            // A missing row gives null here, while GetProjectStepViews returns an empty list in
            // the same case.
            if (systemUserProjectStepTree == null)
            {
                return null;
            }

            var result = new DTOSystemUserProjectStepTree
            {
                ProjectId = systemUserProjectStepTree.ProjectId,
                TaxId = systemUserProjectStepTree.TaxId,
                SystemUserId = systemUserProjectStepTree.SystemUserId,
                ProjectStepViews = JsonConvert.DeserializeObject<List<DTOSystemUserProjectStepView>>(systemUserProjectStepTree.JsonValue)
            };
            return result;
        }

        public IEnumerable<DTOSystemUserProjectStepView> GetProjectStepViews(string systemUserId, string taxId, int projectId)
        {
            var systemUserProjectStepTree = _SystemUserProjectStepTreeRepository.GetMany(x => x.SystemUserId == systemUserId
                                                                             && x.TaxId == taxId && x.ProjectId == projectId)
                                                                             .FirstOrDefault();
            // Callers get an empty list rather than null when no row exists or nothing was stored
            // yet.
            if (systemUserProjectStepTree == null || string.IsNullOrEmpty(systemUserProjectStepTree.JsonValue))
            {
                return new List<DTOSystemUserProjectStepView>();
            }
            var projectStepViews = JsonConvert.DeserializeObject<List<DTOSystemUserProjectStepView>>(systemUserProjectStepTree.JsonValue);
            // Stored text "null" deserializes to null, so this keeps the result non-null.
            if (projectStepViews == null)
            {
                projectStepViews = new List<DTOSystemUserProjectStepView>();
            }
            return projectStepViews;
        }

        public void SaveProjectStepView(string systemUserId, string taxId, int projectId, DTOSystemUserProjectStepView projectStepView)
        {
            var systemUserProjectStepTree = _SystemUserProjectStepTreeRepository.GetMany(x => x.SystemUserId == systemUserId
                                                                                         && x.TaxId == taxId && x.ProjectId == projectId)
                                                                                         .FirstOrDefault();
            // On the first save for this user, tax id and project, a row is created whose list
            // holds only the given view.
            if (systemUserProjectStepTree == null)
            {
                var projectStepViews = new List<DTOSystemUserProjectStepView> { projectStepView };
                var systemUserProjectTree = new SystemUserProjectStepTree
                {
                    ProjectId = projectId,
                    SystemUserId = systemUserId,
                    TaxId = taxId,
                    JsonValue = JsonConvert.SerializeObject(projectStepViews)
                };
                _SystemUserProjectStepTreeRepository.Add(systemUserProjectTree);
            }
            else
            {
                var currentProjectStepView = JsonConvert.DeserializeObject<List<DTOSystemUserProjectStepView>>(systemUserProjectStepTree.JsonValue);
                if (currentProjectStepView == null)
                {
                    currentProjectStepView = new List<DTOSystemUserProjectStepView>();
                }
                else
                {
                    // Any entry with the same ProjectStepId is removed first, so each step appears
                    // at most once. For example, [A(1), B(2)] plus a new A(1) becomes [B(2),
                    // A(1)]: the updated view moves to the end.
                    currentProjectStepView.RemoveAll(x => x.ProjectStepId == projectStepView.ProjectStepId);
                }
                currentProjectStepView.Add(projectStepView);
                // Only collapsing cascades. Expanding a view leaves the stored state of its
                // children as it was.
                if (projectStepView.Expanded == false)
                {
                    // Example: views 1, 2 with ParentId 1, and 3 with ParentId 2. Saving view 1
                    // collapsed also sets 2 and then 3 to Expanded false, because the recursion
                    // follows ParentId down the tree.
                    CollapseInChildrensProjectStepView(currentProjectStepView, projectStepView);
                }
                // The loaded row is updated in place, so its keys stay the same and only JsonValue
                // changes.
                systemUserProjectStepTree.JsonValue = JsonConvert.SerializeObject(currentProjectStepView);
                _SystemUserProjectStepTreeRepository.Update(systemUserProjectStepTree);
            }
            Save();
        }

        public void SaveProjectStepViewsList(string systemUserId, string taxId, int projectId, List<DTOSystemUserProjectStepView> projectStepViewList)
        {
            var systemUserProjectStepTree = _SystemUserProjectStepTreeRepository.GetMany(x => x.SystemUserId == systemUserId
                                                                            && x.TaxId == taxId && x.ProjectId == projectId)
                                                                            .FirstOrDefault();
            if (systemUserProjectStepTree == null)
            {
                // Copying into a new list keeps the caller's list separate from the stored one.
                // AddRange throws ArgumentNullException if projectStepViewList is null.
                var newProjectStepViews = new List<DTOSystemUserProjectStepView>();
                newProjectStepViews.AddRange(projectStepViewList);

                var systemUserProjectTree = new SystemUserProjectStepTree
                {
                    ProjectId = projectId,
                    SystemUserId = systemUserId,
                    TaxId = taxId,
                    JsonValue = JsonConvert.SerializeObject(newProjectStepViews)
                };
                _SystemUserProjectStepTreeRepository.Add(systemUserProjectTree);
            }
            else
            {
                var projectStepViews = JsonConvert.DeserializeObject<List<DTOSystemUserProjectStepView>>(systemUserProjectStepTree.JsonValue);
                if (projectStepViews == null)
                {
                    projectStepViews = new List<DTOSystemUserProjectStepView>();
                }
                else
                {
                    // The previously stored views are discarded, so the result holds exactly the
                    // passed views, in their order.
                    projectStepViews.Clear();
                }
                projectStepViews.AddRange(projectStepViewList);
                systemUserProjectStepTree.JsonValue = JsonConvert.SerializeObject(projectStepViews);
                _SystemUserProjectStepTreeRepository.Update(systemUserProjectStepTree);
            }
            Save();
        }

        /// <summary>
        /// Sets Expanded to false on every view whose ParentId chain leads to projectStepView,
        /// working depth-first. The ParentId links must form a tree, because a view that was its
        /// own ancestor would make the recursion never end.
        /// </summary>
        private void CollapseInChildrensProjectStepView(List<DTOSystemUserProjectStepView> projectStepViews, DTOSystemUserProjectStepView projectStepView)
        {
            foreach (var view in projectStepViews.Where(x => x.ParentId == projectStepView.ProjectStepId))
            {
                view.Expanded = false;
                CollapseInChildrensProjectStepView(projectStepViews, view);
            }
        }

        #endregion Methods
    }
}

/*
 * Manages which users and suppliers are assigned as resources to a group of project steps over a
 * WCF service. The read path gathers the leaf steps for the given ids and builds a combined view
 * of their users, grouped by whether they are in charge, and their suppliers. The write path
 * replaces every leaf step's resources with the given lists and commits. It then copies the first
 * step's resources into the project's draft prioritization items and commits again. Last, it
 * recalculates estimated costs from each step up through its ancestors and commits a third time.
 * All repositories share one database factory, so the unit of work's Commit persists their changes
 * together.
 */
using JALNETRA.Data.Infrastructure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using JALNETRA.Data.Repositories;
using JALNETRA.Services.Mappings;
using System.ServiceModel;
using System.ServiceModel.Activation;
using JALNETRA.DataTransfer;
using JALNETRA.DataTransfer.ProjectStepNodeResource;
using JALNETRA.Services.Base;
using JALNETRA.Common;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Services
{
    /// <summary>
    /// With PerCall, WCF builds a new instance for each call, so the unit of work and repositories
    /// live only for that call.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectStepNodeResourceService : ServiceBase, IProjectStepNodeResourceService
    {
        private readonly IProjectStepRepository _ProjectStepRepository;
        private readonly IProjectCommonRepository _ProjectCommonRepository;
        private readonly IProjectStepResourceRepository _ProjectStepResourceRepository;
        private readonly ISystemUserRepository _SystemUserRepository;
        private readonly ISupplierRepository _SupplierRepository;
        private readonly IResourceTypeRepository _ResourceTypeRepository;
        private readonly IPrioritizationItemRepository _PrioritizationItemRepository;
        private readonly IPrioritizationItemResourceRepository _PrioritizationItemResourceRepository;
        /// <summary>
        /// Created with its own parameterless constructor in both constructors. It supplies the
        /// per-step cost recalculation used by the cost roll-up methods.
        /// </summary>
        private readonly IProjectStepResourceService _ProjectStepResourceService;

        /// <summary>
        /// The single commit point. Save calls Commit on it, and the write path calls Save after
        /// each stage.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// This constructor sets the unit of work and the step repository, and builds the other
        /// repositories on the unit of work's factory, so Save commits what they change.
        /// </summary>
        public ProjectStepNodeResourceService(IUnitOfWork unitOfWork, IProjectStepRepository ProjectStepRepository)
        {
            _unitOfWork = unitOfWork;
            _ProjectStepRepository = ProjectStepRepository;
            IDatabaseFactory factory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._PrioritizationItemRepository = new PrioritizationItemRepository(factory);
            this._ProjectCommonRepository = new ProjectCommonRepository(factory);
            this._ProjectStepResourceService = new ProjectStepResourceService();
            this._ResourceTypeRepository = new ResourceTypeRepository(factory);
            this._SupplierRepository = new SupplierRepository(factory);
            this._SystemUserRepository = new SystemUserRepository(factory);
            this._ProjectStepResourceRepository = new ProjectStepResourceRepository(factory);
            this._PrioritizationItemResourceRepository = new PrioritizationItemResourceRepository(factory);
        }

        /// <summary>
        /// Builds one factory and puts the unit of work and every repository on it, so Commit
        /// covers changes made through any of them.
        /// </summary>
        public ProjectStepNodeResourceService()
        {
            IDatabaseFactory factory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(factory);
            this._ProjectStepRepository = new ProjectStepRepository(factory);
            this._ProjectStepResourceRepository = new ProjectStepResourceRepository(factory);
            this._SystemUserRepository = new SystemUserRepository(factory);
            this._SupplierRepository = new SupplierRepository(factory);
            this._ResourceTypeRepository = new ResourceTypeRepository(factory);
            this._ProjectCommonRepository = new ProjectCommonRepository(factory);
            this._PrioritizationItemRepository = new PrioritizationItemRepository(factory);
            this._PrioritizationItemResourceRepository = new PrioritizationItemResourceRepository(factory);
            this._ProjectStepResourceService = new ProjectStepResourceService();

        }

        public void Save()
        {
            _unitOfWork.Commit();
        }


        /// <summary>
        /// Delegates entirely to the common repository's uniqueness check for this resource within
        /// the step.
        /// </summary>
        public bool CheckIsUniqueResourceInProjectStep(
            int projectStepId
            ,int resourceTypeId
            ,string resourceId
            ,string supplierTaxId)
        {
            return this._ProjectCommonRepository.IsUniqueResourceInProjectStep(projectStepId
                , resourceTypeId
                , resourceId
                , supplierTaxId);
        }

        /// <summary>
        /// Delegates to the common repository, passing the resource type, resource id and supplier
        /// tax id through unchanged.
        /// </summary>
        public bool CheckIsResource(
           int resourceTypeId
           , string resourceId
           , string supplierTaxId)
        {
            return this._ProjectCommonRepository.IsResource(resourceTypeId,resourceId,supplierTaxId);
        }


        /// <summary>
        /// The steps are reduced to leaves, meaning steps with no children, before the project
        /// check. The user and supplier lists, however, are queried with the raw id array.
        /// </summary>
        public DTOProjectStepNodeGroup GetProjectStepNodeGroupWithResources(int[] projectStepIds)
        {
            var projectStepNodes = this.GetProjectStepsInGroup(projectStepIds);

            // If the leaf steps belong to more than one project, an empty group is returned and no
            // resource lists are built.
            if (this.ContainsAnyProjects(projectStepNodes))
            {
                return new DTOProjectStepNodeGroup();
            }

            var ProjectStepNodes = projectStepNodes.Select(x => new DTOProjectStepNode
            {
                Id = x.Id,
                ProjectStepNodeName = this._ProjectStepRepository.GetProjectStepNodeName(
                x.Id
                , true)
            }).ToList();

            // In-charge users ("Y") and the rest ("N") are queried separately. A user assigned to
            // several steps appears once per distinct grouping key.
            var IsChargeUsers = this.GetProjectStepGroupableUsers(projectStepIds, "Y").Select(x => new DTOProjectStepNodeUser
            {
                ResourceId = x.ResourceId,
                FullName = x.FullName,
            }).ToList();

            var notChargeUsers = this.GetProjectStepGroupableUsers(projectStepIds, "N").Select(x => new DTOProjectStepNodeUser
            {
                ResourceId = x.ResourceId,
                FullName = x.FullName,
            }).ToList();

            var suppliers = this.GetProjectStepGroupableSuppliers(projectStepIds).Select(x => new DTOProjectStepNodeSupplier
            {
                SupplierTaxId = x.SupplierTaxId,
                Name = x.Name,
            }).ToList();
            
            // Assets is always an empty list here; only users, suppliers and step names are
            // filled.
            DTOProjectStepNodeGroup projectStepNodesResult = new DTOProjectStepNodeGroup()
            {
                IsChargeUsers = IsChargeUsers,
                NotChargeUsers = notChargeUsers,
                Suppliers = suppliers,
                Assets = new List<DTOProjectStepNodeAsset>(),
                ProjectStepNodes = ProjectStepNodes,
            };

            return projectStepNodesResult;

        }


        /// <summary>
        /// Replaces, on every leaf step, the whole resource set with the given lists. Any list may
        /// be null, and a null list adds nothing of that kind. The asset ids are not read.
        /// </summary>
        public void SaveProjectStepNodeGroupWithResources(
            int[] projectStepIds
            , string[] IsChargeUsersIds
            , string[] NotChargeUsersIds
            , string[] supplierTaxIds
            , string[] assetsIds)
        {
            var projectStepNodes = this.GetProjectStepsInGroup(projectStepIds);

            // Steps spanning more than one project stop the method before anything is deleted or
            // saved.
            if (this.ContainsAnyProjects(projectStepNodes))
            {
                return;
            }

          


            // The same resources go onto every step. This is why the later prioritization copy can
            // take the first step as representative.
            foreach (var projectStep in projectStepNodes)
            {
                //Delete all current resources
                foreach (var resource in this._ProjectStepResourceRepository
                    .GetMany(x => x.ProjectStepId == projectStep.Id))
                {
                    this._ProjectStepResourceRepository.Delete(resource);
                }


                //Create all new resources
                if (IsChargeUsersIds != null)
                {
                    // Distinct drops repeated ids within one list. An id with no matching system
                    // user is skipped silently. ResourceTypeId.Value throws if the found user has
                    // no resource type.
                    foreach (var userId in IsChargeUsersIds.Distinct())
                    {
                        var resource = this._SystemUserRepository.GetById(userId);
                        if(resource != null )
                        this._ProjectStepResourceRepository.Add(new ProjectStepResource
                            {
                                ResourceId = userId,
                                IsInChargeOfProject = "Y",
                                ResourceTypeId = resource.ResourceTypeId.Value,
                                ProjectStepId = projectStep.Id,
                            });
                    }
                }

                if (NotChargeUsersIds != null)
                {
                    foreach (var userId in NotChargeUsersIds.Distinct())
                    {
                        var resource = this._SystemUserRepository.GetById(userId);
                        if (resource != null)
                        this._ProjectStepResourceRepository.Add(new ProjectStepResource
                            {
                                ResourceId = userId,
                                IsInChargeOfProject = "N",
                                ResourceTypeId = resource.ResourceTypeId.Value,
                                ProjectStepId = projectStep.Id,
                            });
                    }
                }

                if (supplierTaxIds != null)
                {
                    // Looked up only when supplier ids are given. First takes the first type whose
                    // title contains "Supplier" and throws if there is none.
                    var supplierResourceType = this._ResourceTypeRepository.GetMany(x => x.Title.Contains("Supplier")).First();
                    foreach (var supplierId in supplierTaxIds.Distinct())
                    {
                        var resource = this._SupplierRepository.GetById(supplierId);
                        // Suppliers are always stored as not in charge ("N"). Their type comes
                        // from the lookup above, not from the supplier record.
                        if (resource != null )
                        this._ProjectStepResourceRepository.Add(new ProjectStepResource
                            {
                                SupplierTaxId = supplierId,
                                ResourceTypeId = supplierResourceType.Id,
                                ProjectStepId = projectStep.Id,
                                IsInChargeOfProject = "N"
                            });
                    }
                }
            }

            // Committing first persists the new resource rows before the prioritization step
            // queries them. The second Save persists the prioritization rows before the costs are
            // recalculated.
            this.Save();
            this.AddResourcesToPrioritizationItemDraft(projectStepNodes);
            this.Save();
            // The cost update takes the raw id array, so steps with children that were filtered
            // out above are still recalculated.
            this.UpdateAllEstimatedCostResources(projectStepIds);
            this.Save();
        }

        /// <summary>
        /// Returns true when either list is null or no id appears in both. For example,
        /// IsChargeUsers ["a","b"] and NotChargeUsers ["b"] share "b" and give false.
        /// </summary>
        public bool CheckUsersDuplicateInLists(string[] IsChargeUsers, string[] NotChargeUsers)
        {
            if (IsChargeUsers == null || NotChargeUsers == null)
            {
                return true;
            }


            if (IsChargeUsers.Distinct().Any(x => NotChargeUsers.Distinct().Contains(x)))
            {
                return false;
            }

            if (NotChargeUsers.Distinct().Any(x => IsChargeUsers.Distinct().Contains(x)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps only steps with no child step. Each remaining step costs one extra child-count
        /// query.
        /// </summary>
        private IEnumerable<ProjectStep> GetProjectStepsInGroup(int[] projectStepIds)
        {
            return this._ProjectStepRepository.GetMany(x => projectStepIds.Distinct().Contains(x.Id))
                .Where(x => !this.ContainsAnyProjectStepChilds(x));
        }

        /// <summary>
        /// Matches resources whose type title contains "RTC" or "CTC". Rows are grouped by resource
        /// id plus the user's name, last name and type title. FullName is built as "{Name}
        /// {LastName} - {type title}".
        /// </summary>
        private IEnumerable<dynamic> GetProjectStepGroupableUsers(int[] projectStepIds , string isInChargeOfProject)
        {
            return this._ProjectStepResourceRepository
            .GetMany(x => projectStepIds.Contains(x.ProjectStepId)
                        && (x.ResourceType.Title.Contains("RTC") || x.ResourceType.Title.Contains("CTC"))
                        && x.IsInChargeOfProject == isInChargeOfProject)
            .GroupBy(g => new
            {
                g.ResourceId,
                g.SystemUser.Name,
                g.SystemUser.LastName,
                ResourceTypeTitle = g.SystemUser.ResourceType.Title,
            }).Select(x => new
            {
                ResourceId = x.Key.ResourceId,
                FullName = string.Format("{0} {1} - {2}", x.Key.Name, x.Key.LastName, x.Key.ResourceTypeTitle)
            });
        }

        /// <summary>
        /// Matches resources whose type title contains "Supplier" and groups them by tax id and
        /// supplier name, so each supplier is listed once per distinct pair.
        /// </summary>
        private IEnumerable<dynamic> GetProjectStepGroupableSuppliers(int[] projectStepIds)
        {
            return this._ProjectStepResourceRepository
           .GetMany(x => projectStepIds.Contains(x.ProjectStepId)
                       && x.ResourceType.Title.Contains("Supplier")
            ).GroupBy(g => new
            {
                g.SupplierTaxId,
                Name = g.Supplier.Name
            }).Select(x => new
            {
                SupplierTaxId = x.Key.SupplierTaxId,
                Name = x.Key.Name
            });
        }

        /// <summary>
        /// Counts distinct ProjectId values and returns true only above one. An empty sequence
        /// gives zero groups and therefore false.
        /// </summary>
        private bool ContainsAnyProjects(IEnumerable<ProjectStep> projectStepNodes)
        {
            if (projectStepNodes.GroupBy(g => g.ProjectId).Count() > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A step counts as having children if any step names it as ParentId.
        /// </summary>
        private bool ContainsAnyProjectStepChilds(ProjectStep projectStep)
        {
            if (this._ProjectStepRepository.GetMany(x => x.ParentId == projectStep.Id).Any())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The sequence must not be empty, since First throws on an empty sequence. Only the first
        /// step's resources are read, and all steps share its project by the earlier check. Targets
        /// are every prioritization item whose meeting status title contains "DRAFT" and that is
        /// linked to that project.
        /// </summary>
        private void AddResourcesToPrioritizationItemDraft(IEnumerable<ProjectStep> projectSteps)
        {
            var projectStep = projectSteps.First();
            var projectStepResources = this._ProjectStepResourceRepository.GetMany(x => projectStep.Id == x.ProjectStepId);
            var prioritizationItems = this._PrioritizationItemRepository.GetMany(x => x.Prioritization_PrioritizationId.MeetingStatus.Title.Contains("DRAFT")
                        && x.PrioritizationItemProject.Any(p => projectStep.ProjectId == p.ProjectId));
            
            foreach (var prioritizationItem in prioritizationItems)
            {
                foreach (var projectStepResource in projectStepResources)
                {
                    // A resource already counts as present when the item has a CTC/RTC-type row
                    // with the same ResourceId. A Supplier-type row with the same SupplierTaxId
                    // also counts. In that case nothing is added, so repeated saves do not
                    // duplicate rows.
                    if (!this._PrioritizationItemResourceRepository.GetMany(x => x.PrioritizationItemId == prioritizationItem.Id
                                && (((x.ResourceType.Title.Contains("CTC") || x.ResourceType.Title.Contains("RTC"))
                                        && x.ResourceId == projectStepResource.ResourceId)
                                       || (x.ResourceType.Title.Contains("Supplier")
                                        && x.SupplierTaxId == projectStepResource.SupplierTaxId)))
                        .Any())
                    {
                        // The new row copies the cost, estimate, currency, budget, cost-center and
                        // time fields from the step resource, then points it at the prioritization
                        // item.
                        this._PrioritizationItemResourceRepository.Add(new PrioritizationItemResource
                        {
                            IsInChargeOfProject = projectStepResource.IsInChargeOfProject,
                            BudgetItemId = projectStepResource.BudgetItemId,
                            CostCenterId = projectStepResource.CostCenterId,
                            CurrencyId = projectStepResource.CurrencyId,
                            EstimatedCost = projectStepResource.EstimatedCost,
                            EstimatedCostDate = projectStepResource.EstimatedCostDate,
                            EstimatedWork = projectStepResource.EstimatedWork,
                            EstimatedWorkInHour = projectStepResource.EstimatedWorkInHour,
                            EstimateRationale = projectStepResource.EstimateRationale,
                            HoursPerDay = projectStepResource.HoursPerDay,
                            PrioritizationItemId = prioritizationItem.Id,
                            ResourceId = projectStepResource.ResourceId,
                            ResourceTypeId = projectStepResource.ResourceTypeId,
                            SupplierTaxId = projectStepResource.SupplierTaxId,
                            TimeUnitId = projectStepResource.TimeUnitId
                        });
                    }
                }
            }
        }

        private void UpdateAllEstimatedCostResources(int[] projectStepIds)
        {
            // Each step is first recalculated with its own cost calculation method. Its ancestors
            // are then refreshed through the recursive roll-up.
            foreach (var projectStep in this._ProjectStepRepository.GetMany(x => projectStepIds.Contains(x.Id)))
            {
                this._ProjectStepResourceService.UpdateEstimatedCostResourcesByProjectStep(
                    projectStep.Id,
                    projectStep.ProjectStepCostCalcMethodId
                    );
                this.UpdateEstimatedCostInAllParent(projectStep.Id);
            }
        }

        /// <summary>
        /// Walks upward one level per call and ends at a step with no ParentId. At that root, the
        /// recalculation is called with method id 0.
        /// </summary>
        private void UpdateEstimatedCostInAllParent(int projectStepId)
        {
            decimal totalEstimatedCost = 0.0M;
            var currentProjectStep = this._ProjectStepRepository.GetById(projectStepId);
            if (currentProjectStep.ParentId == null)
            {
                //Root
                this._ProjectStepResourceService.UpdateEstimatedCostResourcesByProjectStep(projectStepId, 0);
                return;
            }

            // Siblings include the current step itself and are limited to the same project and to
            // steps not disabled.
            var projectStepSiblings = this._ProjectStepRepository
                .GetMany(x => x.ParentId == currentProjectStep.ParentId
                && x.ProjectId == currentProjectStep.ProjectId
                && x.DisabledAt == null);

            var parentProjectStep = this._ProjectStepRepository.GetById(currentProjectStep.ParentId.Value);

            // Each sibling's recalculated cost is summed. For example, if siblings 7 and 8 return
            // 100 and 50, parent 3 gets EstimatedCost 150. The recursion then continues from step
            // 3.
            foreach (var projectStepSibling in projectStepSiblings)
            {
                totalEstimatedCost += this._ProjectStepResourceService
                .UpdateEstimatedCostResourcesByProjectStep(
                projectStepSibling.Id,
                projectStepSibling.ProjectStepCostCalcMethodId);
            }
            parentProjectStep.EstimatedCost = totalEstimatedCost;

            // The parent is only marked updated here. The change is persisted by the Save that
            // follows UpdateAllEstimatedCostResources.
            this._ProjectStepRepository.Update(parentProjectStep);

            this.UpdateEstimatedCostInAllParent(parentProjectStep.Id);
        }
    }
}

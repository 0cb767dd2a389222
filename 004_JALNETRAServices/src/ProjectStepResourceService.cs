/*
 * Provides a WCF service that reads, adds, edits and deletes the resources of project steps and
 * keeps estimated costs up to date after each change. Resources are copied between DTOs and
 * entities field by field. A change to a step's resources recalculates that step's cost from its
 * resources' hourly rates. It then walks up the parent chain, setting each parent's cost to the
 * sum of its active children. Adding a resource also copies it into every draft prioritization
 * item of the step's project that does not yet list it. All repositories share one database
 * factory with the unit of work, so `Save` commits their pending changes together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Activation;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.ProjectStep;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using JALNETRA.Services.Base;

namespace JALNETRA.Services
{
    /// <summary>
    /// With PerCall instancing, each service call gets a fresh instance, so a unit of work built by
    /// the parameterless constructor lives for one call only.
    /// </summary>
    [AutomapServiceBehavior]
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectStepResourceService : ServiceBase, IProjectStepResourceService
    {
        private readonly ITimeUnitRepository _TimeUnitRepository;
        private readonly IProjectStepResourceRepository _ProjectStepResourceRepository;
        private readonly IProjectStepRepository _ProjectStepRepository;
        private readonly IProjectCostCalcMethodRepository _ProjectCostCalcMethodRepository;
        private readonly ISystemUserRepository _SystemUserRepository;
        private readonly IPrioritizationItemRepository _PrioritizationItemRepository;
        private readonly IPrioritizationItemResourceRepository _PrioritizationItemResourceRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// The unit of work and the step repository are supplied here; the other repositories its
        /// methods use are built on the unit of work's factory, so Save commits what they change.
        /// </summary>
        public ProjectStepResourceService(IUnitOfWork unitOfWork,
                                IProjectStepRepository ProjectStepRepository
        )
        {
            _unitOfWork = unitOfWork;
            IDatabaseFactory db = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _PrioritizationItemRepository = new PrioritizationItemRepository(db);
            _ProjectCostCalcMethodRepository = new ProjectCostCalcMethodRepository(db);
            _SystemUserRepository = new SystemUserRepository(db);
            _ProjectStepRepository = ProjectStepRepository;
            _ProjectStepResourceRepository = new ProjectStepResourceRepository(db);
            _PrioritizationItemResourceRepository = new PrioritizationItemResourceRepository(db);
        }

        /// <summary>
        /// Used when the host creates the service without injection. It builds one new
        /// `DatabaseFactory` and hands it to the unit of work and every repository, so a single
        /// `Commit` covers all of them.
        /// </summary>
        public ProjectStepResourceService()
        {
            IDatabaseFactory db = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(db);
            _TimeUnitRepository = new TimeUnitRepository(db);
            _ProjectStepRepository = new ProjectStepRepository(db);
            _ProjectStepResourceRepository = new ProjectStepResourceRepository(db);
            _PrioritizationItemRepository = new PrioritizationItemRepository(db);
            _PrioritizationItemResourceRepository = new PrioritizationItemResourceRepository(db);
            _ProjectCostCalcMethodRepository = new ProjectCostCalcMethodRepository(db);
            _SystemUserRepository = new SystemUserRepository(db);
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }

        public IEnumerable<DTOProjectStepResource> GetResourceByProjectStepId(int ProjectStepId, string sortBy, bool sortDirection)
        {

            // Only resources whose `ProjectStepId` matches are read. `ResourceName` prefers the
            // supplier's name over the system user's. Missing budget items or cost centers become
            // empty names. `Currency`, `ResourceType` and `TimeUnit` are dereferenced directly, so
            // each row needs them present.
            var Resources =
                _ProjectStepResourceRepository.GetMany(x => x.ProjectStepId == ProjectStepId)
                    .Select(x => new DTOProjectStepResource
                    {
                        HoursPerDay = x.HoursPerDay,
                        Id = x.Id,
                        ResourceName = GetResourceName(x),
                        BudgetItemId = x.BudgetItemId,
                        BudgetItemName = x.BudgetItem != null ? x.BudgetItem.Name : string.Empty,
                        CostCenterId = x.CostCenterId,
                        CostCenterName = x.CostCenter != null ? x.CostCenter.Name : string.Empty,
                        CurrencyId = x.CurrencyId,
                        CurrencyName = x.Currency.Title,
                        EstimatedCost = x.EstimatedCost,
                        EstimatedCostDate = x.EstimatedCostDate,
                        EstimatedWork = x.EstimatedWork,
                        EstimatedWorkInHour = x.EstimatedWorkInHour,
                        EstimateRationale = x.EstimateRationale,
                        IsInChargeOfProject = x.IsInChargeOfProject,
                        ProjectStepId = x.ProjectStepId,
                        ResourceId = x.ResourceId,
                        ResourceTypeId = x.ResourceTypeId,
                        ResourceTypeName = x.ResourceType.Title,
                        SupplierTaxId = x.SupplierTaxId,
                        TimeUnitId = x.TimeUnitId,
                        TimeUnitName = x.TimeUnit.Title,
                    });
            // Sorting by the named property is applied only when `sortBy` is non-empty; otherwise
            // rows keep the repository's order.
            if (!string.IsNullOrEmpty(sortBy))
                return Resources.OrderBy(sortBy, sortDirection);

            return Resources;
        }

        public DTOProjectStepResource GetResource(int id)
        {
            var x = _ProjectStepResourceRepository.GetById(id);

            // Unlike the list method, `ResourceName` here comes only from `SystemUser`, so a
            // supplier-only resource gets an empty name.
            return new DTOProjectStepResource
            {
                HoursPerDay = x.HoursPerDay,
                Id = x.Id,
                ResourceName = x.SystemUser != null ? x.SystemUser.Name : string.Empty,
                BudgetItemId = x.BudgetItemId,
                BudgetItemName = x.BudgetItem != null ? x.BudgetItem.Name : string.Empty,
                CostCenterId = x.CostCenterId,
                CostCenterName = x.CostCenter != null ? x.CostCenter.Name : string.Empty,
                CurrencyId = x.CurrencyId,
                CurrencyName = x.Currency.Title,
                EstimatedCost = x.EstimatedCost,
                EstimatedCostDate = x.EstimatedCostDate,
                EstimatedWork = x.EstimatedWork,
                EstimatedWorkInHour = x.EstimatedWorkInHour,
                EstimateRationale = x.EstimateRationale,
                IsInChargeOfProject = x.IsInChargeOfProject,
                ProjectStepId = x.ProjectStepId,
                ResourceId = x.ResourceId,
                ResourceTypeId = x.ResourceTypeId,
                ResourceTypeName = x.ResourceType.Title,
                SupplierTaxId = x.SupplierTaxId,
                TimeUnitId = x.TimeUnitId,
                TimeUnitName = x.TimeUnit.Title,
            };
        }

        public void AddResource(DTOProjectStepResource resource)
        {

            var ProjectStepResource = new ProjectStepResource()
            {
                BudgetItemId = resource.BudgetItemId,
                CostCenterId = resource.CostCenterId,
                CurrencyId = resource.CurrencyId,
                EstimatedCost = resource.EstimatedCost,
                EstimatedCostDate = resource.EstimatedCostDate,
                EstimatedWork = resource.EstimatedWork,
                EstimatedWorkInHour = resource.EstimatedWorkInHour,
                EstimateRationale = resource.EstimateRationale,
                IsInChargeOfProject = resource.IsInChargeOfProject,
                ProjectStepId = resource.ProjectStepId,
                ResourceId = resource.ResourceId,
                ResourceTypeId = resource.ResourceTypeId,
                SupplierTaxId = resource.SupplierTaxId,
                TimeUnitId = resource.TimeUnitId,
                Id = resource.Id,
                HoursPerDay = resource.HoursPerDay
            };

            // Runs before `Add`, so whatever it sets on the entity is part of the stored row.
            CalculateEstimatedWorkInHour(ProjectStepResource);

            _ProjectStepResourceRepository.Add(ProjectStepResource);
            // The resource is committed before the draft copies are made. The recalculation below
            // then reads it back among the step's resources.
            Save();
            // Copies `EstimatedCost` as it arrived from the caller, because the cost recalculation
            // runs only afterwards.
            AddResourceToPrioritizationItemDraft(ProjectStepResource);
            Save();
            // Passing 0 makes the step use its own cost calculation method.
            // `UpdateEstimatedCostInAllParent` then recalculates this step again, either as one of
            // its parent's children or as a root, and updates every ancestor.
            UpdateEstimatedCostResourcesByProjectStep(ProjectStepResource.ProjectStepId, 0);
            UpdateEstimatedCostInAllParent(ProjectStepResource.ProjectStepId);
            // Commits the parent cost updates, which `UpdateEstimatedCostInAllParent` only marks
            // for update.
            Save();

        }

        public void DeleteResource(int id)
        {
            var ProjectStepResource = _ProjectStepResourceRepository.GetById(id);
            // After the delete, the in-memory entity still carries its `ProjectStepId`, which the
            // parent update below uses.
            _ProjectStepResourceRepository.Delete(ProjectStepResource);
            Save();
            // No direct step recalculation is needed here: the parent walk recalculates this step
            // as one of its parent's children, or on its own when it has no parent.
            UpdateEstimatedCostInAllParent(ProjectStepResource.ProjectStepId);
            Save();
        }

        public void EditResource(DTOProjectStepResource resource)
        {

            // Builds a new entity with the existing `Id` and passes it to `Update`. Every field is
            // therefore replaced by the DTO's value, not merged. Draft prioritization items are
            // not touched on edit.
            var ProjectStepResource = new ProjectStepResource()
            {
                BudgetItemId = resource.BudgetItemId,
                CostCenterId = resource.CostCenterId,
                CurrencyId = resource.CurrencyId,
                EstimatedCost = resource.EstimatedCost,
                EstimatedCostDate = resource.EstimatedCostDate,
                EstimatedWork = resource.EstimatedWork,
                EstimatedWorkInHour = resource.EstimatedWorkInHour,
                EstimateRationale = resource.EstimateRationale,
                IsInChargeOfProject = resource.IsInChargeOfProject,
                ProjectStepId = resource.ProjectStepId,
                ResourceId = resource.ResourceId,
                ResourceTypeId = resource.ResourceTypeId,
                SupplierTaxId = resource.SupplierTaxId,
                TimeUnitId = resource.TimeUnitId,
                Id = resource.Id,
                HoursPerDay = resource.HoursPerDay
            };

            CalculateEstimatedWorkInHour(ProjectStepResource);

            _ProjectStepResourceRepository.Update(ProjectStepResource);
            Save();
            UpdateEstimatedCostResourcesByProjectStep(ProjectStepResource.ProjectStepId, 0);
            UpdateEstimatedCostInAllParent(ProjectStepResource.ProjectStepId);
            Save();
        }


        #region Private Methods

        /// <summary>
        /// Returns a step's estimated cost, recalculating it only for a leaf step that has
        /// resources. A step with any active child returns the sum of the children's stored costs
        /// and writes nothing. A method title containing "None" returns the step's stored cost
        /// unchanged. A leaf with no resources returns 0 and leaves the step's stored cost as it
        /// was.
        /// </summary>
        public decimal UpdateEstimatedCostResourcesByProjectStep(int projectStepId, int projectStepCostCalcMethodId)
        {
            var projectStep = _ProjectStepRepository.GetById(projectStepId);
            var childrenSteps = _ProjectStepRepository.GetMany(x => x.ParentId == projectStep.Id && x.DisabledAt == null);

            if (childrenSteps.Any())
                return childrenSteps.Sum(x => x.EstimatedCost);

            // A method id of 0 means "use the step's own method". `UpdateEstimatedCostInAllParent`
            // passes each child's own id instead.
            var ProjectStepCostCalcMethod = projectStepCostCalcMethodId == 0 ? projectStep.ProjectStepCostCalcMethodId : projectStepCostCalcMethodId;
            var ProjectCostCalcMethod = _ProjectCostCalcMethodRepository.GetById(ProjectStepCostCalcMethod);
            if (ProjectCostCalcMethod.Title.Contains("None"))
                return projectStep.EstimatedCost;
            var estimatedCostTotal = 0M;
            var resources = _ProjectStepResourceRepository.GetMany(x => x.ProjectStepId == projectStep.Id);
            if (!resources.Any())
                return 0;
            // The step's hours are split evenly across all its resources. For example, 40 hours
            // and 4 resources give 10 hours each. Resources skipped below for lacking a system
            // user still count in the divisor.
            var TotalEstimatedHours = projectStep.EstimatedWorkInHour / resources.Count();

            foreach (var res in resources)
            {
                var systemUser = _SystemUserRepository.GetById(res.ResourceId);
                if (systemUser == null) continue;
                // A method title containing the area-cost text uses the user's area average hourly
                // cost; any other method uses the user's own `CostPerHour`. For example, 10 hours
                // at a rate of 50 gives an `EstimatedCost` of 500.
                var rate = ProjectCostCalcMethod.Title.Contains("Resource´s Area Cost per Hour") ? systemUser.Area_AreaId.AverageCostPerHour : systemUser.CostPerHour;
                res.EstimatedWorkInHour = TotalEstimatedHours;
                res.EstimatedCost = TotalEstimatedHours * rate;
                // Each resource takes the step's time unit before `CalculateEstimatedWork` runs on
                // it.
                res.TimeUnitId = projectStep.TimeUnitId;
                CalculateEstimatedWork(res);
                _ProjectStepResourceRepository.Update(res);
                estimatedCostTotal += res.EstimatedCost;
            }

            // The step's cost becomes the sum over the resources that had a system user. For
            // example, with 4 resources of 500 each and one skipped, it becomes 1500.
            projectStep.EstimatedCost = estimatedCostTotal;

            _ProjectStepRepository.Update(projectStep);
            Save();

            return projectStep.EstimatedCost;
        }

        /// <summary>
        /// The supplier's name wins when both a supplier and a system user are linked.
        /// </summary>
        private string GetResourceName(ProjectStepResource projectStepResource)
        {
            if (projectStepResource.Supplier != null)
                return projectStepResource.Supplier.Name;
            if (projectStepResource.SystemUser != null)
                return projectStepResource.SystemUser.Name;
            return string.Empty;
        }


        private void AddResourceToPrioritizationItemDraft(ProjectStepResource projectStepResource)
        {
            var projectStep = _ProjectStepRepository.GetById(projectStepResource.ProjectStepId);
            // Matches prioritization items whose meeting status title contains "DRAFT" and that
            // link the step's project.
            var prioritizationItems = _PrioritizationItemRepository.GetMany(x => x.Prioritization_PrioritizationId.MeetingStatus.Title.Contains("DRAFT") && x.PrioritizationItemProject.Any(p => p.ProjectId == projectStep.ProjectId));
            foreach (var prioritizationItem in prioritizationItems)
            {
                //Verificar que esse registro ainda nao exista no draft poi pode ser q algum outro passo tb esteja nesse draft com esse recurso
                var exit = _PrioritizationItemResourceRepository
                        .GetMany(x => x.PrioritizationItemId == prioritizationItem.Id &&
                                        ((x.ResourceType.Title.Contains("CTC") || x.ResourceType.Title.Contains("RTC")) && x.ResourceId == projectStepResource.ResourceId || x.ResourceType.Title.Contains("Supplier") && x.SupplierTaxId == projectStepResource.SupplierTaxId))
                        .Any();

                if (!exit)
                {
                    _PrioritizationItemResourceRepository.Add(new PrioritizationItemResource()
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
                        TimeUnitId = projectStepResource.TimeUnitId,
                    });
                }
            }
        }

        /// <summary>
        /// Recalculates every active sibling of the step, meaning those under the same parent in
        /// the same project. It stores their sum as the parent's cost, then repeats from the parent
        /// until a step with no parent is reached. Changes are only marked for update; callers
        /// commit them.
        /// </summary>
        private void UpdateEstimatedCostInAllParent(int projectStepId)
        {
            var estimatedCostTotal = 0M;

            var projectStep = _ProjectStepRepository.GetById(projectStepId);

            // At a root step, only the step itself is recalculated. When it has active children,
            // that call returns their sum without writing anything.
            if (!projectStep.ParentId.HasValue)
            {
                UpdateEstimatedCostResourcesByProjectStep(projectStepId, 0);
                return;
            }

            var allChild = _ProjectStepRepository.GetMany(x => x.ParentId == projectStep.ParentId && x.ProjectId == projectStep.ProjectId && x.DisabledAt == null);

            var parent = _ProjectStepRepository.GetById(projectStep.ParentId.Value);
            foreach (var child in allChild)
            {
                // Each child's own cost calculation method is passed. A child with children
                // contributes the sum of its own children's stored costs.
                estimatedCostTotal += UpdateEstimatedCostResourcesByProjectStep(child.Id, child.ProjectStepCostCalcMethodId);
            }

            parent.EstimatedCost = estimatedCostTotal;
            _ProjectStepRepository.Update(parent);

            // Recursion ends because each call moves one level up the `ParentId` chain, ending at
            // a step with no parent.
            UpdateEstimatedCostInAllParent(parent.Id);

        }

        #endregion Private Methods

    }
}

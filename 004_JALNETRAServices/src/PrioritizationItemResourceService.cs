/*
 * Handles prioritization item resources for WCF callers, turning repository entities into flat
 * DTOs that carry names read from the related budget item, cost center, currency, resource type
 * and time unit, plus a user or supplier name chosen by resource type. Add, Edit and Delete work
 * through the repository and then call Save, which commits the unit of work. Add and Edit both
 * recompute EstimatedWorkInHour from the time unit's conversion to "Hour" before storing. Add also
 * runs ValidateDTO first, which clears the field that does not apply to the resource type.
 */
using AutoMapper;
using JALNETRA.Common.Log;
using JALNETRA.DataTransfer.PrioritizationItemResource;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Services.Mappings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using JALNETRA.Data;
using LinqKit;


namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PrioritizationItemResourceService : IPrioritizationItemResourceService
    {
        readonly IPrioritizationItemResourceRepository _PrioritizationItemResourceRepository;
        readonly ITimeUnitRepository _TimeUnitRepository;
        readonly IUnitOfWork _unitOfWork;
        readonly LogManager _log = new LogManager();

        /// <summary>
        /// The time unit repository is not injected; it is built on the factory taken from the
        /// injected unit of work, so it works against the same factory as the commits in Save.
        /// </summary>
        public PrioritizationItemResourceService(IUnitOfWork unitOfWork, IPrioritizationItemResourceRepository PrioritizationItemResourceRepository)
        {
            _unitOfWork = unitOfWork;
            _PrioritizationItemResourceRepository = PrioritizationItemResourceRepository;
            IDatabaseFactory factory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _TimeUnitRepository = new TimeUnitRepository(factory);
        }
        /// <summary>
        /// One DatabaseFactory is shared by the unit of work and both repositories.
        /// </summary>
        public PrioritizationItemResourceService()
        {

            var factory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(factory);
            _PrioritizationItemResourceRepository = new PrioritizationItemResourceRepository(factory);
            _TimeUnitRepository = new TimeUnitRepository(factory);
        }

        //Util

        private Dictionary<string, string> GetItemResourceId(string ConcatId)
        {
            // Splits an underscore-joined id into named parts, with keys taken from this fixed
            // list in this order. For example "5_1_u7" gives PrioritizationItemId=5,
            // ResourceTypeId=1, ResourceId=u7. Zip stops at the shorter array, so later keys are
            // simply absent and extra values are dropped. A value that itself holds '_' shifts
            // every later field by one.
            string ConcatFields = "PrioritizationItemId_ResourceTypeId_ResourceId_SupplierTaxId_IsInChargeOfProject_EstimatedWork_TimeUnitId_EstimatedWorkInHour_EstimatedCost_CurrencyId";

            char sep = '_';
            string[] keys = ConcatFields.Split(sep);
            string[] values = ConcatId.Split(sep);


            // The keys in the list are distinct, so ToDictionary cannot hit a duplicate key here.
            return keys.Zip(values, (s, i) => new { s, i }).ToDictionary(item => item.s, item => item.i);

        }

        /// <summary>
        /// Starts from an always-true predicate and ANDs one equality test for each field that is
        /// present. A missing key, an id of 0 or less, or an empty string adds no test, so an empty
        /// dictionary matches every row. For {"PrioritizationItemId":"5","ResourceId":""} only
        /// x.PrioritizationItemId == 5 is applied.
        /// </summary>
        public static System.Linq.Expressions.Expression<Func<Domain.Entities.PrioritizationItemResource, bool>> GetByCompositeId(Dictionary<string, string> dicCompId)
        {
            var predicate = LinqKit.PredicateBuilder.True<Domain.Entities.PrioritizationItemResource>();


            // int.Parse throws a FormatException when a present id value is not a number.
            int PrioritizationItemId = (dicCompId.Keys.Contains("PrioritizationItemId")) ? int.Parse(dicCompId["PrioritizationItemId"]) : 0;
            int ResourceTypeId = (dicCompId.Keys.Contains("ResourceTypeId")) ? int.Parse(dicCompId["ResourceTypeId"]) : 0;
            string ResourceId = (dicCompId.Keys.Contains("ResourceId")) ? (dicCompId["ResourceId"]) : "";
            string SupplierTaxId = (dicCompId.Keys.Contains("SupplierTaxId")) ? dicCompId["SupplierTaxId"] : "";
           
           

            if (PrioritizationItemId > 0)
            {
                predicate = predicate.And(x => x.PrioritizationItemId == PrioritizationItemId);
            }
            if (ResourceTypeId > 0)
            {
                predicate = predicate.And(x => x.ResourceTypeId == ResourceTypeId);
            }
            if (ResourceId != "")
            {
                predicate = predicate.And(x => x.ResourceId == ResourceId);
            }
            if (SupplierTaxId != "")
            {
                predicate = predicate.And(x => x.SupplierTaxId == SupplierTaxId);
            }
           

            return predicate;
        }

        public IEnumerable<DTOPrioritizationItemResource> GetAll()
        {
            // Select is deferred, so the related entities are read when the caller enumerates.
            // BudgetItem and CostCenter fall back to "" when they are null, while Currency,
            // ResourceType and TimeUnit are read directly.
            var pirBD = _PrioritizationItemResourceRepository.GetAll().Select(x => new DTOPrioritizationItemResource()
            {
                PrioritizationItemId = x.PrioritizationItemId,
                BudgetItemId = x.BudgetItemId,
                BudgetItemName = (x.BudgetItem != null) ? x.BudgetItem.Name : "",
                CostCenterId = x.CostCenterId,
                CostCenterName = (x.CostCenter != null) ? x.CostCenter.Name : "",
                CurrencyId = x.CurrencyId,
                CurrencyName = x.Currency.Acronym,
                EstimatedCost = x.EstimatedCost,
                EstimatedCostDate = x.EstimatedCostDate,
                EstimatedWork = x.EstimatedWork,
                EstimatedWorkInHour = x.EstimatedWorkInHour,
                EstimateRationale = x.EstimateRationale,
                HoursPerDay = x.HoursPerDay,
                Id = x.Id,
                IsInChargeOfProject = x.IsInChargeOfProject,
                ResourceId = x.ResourceId,
                ResourceName = GetResourceName(x),
                ResourceTypeId = x.ResourceTypeId,
                ResourceTypeName = x.ResourceType.Title,
                SupplierTaxId = x.SupplierTaxId,
                TimeUnitId = x.TimeUnitId,
                TimeUnitName = x.TimeUnit.Title
            });

            return pirBD;
        }

        public IEnumerable<DTOPrioritizationItemResource> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns every row. Otherwise a row matches when the term is
            // contained in the text of its PrioritizationItemId or ResourceTypeId, so "2" matches
            // item ids 2, 12 and 20 as well as resource type 2.
            var pirBD = (string.IsNullOrEmpty(term)
                ? _PrioritizationItemResourceRepository.GetAll()
                : _PrioritizationItemResourceRepository.GetMany(x => x.PrioritizationItemId.ToString().Contains(term) || x.ResourceTypeId.ToString().Contains(term))).Select(x => new DTOPrioritizationItemResource()
                {
                    PrioritizationItemId = x.PrioritizationItemId,
                    BudgetItemId = x.BudgetItemId,
                    BudgetItemName = (x.BudgetItem != null) ? x.BudgetItem.Name : "",
                    CostCenterId = x.CostCenterId,
                    CostCenterName = (x.CostCenter != null) ? x.CostCenter.Name : "",
                    CurrencyId = x.CurrencyId,
                    CurrencyName = x.Currency.Acronym,
                    EstimatedCost = x.EstimatedCost,
                    EstimatedCostDate = x.EstimatedCostDate,
                    EstimatedWork = x.EstimatedWork,
                    EstimatedWorkInHour = x.EstimatedWorkInHour,
                    EstimateRationale = x.EstimateRationale,
                    HoursPerDay = x.HoursPerDay,
                    Id = x.Id,
                    IsInChargeOfProject = x.IsInChargeOfProject,
                    ResourceId = x.ResourceId,
                    ResourceName = GetResourceName(x),
                    ResourceTypeId = x.ResourceTypeId,
                    ResourceTypeName = x.ResourceType.Title,
                    SupplierTaxId = x.SupplierTaxId,
                    TimeUnitId = x.TimeUnitId,
                    TimeUnitName = x.TimeUnit.Title
                });

            // A non-empty sortBy is passed with sortDirection to the string-based OrderBy
            // extension. A null sortBy is not equal to "", so it also takes this branch. Only ""
            // returns the rows in repository order.
            if (sortBy != "")
            {
                return pirBD.OrderBy(sortBy, sortDirection);
            }
            else
            {
                return pirBD;
            }

        }

        public DTOPrioritizationItemResource Get(int Id)
        {
            // The entity is dereferenced directly, and its fields are copied into the same DTO
            // shape that GetAll produces.
            Domain.Entities.PrioritizationItemResource pirResult = _PrioritizationItemResourceRepository.GetById(Id);

            var pirBd = new DTOPrioritizationItemResource()
            {
                Id = pirResult.Id,
                PrioritizationItemId = pirResult.PrioritizationItemId,
                ResourceTypeId = pirResult.ResourceTypeId,
                ResourceId = pirResult.ResourceId,
                SupplierTaxId = pirResult.SupplierTaxId,
                BudgetItemId = pirResult.BudgetItemId,
                CostCenterId = pirResult.CostCenterId,
                IsInChargeOfProject = pirResult.IsInChargeOfProject,
                HoursPerDay = pirResult.HoursPerDay,
                EstimatedWork = pirResult.EstimatedWork,
                TimeUnitId = pirResult.TimeUnitId,
                EstimatedWorkInHour = pirResult.EstimatedWorkInHour,
                EstimatedCost = pirResult.EstimatedCost,
                CurrencyId = pirResult.CurrencyId,
                EstimatedCostDate = pirResult.EstimatedCostDate,
                EstimateRationale = pirResult.EstimateRationale,
                BudgetItemName = (pirResult.BudgetItem != null) ? pirResult.BudgetItem.Name : "",
                CostCenterName = (pirResult.CostCenter != null) ? pirResult.CostCenter.Name : "",
                CurrencyName = pirResult.Currency.Acronym,
                ResourceTypeName = pirResult.ResourceType.Title,
                ResourceName = GetResourceName(pirResult),
                TimeUnitName = pirResult.TimeUnit.Title

            };

            return pirBd;
        }

        public IEnumerable<DTOPrioritizationItemResource> GetByDemandItemsId(int PrioritizationItemId)
        {
            // Returns every resource of one prioritization item. The resource name is built inline
            // with the same rule as GetResourceName.
            var pirBD = _PrioritizationItemResourceRepository.GetMany(x => x.PrioritizationItemId == PrioritizationItemId).Select(x => new DTOPrioritizationItemResource()
            {
                Id = x.Id,
                PrioritizationItemId = x.PrioritizationItemId,
                ResourceTypeId = x.ResourceTypeId,
                ResourceId = x.ResourceId,
                SupplierTaxId = x.SupplierTaxId,
                BudgetItemId = x.BudgetItemId,
                CostCenterId = x.CostCenterId,
                IsInChargeOfProject = x.IsInChargeOfProject,
                HoursPerDay = x.HoursPerDay,
                EstimatedWork = x.EstimatedWork,
                TimeUnitId = x.TimeUnitId,
                EstimatedWorkInHour = x.EstimatedWorkInHour,
                EstimatedCost = x.EstimatedCost,
                CurrencyId = x.CurrencyId,
                EstimatedCostDate = x.EstimatedCostDate,
                EstimateRationale = x.EstimateRationale,
                BudgetItemName = (x.BudgetItem != null) ? x.BudgetItem.Name : "",
                CostCenterName = (x.CostCenter != null) ? x.CostCenter.Name : "",
                CurrencyName = x.Currency.Acronym,
                ResourceTypeName = x.ResourceType.Title,
                ResourceName = (x.ResourceTypeId == 1 || x.ResourceTypeId == 2) ? x.SystemUser.Name + ' ' + x.SystemUser.LastName : x.Supplier.Name,
                TimeUnitName = x.TimeUnit.Title
            });

            return pirBD;
        }

        public void Add(DTOPrioritizationItemResource dtoPrioritizationItemResource)
        {
            // Runs before mapping, so the stored entity already has the field for the other
            // resource kind cleared. An out-of-range type throws here, and nothing is added.
            ValidateDTO(ref dtoPrioritizationItemResource);

            var PrioritizationItemResource = new Domain.Entities.PrioritizationItemResource();
            PrioritizationItemResource = Mapper.Map<Domain.Entities.PrioritizationItemResource>(dtoPrioritizationItemResource);


            // Fills EstimatedWorkInHour on the mapped entity before it reaches the repository, so
            // the value sent in the DTO is replaced.
            CalculateEstimatedWorkInHour(PrioritizationItemResource);



            _PrioritizationItemResourceRepository.Add(PrioritizationItemResource);
            Save();
        }


        private void ValidateDTO(ref DTOPrioritizationItemResource dtoPrioritizationItemResource)
        {
            // Types 1 and 2 are named from SystemUser and keep ResourceId, so SupplierTaxId is
            // nulled. Types 3 and 4 keep SupplierTaxId, so ResourceId is nulled. Any other type
            // throws.
            if (dtoPrioritizationItemResource.ResourceTypeId == 1 || dtoPrioritizationItemResource.ResourceTypeId == 2)
            {
                dtoPrioritizationItemResource.SupplierTaxId = null;
            }
            else if (dtoPrioritizationItemResource.ResourceTypeId == 3 || dtoPrioritizationItemResource.ResourceTypeId == 4)
            {
                dtoPrioritizationItemResource.ResourceId = null;
            }
            else
            {
                throw new Exception("ResourceTypeId out of range.");
            }
        }

        public void Delete(int id, string user)
        {
            var PrioritizationItemResource = _PrioritizationItemResourceRepository.GetById(id);
            // Removes the entity itself instead of flagging it inactive.
            _PrioritizationItemResourceRepository.Delete(PrioritizationItemResource);
            Save();
        }

        public void Edit(DTOPrioritizationItemResource dtoPrioritizationItemResource)
        {
            // Unlike Add, ValidateDTO is not called here, so both ResourceId and SupplierTaxId are
            // stored as sent. Only the hours are recomputed.
            var PrioritizationItemResource = new Domain.Entities.PrioritizationItemResource();
            PrioritizationItemResource = Mapper.Map<Domain.Entities.PrioritizationItemResource>(dtoPrioritizationItemResource);

            CalculateEstimatedWorkInHour(PrioritizationItemResource);

            _PrioritizationItemResourceRepository.Update(PrioritizationItemResource);
            Save();
        }

        public void Save()
        {
            // Each write method calls this once, after its repository change.
            _unitOfWork.Commit();
        }


        private string GetResourceName(JALNETRA.Domain.Entities.PrioritizationItemResource x)
        {
            // Types 1 and 2 join the SystemUser's Name and LastName with a space. string + char
            // appends the character. Every other type uses Supplier.Name.
            return ((x.ResourceTypeId == 1 || x.ResourceTypeId == 2) ? x.SystemUser.Name + ' ' + x.SystemUser.LastName : x.Supplier.Name);
        }

        private void CalculateEstimatedWorkInHour(Domain.Entities.PrioritizationItemResource PrioritizationItemResource)
        {
            // With a conversion Factor of 8, an EstimatedWork of 3 becomes 24 hours. When there is
            // no conversion to "Hour", the value is copied unchanged.
            var conversion = GetTimeUnitConversionToHour(PrioritizationItemResource.TimeUnitId);
            //Si tiene un factor a Hora entonces se calcula el EstimatedWorkInHour
            if (conversion != null)
            {
                PrioritizationItemResource.EstimatedWorkInHour = conversion.Factor * PrioritizationItemResource.EstimatedWork;
            }
            //si no, el valor es el mismo que EstimatedWork
            else
            {
                PrioritizationItemResource.EstimatedWorkInHour = PrioritizationItemResource.EstimatedWork;
            }
        }

        private JALNETRA.Domain.Entities.TimeUnitConversion GetTimeUnitConversionToHour(int timeUnitId)
        {
            // Loads the time unit by id and looks through the conversions that start from it. The
            // result is the first conversion whose target unit's Title equals "Hour", or null when
            // there is none.
            var timeUnitConvertList = _TimeUnitRepository.GetById(timeUnitId).TimeUnitConversion_FromTimeUnitId;
            return timeUnitConvertList.FirstOrDefault(x => x.TimeUnit_ToTimeUnitId.Title == "Hour");
        }

    }
}

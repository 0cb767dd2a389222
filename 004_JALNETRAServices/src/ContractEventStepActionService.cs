/*
 * Turns contract event step actions into DTOs and writes DTOs back as entities, through
 * repositories and a unit of work. Every read copies the same ten fields from entity to DTO by
 * hand. Every write builds a fresh entity from the DTO, hands it to the repository and then calls
 * Save, which commits the unit of work, so each write is its own commit. GetAll, and GetByTerm
 * when no sort field is given, order by IsOfficial descending. Deleting does not remove the row:
 * it stamps DisabledBy and DisabledAt and updates it.
 */
using System;
using System.Collections.Generic;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Domain.Entities;
using JALNETRA.Data;
using JALNETRA.Data.Repositories;
using JALNETRA.Data.Infrastructure;
using System.Linq;
using JALNETRA.Services.Base;

namespace JALNETRA.Services
{
    /// <summary>
    /// You can use ConcurrencyMode.Multiple to achieve synchronize access to the service instance 
    /// in a thread-safe manner. You must do this with multi-thread synchronization primitivies 
    /// such as the C# lock statement. This means that the caller does not need to lock the WCF
    /// service channel before calling, and there is no need to guard the operation by waiting. 
    /// </summary>
    [JALNETRA.Services.Mappings.AutomapServiceBehavior]
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall,
     ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode =
        System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    public class ContractEventStepActionService : ServiceBase, IContractEventStepActionService
    {
        #region Variables

        private readonly IContractEventStepActionRepository _ContractEventStepActionRepository;
        private readonly ITimeUnitRepository _TimeUnitRepository;
        private readonly IContractEventStepRepository _ContractEventStepRepository;

        /// <summary>
        /// The unit of work that Save commits. Repository calls stage changes, and nothing is
        /// written until Commit runs.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        #endregion

        #region Constructors

        /// <summary>
        /// For DependencyInjection Mechanisms such as Ninject.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="ContractEventStepActionRepository"></param>
        public ContractEventStepActionService(IUnitOfWork unitOfWork, IContractEventStepActionRepository ContractEventStepActionRepository)
        {
            _unitOfWork = unitOfWork;
            _ContractEventStepActionRepository = ContractEventStepActionRepository;
        }
        public ContractEventStepActionService()
        {
            // One DatabaseFactory is shared by the unit of work and all three repositories. This
            // lets the single Commit in Save persist changes made through any of them.
            var context = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(context);
            _ContractEventStepActionRepository = new ContractEventStepActionRepository(context);
            _TimeUnitRepository = new TimeUnitRepository(context);
            _ContractEventStepRepository = new ContractEventStepRepository(context);
        }
        #endregion
        #region Methods

        /// <summary>
        /// Get all ContractEventStepAction.
        /// </summary>
        public IEnumerable<DTOContractEventStepAction> GetAll()
        {
            // The ordering runs before the projection, so rows with the highest IsOfficial value
            // come first. Select is lazy, so the repository is queried only when the caller
            // enumerates the result.
            return _ContractEventStepActionRepository.GetAll()
                     .OrderByDescending(a => a.IsOfficial)
                     .Select(x =>
                             new DTOContractEventStepAction()
                             {
                                 CreatedBy = x.CreatedBy
                              , DisabledAt = x.DisabledAt
                              , DisabledBy = x.DisabledBy
                              , Id = x.Id
                              , Target = x.Target
                              , Outstanding = x.Outstanding
                              , ContractEventStepId = x.ContractEventStepId
                              , CreationAt = x.CreationAt
                              , Description = x.Description
                              , IsOfficial = x.IsOfficial
                             });
        }

        /// <summary>
        /// Get all DTOContractEventStepAction, filtering by term.
        /// </summary>
        public IEnumerable<DTOContractEventStepAction> GetByTerm(string term
                                , string sortBy
                                , bool sortDirection)
        {
            // A null or empty term returns every action. Any other term keeps actions whose
            // Description or Outstanding contains it. For example, term "due" keeps an action
            // whose Outstanding is "overdue". Disabled actions are not filtered out.
            var mapped = (string.IsNullOrEmpty(term)
                          ? _ContractEventStepActionRepository.GetAll()
                          : _ContractEventStepActionRepository.GetMany(
                              x => x.Description.Contains(term) || x.Outstanding.Contains(term)))
                         .Select(x =>
                                 new DTOContractEventStepAction()
                                 {
                                     CreatedBy = x.CreatedBy
                                   , DisabledAt = x.DisabledAt
                                   , DisabledBy = x.DisabledBy
                                   , Id = x.Id
                                   , Target = x.Target
                                   , Outstanding = x.Outstanding
                                   , ContractEventStepId = x.ContractEventStepId
                                   , CreationAt = x.CreationAt
                                   , Description = x.Description
                                   , IsOfficial = x.IsOfficial
                                 });

            // Only an exact empty string chooses the default IsOfficial-descending order. A null
            // sortBy is not equal to "", so it goes to the string-named OrderBy overload together
            // with sortDirection.
            return sortBy != "" ? mapped.OrderBy(sortBy, sortDirection) : mapped.OrderByDescending(a => a.IsOfficial);
        }

        /// <summary>
        /// Get specific DTOContractEventStepAction by its Id.
        /// </summary>
        /// <param name="id"></param>
        public DTOContractEventStepAction Get(int id)
        {
            // If GetById returns null for an unknown id, reading its fields below throws
            // NullReferenceException, and no DTO is returned.
            var contracteventstepaction = _ContractEventStepActionRepository.GetById(id);
            return new DTOContractEventStepAction()
            {
                CreatedBy = contracteventstepaction.CreatedBy
            , DisabledAt = contracteventstepaction.DisabledAt
            , DisabledBy = contracteventstepaction.DisabledBy
            , Id = contracteventstepaction.Id
            , Target = contracteventstepaction.Target
            , Outstanding = contracteventstepaction.Outstanding
            , ContractEventStepId = contracteventstepaction.ContractEventStepId
            , CreationAt = contracteventstepaction.CreationAt
            , Description = contracteventstepaction.Description
            , IsOfficial = contracteventstepaction.IsOfficial,
            };
        }

        /// <summary>
        /// Method to Add a new DTOContractEventStepAction
        /// </summary>
        public int Add(DTOContractEventStepAction x)
        {
            var existent = _ContractEventStepActionRepository.GetById(x.Id);

            // The Id, CreatedBy and CreationAt all come from the caller's DTO. This method sets no
            // creation stamp of its own.
            var contractEventStepAction = new ContractEventStepAction()
            {
                CreatedBy = x.CreatedBy
                     , DisabledAt = x.DisabledAt
                     , DisabledBy = x.DisabledBy
                     , Id = x.Id
                     , Target = x.Target
                     , Outstanding = x.Outstanding
                     , ContractEventStepId = x.ContractEventStepId
                     , CreationAt = x.CreationAt
                     , Description = x.Description
                     , IsOfficial = x.IsOfficial
            };

            try
            {
                _ContractEventStepActionRepository.Add(contractEventStepAction);
                Save();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // The Id is read after Save, so the value returned is whatever the entity holds once
            // the commit has run.
            return contractEventStepAction.Id;
        }

        /// <summary>
        /// Method to Delete a certain contractEventStepAction
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id, string user)
        {
            // The row is kept. DisabledBy and DisabledAt mark it, using the server's local time.
            var contractEventStepAction = _ContractEventStepActionRepository.GetById(id);
            contractEventStepAction.DisabledBy = user;
            contractEventStepAction.DisabledAt = DateTime.Now;
            // Disabling is saved as an update. GetAll, GetByTerm and GetByEventStepId apply no
            // DisabledAt filter, so a disabled action still appears in their results.
            _ContractEventStepActionRepository.Update(contractEventStepAction);
            Save();
        }

        /// <summary>
        /// Method to Edit certain contractEventStepAction
        /// </summary>
        public int Edit(DTOContractEventStepAction x)
        {
            // The stored entity is loaded first and passed to the two-argument Update with the
            // replacement built below. The repository receives both the current and the new state.
            var origin = _ContractEventStepActionRepository.GetById(x.Id);
            // Every field of the replacement comes from the DTO, including CreatedBy, CreationAt
            // and the disabled fields. A DTO that leaves any of them unset passes those unset
            // values into the Update call.
            var contractEventStepAction = new ContractEventStepAction()
            {
                CreatedBy = x.CreatedBy
                     , DisabledAt = x.DisabledAt
                     , DisabledBy = x.DisabledBy
                     , Id = x.Id
                     , Target = x.Target
                     , Outstanding = x.Outstanding
                     , ContractEventStepId = x.ContractEventStepId
                     , CreationAt = x.CreationAt
                     , Description = x.Description
                     , IsOfficial = x.IsOfficial
            };
            _ContractEventStepActionRepository.Update(origin, contractEventStepAction);
            Save();
            // The returned value is the caller's own x.Id, copied into the replacement entity
            // above.
            return contractEventStepAction.Id;
        }

        /// <summary>
        /// Method to Commit persists data in the underlaying context.
        /// </summary>
        public void Save()
        {
            // Every write method here calls this right after its repository call. Changes staged
            // through any repository sharing the unit of work's context are committed together.
            _unitOfWork.Commit();
        }
        #endregion

        /// <summary>
        /// Returns every action of one event step, in the order the repository yields them. Unlike
        /// GetAll, it applies no IsOfficial ordering, and disabled actions are included.
        /// </summary>
        public IEnumerable<DTOContractEventStepAction> GetByEventStepId(int eventStepId)
        {
            return _ContractEventStepActionRepository.GetMany(x => x.ContractEventStepId == eventStepId)
                     .Select(x =>
                             new DTOContractEventStepAction()
                             {
                                 CreatedBy = x.CreatedBy
                              , DisabledAt = x.DisabledAt
                              , DisabledBy = x.DisabledBy
                              , Id = x.Id
                              , Target = x.Target
                              , Outstanding = x.Outstanding
                              , ContractEventStepId = x.ContractEventStepId
                              , CreationAt = x.CreationAt
                              , Description = x.Description
                              , IsOfficial = x.IsOfficial
                             });
        }
    }
}

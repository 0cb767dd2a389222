using System.Collections.Generic;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Domain.Entities;
using JALNETRA.Data;
using JALNETRA.Data.Repositories;
using JALNETRA.Data.Infrastructure;
using System.Linq;

namespace JALNETRA.Services
{
    /// <summary>
    /// WCF service over the instances a contract is linked to. Each call gets its own instance,
    /// repository and unit of work.
    /// </summary>
    [JALNETRA.Services.Mappings.AutomapServiceBehavior]
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall,
     ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode =
        System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    public class ContractCrossInstanceService : IContractCrossInstanceService
    {
        #region Variables

        private readonly IContractCrossInstanceRepository _ContractCrossInstanceRepository;

        private readonly IUnitOfWork _unitOfWork;
        #endregion

        #region Constructors

        /// <summary>
        /// For DependencyInjection Mechanisms such as Ninject.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="ContractCrossInstanceRepository"></param>
        public ContractCrossInstanceService(IUnitOfWork unitOfWork, IContractCrossInstanceRepository ContractCrossInstanceRepository)
        {
            _unitOfWork = unitOfWork;
            _ContractCrossInstanceRepository = ContractCrossInstanceRepository;
        }
        /// <summary>
        /// Parameterless constructor builds the repository and unit of work on one shared
        /// DatabaseFactory, so Commit persists what the repository changed.
        /// </summary>
        public ContractCrossInstanceService()
        {
            var context = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(context);
            _ContractCrossInstanceRepository = new ContractCrossInstanceRepository(context);
        }
        #endregion
        #region Methods

        /// <summary>
        /// Get all ContractCrossInstance.
        /// </summary>
        public IEnumerable<DTOContractCrossInstance> GetAll()
        {
                return AutoMapper.Mapper.Map<IEnumerable<DTOContractCrossInstance>>(_ContractCrossInstanceRepository.GetAll());
        }

        /// <summary>
        /// Get all DTOContractCrossInstance, sorted when a sort field is given. The entity has no
        /// text column to search, so the term does not filter the result.
        /// </summary>
        public IEnumerable<DTOContractCrossInstance> GetByTerm(string term, string sortBy, bool sortDirection)
        {
                var mapped = AutoMapper.Mapper.Map<IEnumerable<DTOContractCrossInstance>>(_ContractCrossInstanceRepository.GetAll());

                return sortBy != "" ? mapped.OrderBy(sortBy, sortDirection) : mapped;
        }

        /// <summary>
        /// Get specific DTOContractCrossInstance by its Id.
        /// </summary>
        /// <param name="id"></param>
        public DTOContractCrossInstance Get(int id)
        {
                var contractcrossinstance = _ContractCrossInstanceRepository.GetById(id);
                return AutoMapper.Mapper.Map<DTOContractCrossInstance>(contractcrossinstance);
        }

        /// <summary>
        /// Method to Add a new DTOContractCrossInstance
        /// </summary>
        public void Add(DTOContractCrossInstance dtoContractCrossInstance)
        {
            var contractcrossinstance = AutoMapper.Mapper.Map<ContractCrossInstance>(dtoContractCrossInstance);
            _ContractCrossInstanceRepository.Add(contractcrossinstance);
            Save();
        }
        /// <summary>
        /// Method to Delete a certain DTOContractCrossInstance. The link has no disabled fields,
        /// so the row is removed, as ContractService does when it rewrites a contract's instances;
        /// the user is not stored.
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id, string user)
        {
            var contractcrossinstance = _ContractCrossInstanceRepository.GetById(id);
            _ContractCrossInstanceRepository.Delete(contractcrossinstance);
            Save();
        }
        /// <summary>
        /// Method to Edit certain DTOContractCrossInstance
        /// </summary>
        public void Edit(DTOContractCrossInstance dtoContractCrossInstance)
        {
            var contractcrossinstance = AutoMapper.Mapper.Map<ContractCrossInstance>(dtoContractCrossInstance);
            _ContractCrossInstanceRepository.Update(contractcrossinstance);
            Save();
        }
        /// <summary>
        /// Method to Commit persists data in the underlaying context.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
        #endregion
    }
}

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
    public class ContractCrossAreaService : IContractCrossAreaService
    {
        #region Variables

        private readonly IContractCrossAreaRepository _ContractCrossAreaRepository;

        private readonly IUnitOfWork _unitOfWork;
        #endregion

        #region Constructors

        /// <summary>
        /// For DependencyInjection Mechanisms such as Ninject.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="ContractCrossAreaRepository"></param>
        public ContractCrossAreaService(IUnitOfWork unitOfWork, IContractCrossAreaRepository ContractCrossAreaRepository)
        {
            _unitOfWork = unitOfWork;
            _ContractCrossAreaRepository = ContractCrossAreaRepository;
        }
        /// <summary>
        /// Parameterless constructor builds the repository and unit of work on one shared
        /// DatabaseFactory, so Commit persists what the repository changed.
        /// </summary>
        public ContractCrossAreaService()
        {
            var context = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(context);
            _ContractCrossAreaRepository = new ContractCrossAreaRepository(context);
        }
        #endregion
        #region Methods

        /// <summary>
        /// Get all ContractCrossArea.
        /// </summary>
        public IEnumerable<DTOContractCrossArea> GetAll()
        {
                // Entity to DTO conversion depends on AutoMapper maps being registered; the
                // AutomapServiceBehavior attribute on this class is expected to set them up.
                return AutoMapper.Mapper.Map<IEnumerable<DTOContractCrossArea>>(_ContractCrossAreaRepository.GetAll());
        }

        /// <summary>
        /// Get all DTOContractCrossArea, sorted when a sort field is given.
        /// </summary>
        public IEnumerable<DTOContractCrossArea> GetByTerm(string term, string sortBy, bool sortDirection)
        {
                // A term keeps the links whose contract or area name, owner flag or creator holds it.
                var mapped = AutoMapper.Mapper.Map<IEnumerable<DTOContractCrossArea>>(
                    string.IsNullOrEmpty(term)
                    ? _ContractCrossAreaRepository.GetAll()
                    : _ContractCrossAreaRepository.GetMany(x => x.Contract.Name.Contains(term) || x.Area.Name.Contains(term) || x.IsOwner.Contains(term) || x.CreatedBy.Contains(term)));

                // Sorting happens on the mapped DTOs. Only the empty string skips it; a null
                // sortBy is passed on to OrderBy.
                return sortBy != "" ? mapped.OrderBy(sortBy, sortDirection) : mapped;
        }

        /// <summary>
        /// Get specific DTOContractCrossArea by its Id.
        /// </summary>
        /// <param name="id"></param>
        public DTOContractCrossArea Get(int id)
        {
                var contractcrossarea = _ContractCrossAreaRepository.GetById(id);
                // An unknown id yields null from the repository, which is then handed to the
                // mapper.
                return AutoMapper.Mapper.Map<DTOContractCrossArea>(contractcrossarea);
        }

        /// <summary>
        /// Method to Add a new DTOContractCrossArea
        /// </summary>
        public void Add(DTOContractCrossArea dtoContractCrossArea)
        {
            var contractcrossarea = new ContractCrossArea();
            // The new instance is discarded at once. The mapped object is the one that gets added.
            contractcrossarea = AutoMapper.Mapper.Map<ContractCrossArea>(dtoContractCrossArea);
            _ContractCrossAreaRepository.Add(contractcrossarea);
            Save();
        }
        /// <summary>
        /// Method to Delete a certain DTOContractCrossArea
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id, string user)
        {
            // The link has no disabled fields, so it is deleted; the user parameter is not stored.
            var contractcrossarea = _ContractCrossAreaRepository.GetById(id);
            _ContractCrossAreaRepository.Delete(contractcrossarea);
            Save();
        }
        /// <summary>
        /// Method to Edit certain DTOContractCrossArea
        /// </summary>
        public void Edit(DTOContractCrossArea dtoContractCrossArea)
        {
            var contractcrossarea = new ContractCrossArea();
            // The DTO is mapped to a detached entity and passed to Update, so every mapped field
            // overwrites the stored values.
            contractcrossarea = AutoMapper.Mapper.Map<ContractCrossArea>(dtoContractCrossArea);
            _ContractCrossAreaRepository.Update(contractcrossarea);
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

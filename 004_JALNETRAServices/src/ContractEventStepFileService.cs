/*
 * Handles files attached to contract event steps over WCF, one service instance per call. Reads
 * fetch ContractEventStepFile entities from the repository, and AutoMapper turns them into
 * DTOContractEventStepFile. Writes map the DTO back to an entity, pass it to the repository and
 * then call Save, which commits the unit of work. Changes made through the repository are not
 * persisted before that commit, so each of Add, Delete and Edit ends with Save.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using AutoMapper;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;

namespace JALNETRA.Services
{
    /// <summary>
    /// WCF service for files attached to contract event steps. Its repository has no query that
    /// leaves out the binary content, so every read returns FileObject.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ContractEventStepFileService : IContractEventStepFileService
    {
        #region Initialization
        private readonly IContractEventStepFileRepository _ContractEventStepFileRepository;
        private readonly IUnitOfWork _unitOfWork;
        public ContractEventStepFileService(IUnitOfWork unitOfWork, IContractEventStepFileRepository ContractEventStepFileRepository)
        {
            _unitOfWork = unitOfWork;
            _ContractEventStepFileRepository = ContractEventStepFileRepository;
        }
        public ContractEventStepFileService()
        {
            // The same factory instance goes to the unit of work and to the repository, so Save
            // commits over the factory the repository worked on.
            IDatabaseFactory dbfactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(dbfactory);
            _ContractEventStepFileRepository = new ContractEventStepFileRepository(dbfactory);
        }
        #endregion


        public IEnumerable<DTOContractEventStepFile> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOContractEventStepFile>>(_ContractEventStepFileRepository.GetAll());
        }
        /// <summary>
        /// A null or empty term returns everything; otherwise it matches on Name or Description.
        /// </summary>
        public IEnumerable<DTOContractEventStepFile> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // The term filter is handed to GetMany as a lambda, so the repository decides where
            // the Contains calls run. A term of "plan" picks both a file named "Site plan" and one
            // whose Description mentions "plan".
            var list = Mapper.Map<IEnumerable<DTOContractEventStepFile>>(string.IsNullOrEmpty(term) ? _ContractEventStepFileRepository.GetAll() :
                                                                     _ContractEventStepFileRepository.GetMany(x => x.Name.Contains(term) || x.Description.Contains(term)));
            // Only an empty sortBy skips ordering; null goes to the OrderBy extension unchanged.
            if (sortBy != "")
                return list.OrderBy(sortBy, sortDirection);
            else
                return list;
        }

        public DTOContractEventStepFile Get(int id)
        {
            return Mapper.Map<DTOContractEventStepFile>(_ContractEventStepFileRepository.GetById(id));
        }

        public void Add(DTOContractEventStepFile dtoContractEventStepFile)
        {
            // The entity is only added to the repository here; it reaches the database when Save
            // commits.
            ContractEventStepFile contractEventStepFile = Mapper.Map<ContractEventStepFile>(dtoContractEventStepFile);
            _ContractEventStepFileRepository.Add(contractEventStepFile);
            Save();
        }

        /// <summary>
        /// Soft delete: the row stays and is stamped with who disabled it and when.
        /// </summary>
        public void Delete(int id, string user)
        {
            ContractEventStepFile contractEventStepFile = _ContractEventStepFileRepository.GetById(id);
            contractEventStepFile.DisabledBy = user;
            // Local server time, from DateTime.Now.
            contractEventStepFile.DisabledAt = DateTime.Now;
            _ContractEventStepFileRepository.Update(contractEventStepFile);
            Save();
        }

        public void Edit(DTOContractEventStepFile dtoContractEventStepFile)
        {
            // The entity passed to Update comes from the DTO alone, and no stored row is read
            // first, unlike Delete.
            ContractEventStepFile contractEventStepFile = Mapper.Map<ContractEventStepFile>(dtoContractEventStepFile);
            _ContractEventStepFileRepository.Update(contractEventStepFile);
            Save();
        }

        /// <summary>
        /// Each write method calls this once at its end; it is public, so callers can also commit.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

    }
}

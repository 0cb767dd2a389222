/*
 * Serves contract event files over WCF, with a new service instance for every call. Reads load
 * ContractEventFile entities through the repository and map them to DTOContractEventFile with
 * AutoMapper. Writes go the other way: they map the DTO to an entity, hand it to the repository
 * and then call Save, which commits the unit of work. Nothing staged in the repository is
 * persisted before that commit, which is why Add, Delete and Edit each end with Save.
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
    /// WCF service for files attached to contract events. Its repository has no query that
    /// leaves out the binary content, so every read returns FileObject.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ContractEventFileService : IContractEventFileService
    {
        #region Initialization
        private readonly IContractEventFileRepository _ContractEventFileRepository;
        private readonly IUnitOfWork _unitOfWork;
        public ContractEventFileService(IUnitOfWork unitOfWork, IContractEventFileRepository ContractEventFileRepository)
        {
            _unitOfWork = unitOfWork;
            _ContractEventFileRepository = ContractEventFileRepository;
        }
        public ContractEventFileService()
        {
            // One factory instance is handed to both the unit of work and the repository, so the
            // commit in Save runs over the same factory the repository's changes were made on.
            IDatabaseFactory dbfactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(dbfactory);
            _ContractEventFileRepository = new ContractEventFileRepository(dbfactory);
        }
        #endregion


        public IEnumerable<DTOContractEventFile> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOContractEventFile>>(_ContractEventFileRepository.GetAll());
        }
        /// <summary>
        /// A null or empty term returns everything; otherwise it matches on Name or Description.
        /// </summary>
        public IEnumerable<DTOContractEventFile> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // With term "plan", a file named "Site plan" or one whose Description contains "plan"
            // is returned. The filter is a lambda passed to GetMany, so where and how it is
            // evaluated is up to the repository.
            var list = Mapper.Map<IEnumerable<DTOContractEventFile>>(string.IsNullOrEmpty(term) ? _ContractEventFileRepository.GetAll() :
                                                                     _ContractEventFileRepository.GetMany(x => x.Name.Contains(term) || x.Description.Contains(term)));
            // Only the exact empty string skips sorting; a null sortBy is passed on to the OrderBy
            // extension like any other column name.
            if (sortBy != "")
                return list.OrderBy(sortBy, sortDirection);
            else
                return list;
        }

        public DTOContractEventFile Get(int id)
        {
            return Mapper.Map<DTOContractEventFile>(_ContractEventFileRepository.GetById(id));
        }

        public void Add(DTOContractEventFile dtoContractEventFile)
        {
            // The mapped entity is only staged in the repository here; Save makes it persistent.
            ContractEventFile contractEventFile = Mapper.Map<ContractEventFile>(dtoContractEventFile);
            _ContractEventFileRepository.Add(contractEventFile);
            Save();
        }

        /// <summary>
        /// Soft delete: the row stays and is stamped with who disabled it and when.
        /// </summary>
        public void Delete(int id, string user)
        {
            ContractEventFile contractEventFile = _ContractEventFileRepository.GetById(id);
            contractEventFile.DisabledBy = user;
            // DateTime.Now stamps the server's local time.
            contractEventFile.DisabledAt = DateTime.Now;
            _ContractEventFileRepository.Update(contractEventFile);
            Save();
        }

        public void Edit(DTOContractEventFile dtoContractEventFile)
        {
            // Unlike Delete, this does not load the stored row first; the entity given to Update
            // is built from the caller's DTO alone.
            ContractEventFile contractEventFile = Mapper.Map<ContractEventFile>(dtoContractEventFile);
            _ContractEventFileRepository.Update(contractEventFile);
            Save();
        }

        /// <summary>
        /// Public, so callers can commit as well; each write method above already calls it once
        /// after its repository call.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

    }
}

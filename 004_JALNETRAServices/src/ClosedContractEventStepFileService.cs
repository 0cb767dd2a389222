/*
 * Offers listing, search, lookup, creation, editing and soft deletion of files attached to steps
 * of closed contract events as a WCF service, with AutoMapper converting between DTOs and
 * entities. Reads fetch entities from the repository and map them to DTOs. Writes map the DTO to
 * an entity, pass it to the repository and then commit through the unit of work in Save. PerCall
 * instancing creates a fresh service object, repository and unit of work for each request, so
 * requests share no state.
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
    /// WCF service for files attached to steps of closed contract events. Its repository has no query that
    /// leaves out the binary content, so every read returns FileObject.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ClosedContractEventStepFileService : IClosedContractEventStepFileService
    {
        #region Initialization
        private readonly IClosedContractEventStepFileRepository _ClosedContractEventStepFileRepository;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Injected instances are used as given, whereas the parameterless constructor below builds
        /// both from one database factory.
        /// </summary>
        public ClosedContractEventStepFileService(IUnitOfWork unitOfWork, IClosedContractEventStepFileRepository ClosedContractEventStepFileRepository)
        {
            _unitOfWork = unitOfWork;
            _ClosedContractEventStepFileRepository = ClosedContractEventStepFileRepository;
        }
        /// <summary>
        /// Used when the host creates the service without injection. One DatabaseFactory is shared
        /// by the unit of work and the repository it builds.
        /// </summary>
        public ClosedContractEventStepFileService()
        {
            IDatabaseFactory dbfactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(dbfactory);
            _ClosedContractEventStepFileRepository = new ClosedContractEventStepFileRepository(dbfactory);
        }
        #endregion


        public IEnumerable<DTOClosedContractEventStepFile> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOClosedContractEventStepFile>>(_ClosedContractEventStepFileRepository.GetAll());
        }
        /// <summary>
        /// A null or empty term returns everything; otherwise it matches on Name or Description.
        /// </summary>
        public IEnumerable<DTOClosedContractEventStepFile> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // The filter runs on entities before AutoMapper converts them, so only matching rows
            // are mapped.
            var list = Mapper.Map<IEnumerable<DTOClosedContractEventStepFile>>(string.IsNullOrEmpty(term) ? _ClosedContractEventStepFileRepository.GetAll() :
                                                                     _ClosedContractEventStepFileRepository.GetMany(x => x.Name.Contains(term) || x.Description.Contains(term)));
            // An empty sortBy leaves the repository's order unchanged. Any other value goes with
            // sortDirection to the string-based OrderBy extension.
            if (sortBy != "")
                return list.OrderBy(sortBy, sortDirection);
            else
                return list;
        }

        public DTOClosedContractEventStepFile Get(int id)
        {
            return Mapper.Map<DTOClosedContractEventStepFile>(_ClosedContractEventStepFileRepository.GetById(id));
        }

        public void Add(DTOClosedContractEventStepFile dtoClosedContractEventStepFile)
        {
            // The DTO becomes a new entity, which the repository adds and Save then commits as a
            // new row.
            ClosedContractEventStepFile closedContractEventStepFile = Mapper.Map<ClosedContractEventStepFile>(dtoClosedContractEventStepFile);
            _ClosedContractEventStepFileRepository.Add(closedContractEventStepFile);
            Save();
        }

        /// <summary>
        /// Soft delete: the row stays and is stamped with who disabled it and when.
        /// </summary>
        public void Delete(int id, string user)
        {
            ClosedContractEventStepFile closedContractEventStepFile = _ClosedContractEventStepFileRepository.GetById(id);
            closedContractEventStepFile.DisabledBy = user;
            // DateTime.Now stamps the server's local time.
            closedContractEventStepFile.DisabledAt = DateTime.Now;
            // The row is only updated, so the stored file content stays in the table.
            _ClosedContractEventStepFileRepository.Update(closedContractEventStepFile);
            Save();
        }

        public void Edit(DTOClosedContractEventStepFile dtoClosedContractEventStepFile)
        {
            // The entity comes straight from the DTO rather than from a prior load, so every
            // mapped value is taken from the caller.
            ClosedContractEventStepFile closedContractEventStepFile = Mapper.Map<ClosedContractEventStepFile>(dtoClosedContractEventStepFile);
            _ClosedContractEventStepFileRepository.Update(closedContractEventStepFile);
            Save();
        }

        /// <summary>
        /// Each write method calls Save exactly once, so each service call is committed on its own.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

    }
}

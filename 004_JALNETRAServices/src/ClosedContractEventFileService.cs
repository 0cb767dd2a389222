/*
 * Exposes listing, search, lookup, creation, editing and soft deletion of closed contract event
 * files as a WCF service, using AutoMapper to translate between DTOs and entities. Reads go
 * through the repository and are mapped to DTOs. Writes map the DTO to an entity, hand it to the
 * repository, then commit through the unit of work in Save. PerCall instancing gives each request
 * its own service object, repository and unit of work, so no state is shared between requests.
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
    /// WCF service for files of closed contract events. Its repository has no query that
    /// leaves out the binary content, so every read returns FileObject.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ClosedContractEventFileService : IClosedContractEventFileService
    {
        #region Initialization
        private readonly IClosedContractEventFileRepository _ClosedContractEventFileRepository;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Injected instances are used as given, while the parameterless constructor below builds
        /// both from one database factory.
        /// </summary>
        public ClosedContractEventFileService(IUnitOfWork unitOfWork, IClosedContractEventFileRepository ClosedContractEventFileRepository)
        {
            _unitOfWork = unitOfWork;
            _ClosedContractEventFileRepository = ClosedContractEventFileRepository;
        }
        /// <summary>
        /// Used when the host creates the service without injection. The single DatabaseFactory is
        /// passed to both the unit of work and the repository.
        /// </summary>
        public ClosedContractEventFileService()
        {
            IDatabaseFactory dbfactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(dbfactory);
            _ClosedContractEventFileRepository = new ClosedContractEventFileRepository(dbfactory);
        }
        #endregion


        public IEnumerable<DTOClosedContractEventFile> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOClosedContractEventFile>>(_ClosedContractEventFileRepository.GetAll());
        }
        /// <summary>
        /// A null or empty term returns everything; otherwise it matches on Name or Description.
        /// </summary>
        public IEnumerable<DTOClosedContractEventFile> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // Filtering happens before mapping, so only matching entities are converted to DTOs.
            var list = Mapper.Map<IEnumerable<DTOClosedContractEventFile>>(string.IsNullOrEmpty(term) ? _ClosedContractEventFileRepository.GetAll() :
                                                                     _ClosedContractEventFileRepository.GetMany(x => x.Name.Contains(term) || x.Description.Contains(term)));
            // An empty sortBy keeps the repository's order. Any other value is passed with
            // sortDirection to the string-based OrderBy extension.
            if (sortBy != "")
                return list.OrderBy(sortBy, sortDirection);
            else
                return list;
        }

        public DTOClosedContractEventFile Get(int id)
        {
            return Mapper.Map<DTOClosedContractEventFile>(_ClosedContractEventFileRepository.GetById(id));
        }

        public void Add(DTOClosedContractEventFile dtoClosedContractEventFile)
        {
            // The mapped entity is new, so the repository adds it as a fresh row and the commit in
            // Save writes it.
            ClosedContractEventFile closedContractEventFile = Mapper.Map<ClosedContractEventFile>(dtoClosedContractEventFile);
            _ClosedContractEventFileRepository.Add(closedContractEventFile);
            Save();
        }

        /// <summary>
        /// Soft delete: the row stays and is stamped with who disabled it and when.
        /// </summary>
        public void Delete(int id, string user)
        {
            ClosedContractEventFile closedContractEventFile = _ClosedContractEventFileRepository.GetById(id);
            closedContractEventFile.DisabledBy = user;
            // DateTime.Now records the server's local time.
            closedContractEventFile.DisabledAt = DateTime.Now;
            // The row is updated, not removed, so its content remains stored.
            _ClosedContractEventFileRepository.Update(closedContractEventFile);
            Save();
        }

        public void Edit(DTOClosedContractEventFile dtoClosedContractEventFile)
        {
            // The entity is built from the DTO rather than loaded first, so every mapped value
            // comes from the caller.
            ClosedContractEventFile closedContractEventFile = Mapper.Map<ClosedContractEventFile>(dtoClosedContractEventFile);
            _ClosedContractEventFileRepository.Update(closedContractEventFile);
            Save();
        }

        /// <summary>
        /// Each write method calls Save once, so every service call commits as its own unit.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

    }
}

/*
 * Maps contract event entities to and from DTOContractEvent objects, reading and writing them
 * through a repository whose changes a unit of work commits. Read methods copy each entity field
 * by field into a DTO and by default order newest EventDate first, then by Target; GetByTerm can
 * first narrow rows by a search term and can take a caller-chosen sort. Add, Edit and Delete each
 * stage one entity in the repository and then call Save, so every write is committed on its own.
 */
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace JALNETRA.Services
{
    public class ContractEventService : IContractEventService
    {
        #region "Constructor"

        private readonly IContractEventRepository _ContractEventRepository;
        private readonly IUnitOfWork _unitOfWork;


        public ContractEventService(IUnitOfWork unitOfWork, IContractEventRepository ContractEventRepository)
        {
            _unitOfWork = unitOfWork;
            _ContractEventRepository = ContractEventRepository;
        }

        /// <summary>
        /// Without injection, one DatabaseFactory instance is created and given to both the unit of
        /// work and the repository, so both are built from the same factory.
        /// </summary>
        public ContractEventService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _ContractEventRepository = new ContractEventRepository(databaseFactory);
        }

        #endregion

        #region "Method"
        /// <summary>
        /// Nothing here filters on DisabledAt, so soft-deleted events are listed too; events that
        /// share an EventDate are ordered by Target ascending.
        /// </summary>
        public IEnumerable<DTOContractEvent> GetAll()
        {
            return
                _ContractEventRepository.GetAll().Select(x => new DTOContractEvent
                {
                    Id = x.Id,
                    
                  CreatedBy = x.CreatedBy, CreatedAt = x.CreatedAt, DisabledBy = x.DisabledBy, DisabledAt = x.DisabledAt, Comments = x.Comments, ContractId = x.ContractId, EventDate = x.EventDate, EventStatusId = x.EventStatusId, EventTemplateId = x.EventTemplateId, EventTriggerId = x.EventTriggerId, Target = x.Target
                })
                 .OrderByDescending(o => o.EventDate)
                .ThenBy(d => d.Target);
        }


        public IEnumerable<DTOContractEvent> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term skips filtering; otherwise a row matches when its Id as text or
            // its Comments contains the term, so the term "12" matches Ids 12, 112 and 120.
            var qry = string.IsNullOrEmpty(term)
                ? _ContractEventRepository.GetAll().Select(x => new DTOContractEvent
                {
                    Id = x.Id,
                    
                    CreatedBy = x.CreatedBy, CreatedAt = x.CreatedAt, DisabledBy = x.DisabledBy, DisabledAt = x.DisabledAt, Comments = x.Comments, ContractId = x.ContractId, EventDate = x.EventDate, EventStatusId = x.EventStatusId, EventTemplateId = x.EventTemplateId, EventTriggerId = x.EventTriggerId, Target = x.Target
                })
                : _ContractEventRepository.GetMany(x =>
                           x.Id.ToString().Contains(term)

                           || x.Comments.Contains(term)
                )
                .Select(x => new DTOContractEvent
                {
                    Id = x.Id,
                    
                    CreatedBy = x.CreatedBy, CreatedAt = x.CreatedAt, DisabledBy = x.DisabledBy, DisabledAt = x.DisabledAt, Comments = x.Comments, ContractId = x.ContractId, EventDate = x.EventDate, EventStatusId = x.EventStatusId, EventTemplateId = x.EventTemplateId, EventTriggerId = x.EventTriggerId, Target = x.Target
                }
                                            );
            // Any sortBy other than the empty string, null included, goes to the string-based
            // OrderBy with sortDirection; only "" falls back to EventDate descending, then Target.
            return (sortBy != "") ? qry.OrderBy(sortBy, sortDirection) : qry.OrderByDescending(o => o.EventDate).ThenBy(d => d.Target);
        }



        /// <summary>
        /// Same projection and ordering as GetAll, limited to the events whose ContractId equals
        /// contractId.
        /// </summary>
        public IEnumerable<DTOContractEvent> GetContractEventByContractId(int contractId)
        {
            return
                _ContractEventRepository.GetMany(p=>p.ContractId == contractId).Select(x => new DTOContractEvent
                {
                    Id = x.Id,
                    
              CreatedBy = x.CreatedBy, CreatedAt = x.CreatedAt, DisabledBy = x.DisabledBy, DisabledAt = x.DisabledAt, Comments = x.Comments, ContractId = x.ContractId, EventDate = x.EventDate, EventStatusId = x.EventStatusId, EventTemplateId = x.EventTemplateId, EventTriggerId = x.EventTriggerId, Target = x.Target
                })
                 .OrderByDescending(o => o.EventDate)
                .ThenBy(d => d.Target);
        }

        public DTOContractEvent Get(int id)
        {

            var qry = _ContractEventRepository.GetById(id);
            return new DTOContractEvent
            {
                Id = qry.Id,
                 
                CreatedBy = qry.CreatedBy, CreatedAt = qry.CreatedAt, DisabledBy = qry.DisabledBy, DisabledAt = qry.DisabledAt, Comments = qry.Comments, ContractId = qry.ContractId, EventDate = qry.EventDate, EventStatusId = qry.EventStatusId, EventTemplateId = qry.EventTemplateId, EventTriggerId = qry.EventTriggerId, Target = qry.Target
            };
        }

        /// <summary>
        /// Copies every DTO field, Id included, into a new entity and commits it at once.
        /// </summary>
        public int Add(DTOContractEvent x)
        {
            var qry = new ContractEvent
            {
                Id = x.Id,
                
            CreatedBy = x.CreatedBy, CreatedAt = x.CreatedAt, DisabledBy = x.DisabledBy, DisabledAt = x.DisabledAt, Comments = x.Comments, ContractId = x.ContractId, EventDate = x.EventDate, EventStatusId = x.EventStatusId, EventTemplateId = x.EventTemplateId, EventTriggerId = x.EventTriggerId, Target = x.Target
            };
            _ContractEventRepository.Add(qry);
            Save();
           // Id is read after Save, so the caller receives the value the entity holds once the
           // commit has run.
           return qry.Id;
        }

        /// <summary>
        /// Soft delete: the row is loaded, stamped with the user and the local time, and sent to
        /// Update rather than removed, so the read methods still return it.
        /// </summary>
        public void Delete(int id, string user)
        {
            var k = _ContractEventRepository.GetById(id);
            k.DisabledBy = user;
            k.DisabledAt = DateTime.Now;
            _ContractEventRepository.Update(k);
            Save();
        }

        /// <summary>
        /// A new entity is built from the DTO instead of loading the stored one, so CreatedBy,
        /// CreatedAt and the Disabled fields reach Update exactly as the caller sent them.
        /// </summary>
        public void Edit(DTOContractEvent x)
        {
            var qry = new ContractEvent
            {
                Id = x.Id, 
                CreatedBy = x.CreatedBy, CreatedAt = x.CreatedAt, DisabledBy = x.DisabledBy, DisabledAt = x.DisabledAt, Comments = x.Comments, ContractId = x.ContractId, EventDate = x.EventDate, EventStatusId = x.EventStatusId, EventTemplateId = x.EventTemplateId, EventTriggerId = x.EventTriggerId, Target = x.Target
            };
            _ContractEventRepository.Update(qry);
            Save();
        }

        /// <summary>
        /// Commits everything staged through the unit of work; each write method calls it once,
        /// right after its repository call.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        #endregion
    }
}

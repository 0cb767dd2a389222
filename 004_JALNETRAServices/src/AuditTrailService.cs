/*
 * Records audit events and looks up event types by name for a per-call WCF service. Add copies the
 * caller's description, type, user and IP from the DTO into a new AuditTrail entity and stamps it
 * with the server's clock. It then queues the entity on the audit repository and commits through
 * the unit of work straight away, so each call is saved on its own. GetEventType reads through a
 * second repository that sits on the same database factory as the unit of work.
 */
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer;
using JALNETRA.DataTransfer.AuditTrail;
using JALNETRA.DataTransfer.EventType;
using JALNETRA.Domain.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace JALNETRA.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class AuditTrailService : IAuditTrailService
    {
        private readonly IAuditTrailRepository _AuditTrailRepository;
        private readonly IEventTypeRepository _EventTypeRepository;
        /// <summary>
        /// Commits whatever the repositories sharing its database factory have queued; Save is its
        /// only user in this class.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Injection constructor. The event-type repository is built on the unit of work's factory.
        /// </summary>
        public AuditTrailService(IUnitOfWork unitOfWork, IAuditTrailRepository AuditTrailRepository)
        {
            this._unitOfWork = unitOfWork;
            this._AuditTrailRepository = AuditTrailRepository;
            IDatabaseFactory df = JALNETRA.Data.Infrastructure.UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._EventTypeRepository = new JALNETRA.Data.Repositories.EventTypeRepository(df);
        }

        /// <summary>
        /// Used when the host creates the service without injection: one new factory is shared by
        /// the unit of work and both repositories, so a commit covers changes made through either
        /// of them.
        /// </summary>
        public AuditTrailService()
        {
            IDatabaseFactory df = new DatabaseFactory();
            this._unitOfWork = new JALNETRA.Data.Infrastructure.UnitOfWork(df);
            this._AuditTrailRepository = new JALNETRA.Data.Repositories.AuditTrailRepository(df);
            this._EventTypeRepository = new JALNETRA.Data.Repositories.EventTypeRepository(df);

        }

        public void Add(DTOAuditTrail dtoAuditTrail)
        {
            // The entry's time comes from the server's local clock at the moment of the call, not
            // from the DTO.
            var auditTrail = new AuditTrail
            {
                EventDescription = dtoAuditTrail.EventDescription,
                EventTime = DateTime.Now,
                EventType = dtoAuditTrail.EventType,
                SystemUser = dtoAuditTrail.SystemUser,
                SystemUserIp = dtoAuditTrail.SystemUserIp
            };

            _AuditTrailRepository.Add(auditTrail);

            Save();
        }

        private void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Get EventType By Title or Name
        /// </summary>
        public DTOEventType GetEventType(string eventTypeTitle)
        {
            // Matches by substring, not equality: a title of "Log" would also match a type named
            // "Login", and when several names match, the first one the repository returns wins.
            var entity = _EventTypeRepository.GetMany(x => x.Name.Contains(eventTypeTitle)).FirstOrDefault();
            // No match gives null rather than an exception, so callers must check the result.
            if (entity == null)
                return null;
            else
                return  new DTOEventType
                {
                    Name = entity.Name,
                    Description = entity.Description,
                    Id = entity.Id,
                };
        }
    }
}

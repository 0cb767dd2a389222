/*
 * A WCF service for prioritization meetings. It reads meetings from the prioritization repository
 * and projects them into DTOPrioritization objects, and it creates, edits and soft-deletes
 * meetings together with their participant lists. It also moves meetings through the Draft,
 * Pending, Closed and Rejected statuses and emails the people involved at each step. The
 * repositories and the unit of work are held in fields, and repository calls only stage changes
 * until Save commits them through the unit of work. For that reason every public mutating method
 * ends with Save, while changeMeetingStatus and AddParticipants rely on their caller to call it.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Text;
using AutoMapper;
using JALNETRA.Common.Email;
using JALNETRA.Common.Log;
using JALNETRA.Data;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Prioritization;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using JALNETRA.Domain.Enums;
using JALNETRA.Services.Mappings;
using JALNETRA.Common;
using System.Transactions;
#endregion

namespace JALNETRA.Services
{
    /// <summary>
    /// Under WCF, AspNetCompatibilityRequirementsMode.Allowed lets the service run whether or not
    /// ASP.NET compatibility mode is turned on for the host.
    /// </summary>
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PrioritizationService : IPrioritizationService
    {
        #region Properties
        /// <summary>
        /// The three repositories and the unit of work below are only assigned in the constructors,
        /// so one service instance always works through the same set of objects.
        /// </summary>
        private readonly IPrioritizationRepository _PrioritizationRepository;
        private readonly IParticipantRepository _ParticipantRepository;
        private readonly ISystemUserRepository _SystemUserRepository;
        /// <summary>
        /// Commit on this unit of work is the only place staged repository changes are written;
        /// Save wraps it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// A logger is created for each service instance. Every failure path logs through it before
        /// rethrowing or swallowing the exception.
        /// </summary>
        private readonly LogManager _log = new LogManager();
        #endregion
        #region Contructors
        /// <summary>
        /// Used when the dependencies are supplied from outside. The caller decides whether the
        /// repositories and the unit of work share one database factory.
        /// </summary>
        public PrioritizationService(IUnitOfWork unitOfWork, IPrioritizationRepository PrioritizationRepository, IParticipantRepository ParticipantRepository, ISystemUserRepository SystemUserRepository)
        {
            _unitOfWork = unitOfWork;
            _PrioritizationRepository = PrioritizationRepository;
            _ParticipantRepository = ParticipantRepository;
            _SystemUserRepository = SystemUserRepository;
        }

        /// <summary>
        /// Parameterless path: a single DatabaseFactory is created and passed to the unit of work
        /// and to every repository, so they all work through the same factory instance.
        /// </summary>
        public PrioritizationService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _PrioritizationRepository = new PrioritizationRepository(databaseFactory);
            _ParticipantRepository = new ParticipantRepository(databaseFactory);
            _SystemUserRepository = new SystemUserRepository(databaseFactory);
        }
        #endregion

        #region Get
        /// <summary>
        /// Includes disabled meetings. ParticipantsIds joins user ids with ";" and no space, which
        /// is the format AddParticipants splits, so two participants u1 and u2 give "u1;u2".
        /// ParticipantsName joins "Name LastName" pairs with "; " for display.
        /// </summary>
        public IEnumerable<DTOPrioritization> GetAll()
        {
            return _PrioritizationRepository.GetAll().Select(x =>

                new DTOPrioritization()
                {
                    AgreedAt = x.AgreedAt,
                    AgreedBy = x.AgreedBy,
                    AreaId = x.AreaId,
                    AreaName = x.Area.Name,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    Id = x.Id,
                    InstanceId = x.InstanceId,
                    InstanceName = x.Instance.Name,
                    Location = x.Location,
                    MeetingDate = x.MeetingDate,
                    MeetingStatusColor = x.MeetingStatus.BgColor,
                    MeetingStatusId = x.MeetingStatusId,
                    MeetingStatusName = x.MeetingStatus.Title,
                    Scope = x.Scope,
                    ParticipantsIds = string.Join(";", (from p in x.Participant
                                                        select (p.SystemUser.Id)).ToList()),
                    ParticipantsName = string.Join("; ", (from p in x.Participant select (p.SystemUser.Name + " " + p.SystemUser.LastName)).ToList())
                });
        }
        /// <summary>
        /// Meetings not yet disabled by Delete, which only sets DisabledAt.
        /// </summary>
        public IEnumerable<DTOPrioritization> GetAllActive()
        {
            return GetAll().Where(x => x.DisabledAt == null);
        }
        /// <summary>
        /// Ignores DisabledAt, so soft-deleted meetings can match. A row is kept when the term
        /// appears in any listed text field, in a participant's first or last name, or in the id or
        /// instance id rendered as text.
        /// </summary>
        public IEnumerable<DTOPrioritization> GetByTerm(string term, string sortBy, bool sortDirection, string instance, string user)
        {
            // instance must be an integer string; anything else makes int.Parse throw a
            // FormatException before any query runs.
            var InstanceId = int.Parse(instance);
            // Scope rule: the meeting's instance is the given one or a direct child of it
            // (ParentId), and the user id appears among the users of some profile in some group
            // attached to the meeting's area.
            var data = _PrioritizationRepository.GetMany(x => (x.InstanceId == InstanceId || x.Instance.ParentId == InstanceId) && x.Area.SystemGroup.Any(t => t.SystemProfile.Any(s => s.SystemUser_SystemUserId.Any(m => m.Id == user))))
                                                .Where(x => x.Id.ToString().Contains(term)
                                                      || x.MeetingDate.ToString().Contains(term)
                                                      || x.Area.Name.Contains(term)
                                                      || x.Instance.Name.Contains(term)
                                                      || x.Scope.Contains(term)
                                                      || x.Participant.Where(p => p.SystemUser.Name.Contains(term) || p.SystemUser.LastName.Contains(term)).Any()
                                                      || x.Location.Contains(term)
                                                      || x.MeetingStatus.Title.Contains(term)
                                                      || x.InstanceId.ToString().Contains(term)
                                                      )
                                                .Select(x =>
                    new DTOPrioritization()
                    {
                        AgreedAt = x.AgreedAt,
                        AgreedBy = x.AgreedBy,
                        AreaId = x.AreaId,
                        AreaName = x.Area.Name,
                        CreatedAt = x.CreatedAt,
                        CreatedBy = x.CreatedBy,
                        DisabledAt = x.DisabledAt,
                        DisabledBy = x.DisabledBy,
                        Id = x.Id,
                        InstanceId = x.InstanceId,
                        InstanceName = x.Instance.Name,
                        Location = x.Location,
                        MeetingDate = x.MeetingDate,
                        MeetingStatusColor = x.MeetingStatus.BgColor,
                        MeetingStatusId = x.MeetingStatusId,
                        MeetingStatusName = x.MeetingStatus.Title,
                        Scope = x.Scope,
                        ParticipantsIds = string.Join(";", (from p in x.Participant select (p.SystemUser.Id)).ToList()),
                        ParticipantsName = string.Join("; ", (from p in x.Participant select (p.SystemUser.Name + " " + p.SystemUser.LastName)).ToList())
                    });

            // A null sortBy is not equal to "", so it also takes the named-sort branch. Only an
            // empty string falls back to the newest meeting first.
            if (sortBy != "")
            {
                return data.OrderBy(sortBy, sortDirection);

            }
            return data.OrderByDescending(x => x.MeetingDate);
        }

        /// <summary>
        /// Same instance and user scoping as GetByTerm, but a null or empty term turns off text
        /// matching, and the date window is applied only when both start and end are given.
        /// </summary>
        public IEnumerable<DTOPrioritization> GetByFilter(string term, string sortBy, bool sortDirection, string instance, string user, DateTime? start, DateTime? end)
        {
            var InstanceId = int.Parse(instance);
            // The window is exclusive at both ends. With start 1 March and end 31 March, a meeting
            // at exactly 31 March 00:00 is dropped. With only start given, no date filtering
            // happens at all.
            var data = _PrioritizationRepository.GetMany(x => (x.InstanceId == InstanceId || x.Instance.ParentId == InstanceId) && x.Area.SystemGroup.Any(t => t.SystemProfile.Any(s => s.SystemUser_SystemUserId.Any(m => m.Id == user))) &&
                                                    (String.IsNullOrEmpty(term) || ((!String.IsNullOrEmpty(term)) && (x.Id.ToString().Contains(term) ||
                                                      x.MeetingDate.ToString().Contains(term) ||
                                                      x.Area.Name.Contains(term) ||
                                                      x.Instance.Name.Contains(term) ||
                                                      x.Scope.Contains(term) ||
                                                      x.Participant.Where(p => p.SystemUser.Name.Contains(term) || p.SystemUser.LastName.Contains(term)).Any() ||
                                                      x.Location.Contains(term) ||
                                                      x.MeetingStatus.Title.Contains(term) ||
                                                      x.InstanceId.ToString().Contains(term)))) && (!start.HasValue || !end.HasValue ||
                                                      (start.HasValue && end.HasValue && start < x.MeetingDate && end > x.MeetingDate)))
                                                .Select(x => new DTOPrioritization()
                                                {
                                                    AgreedAt = x.AgreedAt,
                                                    AgreedBy = x.AgreedBy,
                                                    AreaId = x.AreaId,
                                                    AreaName = x.Area.Name,
                                                    CreatedAt = x.CreatedAt,
                                                    CreatedBy = x.CreatedBy,
                                                    DisabledAt = x.DisabledAt,
                                                    DisabledBy = x.DisabledBy,
                                                    Id = x.Id,
                                                    InstanceId = x.InstanceId,
                                                    InstanceName = x.Instance.Name,
                                                    Location = x.Location,
                                                    MeetingDate = x.MeetingDate,
                                                    MeetingStatusColor = x.MeetingStatus.BgColor,
                                                    MeetingStatusId = x.MeetingStatusId,
                                                    MeetingStatusName = x.MeetingStatus.Title,
                                                    Scope = x.Scope,
                                                    ParticipantsIds = string.Join(";", (from p in x.Participant select (p.SystemUser.Id)).ToList()),
                                                    ParticipantsName = string.Join("; ", (from p in x.Participant select (p.SystemUser.Name + " " + p.SystemUser.LastName)).ToList())
                                                });

            // Same sorting rule as GetByTerm: a non-empty sortBy is passed with sortDirection to
            // the string-based OrderBy overload, otherwise newest MeetingDate first.
            if (sortBy != "")
            {
                return data.OrderBy(sortBy, sortDirection);

            }
            return data.OrderByDescending(x => x.MeetingDate);
        }

        /// <summary>
        /// Open items are meetings still in Draft or Pending. The term, the raw instance string and
        /// the user are handed to the repository query along with that status list.
        /// </summary>
        public IEnumerable<DTOPrioritization> GetOpenedItemsByTerm(string term, string sortBy, bool sortDirection, string instance, string user)
        {
            // This parse is still a format check: a non-numeric instance throws here before the
            // repository is called.
            var InstanceId = int.Parse(instance);
            // The enum values themselves are passed, not their int ids. Add converts the same enum
            // with a cast to set MeetingStatusId.
            var filterStatus = new List<Domain.Enums.MeetingStatus> { Domain.Enums.MeetingStatus.Draft, Domain.Enums.MeetingStatus.Pending };

            var data = _PrioritizationRepository.GetLastDemandsByTermAndStatus(term, instance, filterStatus, user)
                                                .Select(x =>
                    new DTOPrioritization()
                    {
                        AgreedAt = x.AgreedAt,
                        AgreedBy = x.AgreedBy,
                        AreaId = x.AreaId,
                        AreaName = x.Area.Name,
                        CreatedAt = x.CreatedAt,
                        CreatedBy = x.CreatedBy,
                        DisabledAt = x.DisabledAt,
                        DisabledBy = x.DisabledBy,
                        Id = x.Id,
                        InstanceId = x.InstanceId,
                        InstanceName = x.Instance.Name,
                        Location = x.Location,
                        MeetingDate = x.MeetingDate,
                        MeetingStatusColor = x.MeetingStatus.BgColor,
                        MeetingStatusId = x.MeetingStatusId,
                        MeetingStatusName = x.MeetingStatus.Title,
                        Scope = x.Scope,
                        ParticipantsIds = string.Join(";", (from p in x.Participant select (p.SystemUser.Id)).ToList()),
                        ParticipantsName = string.Join("; ", (from p in x.Participant select (p.SystemUser.Name + " " + p.SystemUser.LastName)).ToList())

                    });

            // A non-empty sortBy is passed with sortDirection to the string-based OrderBy
            // overload; otherwise the result is ordered newest MeetingDate first.
            if (sortBy != "")
            {
                return data.OrderBy(sortBy, sortDirection);
            }
            return data.OrderByDescending(x => x.MeetingDate);
        }

        /// <summary>
        /// Same query path as GetOpenedItemsByTerm, restricted to Closed, the status that
        /// ApproveAndCloneMeeting assigns.
        /// </summary>
        public IEnumerable<DTOPrioritization> GetLastOfficialByTerm(string term, string sortBy, bool sortDirection, string instance, string user)
        {
            var InstanceId = int.Parse(instance);
            // Only Closed is listed here, so Rejected meetings never appear in this result.
            var filterStatus = new List<Domain.Enums.MeetingStatus> { Domain.Enums.MeetingStatus.Closed };

            var data = _PrioritizationRepository.GetLastDemandsByTermAndStatus(term, instance, filterStatus, user)
                                                .Select(x =>
                    new DTOPrioritization()
                    {
                        AgreedAt = x.AgreedAt,
                        AgreedBy = x.AgreedBy,
                        AreaId = x.AreaId,
                        AreaName = x.Area.Name,
                        CreatedAt = x.CreatedAt,
                        CreatedBy = x.CreatedBy,
                        DisabledAt = x.DisabledAt,
                        DisabledBy = x.DisabledBy,
                        Id = x.Id,
                        InstanceId = x.InstanceId,
                        InstanceName = x.Instance.Name,
                        Location = x.Location,
                        MeetingDate = x.MeetingDate,
                        MeetingStatusColor = x.MeetingStatus.BgColor,
                        MeetingStatusId = x.MeetingStatusId,
                        MeetingStatusName = x.MeetingStatus.Title,
                        Scope = x.Scope,
                        ParticipantsIds = string.Join(";", (from p in x.Participant select (p.SystemUser.Id)).ToList()),
                        ParticipantsName = string.Join("; ", (from p in x.Participant select (p.SystemUser.Name + " " + p.SystemUser.LastName)).ToList())

                    });

            if (sortBy != "")
            {
                return data.OrderBy(sortBy, sortDirection);
            }
            return data.OrderByDescending(x => x.MeetingDate);
        }

        /// <summary>
        /// Unlike the list methods, this also fills ApprovedBy and ApprovedAt, taken from the
        /// approval request fields that changeMeetingStatus stamps when a meeting goes to Pending.
        /// </summary>
        public DTOPrioritization Get(int id)
        {
            // The result is dereferenced straight away through Area, Instance and MeetingStatus,
            // so an unknown id raises a NullReferenceException rather than returning null.
            var d = _PrioritizationRepository.GetById(id);

            return new DTOPrioritization()
            {
                AgreedAt = d.AgreedAt,
                AgreedBy = d.AgreedBy,
                AreaId = d.AreaId,
                AreaName = d.Area.Name,
                CreatedAt = d.CreatedAt,
                CreatedBy = d.CreatedBy,
                DisabledAt = d.DisabledAt,
                DisabledBy = d.DisabledBy,
                ApprovedBy = d.ApprovalRequestBy,
                ApprovedAt = d.ApprovalRequestAt,
                Id = d.Id,
                InstanceId = d.InstanceId,
                InstanceName = d.Instance.Name,
                Location = d.Location,
                MeetingDate = d.MeetingDate,
                MeetingStatusColor = d.MeetingStatus.BgColor,
                MeetingStatusId = d.MeetingStatusId,
                MeetingStatusName = d.MeetingStatus.Title,
                Scope = d.Scope,
                ParticipantsIds = string.Join(";", (from p in d.Participant select (p.SystemUser.Id)).ToList()),
                ParticipantsName = string.Join("; ", (from p in d.Participant select (p.SystemUser.Name + " " + p.SystemUser.LastName)).ToList())
            };
        }
        #endregion

        #region Add/Edit

        /// <summary>
        /// Creates the meeting and its participant rows in one transaction. The duplicate-draft
        /// check runs before anything is staged, so a rejected request writes nothing.
        /// </summary>
        public void Add(DTOPrioritization dtoPrioritization)
        {
            try
            {
                Prioritization meetings = new Prioritization();
                meetings = Mapper.Map<Prioritization>(dtoPrioritization);

                var status = (int)Domain.Enums.MeetingStatus.Draft;
                // The check runs only when the caller sends Draft. A caller sending Pending skips
                // it, yet the record is still stored as Draft below, so a second draft in the same
                // area can appear that way.
                if (dtoPrioritization.MeetingStatusId == status)
                {
                    var data = _PrioritizationRepository.GetMany(x => x.MeetingStatusId == status && x.AreaId == dtoPrioritization.AreaId);
                    if (data != null && data.Any())
                    {
                        _log.LogError(this.GetType(), "Demand draft já existente.");
                        _log.LogObjDebug(data);
                        // The fault message is "id - area name" of the first existing draft, with
                        // sender fault code "134" and subcode "AddDemand", so the client can show
                        // which draft blocks the new one.
                        throw new FaultException(string.Format(@"{0} - {1}", data.First().Id, data.First().Area.Name),
                            FaultCode.CreateSenderFaultCode("134", "AddDemand"));
                    }
                }
                _log.LogObjDebug(dtoPrioritization);
                // Whatever status arrived in the DTO, a new meeting always starts in Draft; the
                // workflow methods are the only way to move it on.
                meetings.MeetingStatusId = (int)Domain.Enums.MeetingStatus.Draft; //forçar que todo add sempre seja draft
                // If anything throws before Complete, disposing the scope rolls back the insert,
                // the participant rows and the commit made by Save.
                using (TransactionScope scope = new TransactionScope())
                {
                    _PrioritizationRepository.Add(meetings);

                    // AddParticipants also deletes any participants already stored under this id
                    // before adding the new ones, and it stages changes without committing them,
                    // so Save must follow.
                    AddParticipants(dtoPrioritization.ParticipantsIds, meetings.Id, dtoPrioritization.TaxId);
                    Save();
                    scope.Complete(); // must call it to commit  
                }
            }
            catch (FaultException ex)
            {
                // FaultExceptions are logged twice, first as a marker and then as the exception,
                // and are rethrown unchanged, so the client still receives the "134" fault.
                _log.LogError(this.GetType(), "FaultException");
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Exception ex)
            {
                this._log.LogError(this.GetType(), ex);
                throw;
            }

        }

        /// <summary>
        /// Replaces the whole record with the mapped DTO and rebuilds the participant list. There
        /// is no duplicate-draft check and no forced status here, so the DTO's MeetingStatusId is
        /// saved as sent.
        /// </summary>
        public void Edit(DTOPrioritization dtoPrioritization)
        {
            try
            {
                Prioritization Prioritization = new Prioritization();
                Prioritization = Mapper.Map<Prioritization>(dtoPrioritization);
                _log.LogObjDebug(dtoPrioritization);
                using (TransactionScope scope = new TransactionScope())
                {
                    // The participant rebuild is staged before the update; both are written by the
                    // single Save inside the transaction scope.
                    AddParticipants(dtoPrioritization.ParticipantsIds, dtoPrioritization.Id, dtoPrioritization.TaxId);
                    _PrioritizationRepository.Update(Prioritization);

                    Save();
                    scope.Complete(); // must call it to commit  
                }
            }
            catch (System.Exception)
            {
                _log.LogError(this.GetType(), "Error on edit Demand/Prioritization");
                throw;
            }

        }

        /// <summary>
        /// Replaces, never merges: every existing participant of the meeting is deleted and one row
        /// is added per id. Each row gets the same TaxId. Nothing is committed here.
        /// </summary>
        public void AddParticipants(string ParticipantsIds, int PrioritizationId, string TaxId)
        {
            try
            {
                // Empty entries are dropped, so "u1;;u2;" gives ["u1","u2"] and an empty string
                // gives no participants. Duplicate ids are not removed. A null string throws,
                // which is logged and rethrown.
                var arrParticipants = ParticipantsIds.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                // The delete runs even when the list is empty, so an empty ParticipantsIds clears
                // every participant of the meeting.
                _ParticipantRepository.Delete(p => p.PrioritizationId == PrioritizationId);
                foreach (string strParticipant in arrParticipants)
                {
                    Participant dto = new Participant { TaxId = TaxId, PrioritizationId = PrioritizationId, SystemUserid = strParticipant };

                    _ParticipantRepository.Add(dto);

                }
            }
            catch (System.Exception ex)
            {
                this._log.LogError(this.GetType(), ex);
                throw;
            }
        }
        #endregion


        /// <summary>
        /// Soft delete: the row stays and only DisabledBy and DisabledAt are set, which is what
        /// GetAllActive filters on. An unknown id throws a NullReferenceException when the fields
        /// are set.
        /// </summary>
        public void Delete(int id, string user)
        {
            Prioritization Prioritization = _PrioritizationRepository.GetById(id);
            Prioritization.DisabledBy = user;
            Prioritization.DisabledAt = DateTime.Now;
            _PrioritizationRepository.Update(Prioritization);
            Save();
        }

        /// <summary>
        /// Moves the meeting to Pending and emails the area head. The email step catches its own
        /// exceptions, so a mail failure never stops the status change from being committed.
        /// </summary>
        public void RequestApprovalMeeting(int id, string user)
        {
            changeMeetingStatus(id, Domain.Enums.MeetingStatus.Pending, user);
            // This runs before Save, so the meeting is read again before the status change has
            // been committed.
            SendNotificationRequestApproval(id);
            Save();
        }

        /// <summary>
        /// Closes the meeting, asks the repository to clone it for the same user, emails the
        /// requester and commits. The returned int comes straight from DemandClonePrioritization
        /// and goes back to the caller.
        /// </summary>
        public int ApproveAndCloneMeeting(int id, string user)
        {
            changeMeetingStatus(id, Domain.Enums.MeetingStatus.Closed, user);
            // The clone is made after the status change is staged but before Save commits it.
            int NewDemandCloned = _PrioritizationRepository.DemandClonePrioritization(id, user);
            SendNotificationApproved(id);
            Save();
            return NewDemandCloned;
        }

        /// <summary>
        /// Same sequence as ApproveAndCloneMeeting but with Rejected: a rejected meeting is also
        /// cloned, and the requester gets the rejection email.
        /// </summary>
        public int RejectAndCloneMeeting(int id, string user)
        {
            changeMeetingStatus(id, Domain.Enums.MeetingStatus.Rejected, user);
            int NewDemandCloned = _PrioritizationRepository.DemandClonePrioritization(id, user);
            SendNotificationReject(id);
            Save();
            return NewDemandCloned;
        }

        /// <summary>
        /// Stamps who acted and when, according to the target status, then stages the new status
        /// id. It does not call Save, so callers must commit.
        /// </summary>
        public void changeMeetingStatus(int ItemId, Domain.Enums.MeetingStatus enumStatus, string user)
        {
            int idStaus = (int)enumStatus;
            Prioritization Prioritization = _PrioritizationRepository.GetById(ItemId);
            // Pending records the requester in the approval request fields. Rejected and Closed
            // both record the deciding user in the Agreed fields. Voided and Draft change only the
            // status.
            switch (enumStatus)
            {
                case Domain.Enums.MeetingStatus.Pending/*Wait for Approval*/:
                    Prioritization.ApprovalRequestBy = user;
                    Prioritization.ApprovalRequestAt = DateTime.Now;
                    break;
                case Domain.Enums.MeetingStatus.Rejected/*Denied*/:
                    Prioritization.AgreedBy = user;
                    Prioritization.AgreedAt = DateTime.Now;
                    break;
                case Domain.Enums.MeetingStatus.Closed/*Approved*/:
                    Prioritization.AgreedBy = user;
                    Prioritization.AgreedAt = DateTime.Now;
                    break;
                case Domain.Enums.MeetingStatus.Voided:
                    break;
                case Domain.Enums.MeetingStatus.Draft:
                    break;
            }
            // The status id is the enum's integer value, the same conversion Add uses when it
            // forces Draft.
            Prioritization.MeetingStatusId = idStaus;
            _PrioritizationRepository.Update(Prioritization);
        }


        /// <summary>
        /// Emails the area head that approval was requested. Every failure, from a missing record
        /// to an unreachable template URL or a send error, is caught and logged, never thrown to
        /// the caller.
        /// </summary>
        public void SendNotificationRequestApproval(int DemandId)
        {
            try
            {
                var prioritization = _PrioritizationRepository.GetById(DemandId);
                //JALNETRA_ENVIRONMENT_NAME et urlJalnetraEnvironment
                var replacementsEnv = !String.IsNullOrEmpty(ConfigSettings.ReadConfigValue("epmsapp-environment-name", "")) ? ' ' + ConfigSettings.ReadConfigValue("epmsapp-environment-name", "") : "";
                // The environment name read just above is prefixed with a space when present, so a
                // value "QA" makes subjects start "JALNETRA QA - ..."; when it is missing the
                // subject starts "JALNETRA - ...".
                var urlEnv = ConfigSettings.ReadConfigValue("urlJalnetraEnvironment", "");
                var requestedBy = _SystemUserRepository.GetById(prioritization.ApprovalRequestBy);
                var participants = string.Join(", ", (from p in prioritization.Participant select (p.SystemUser.Name + " " + p.SystemUser.LastName)).ToList());
                // The requester comes from ApprovalRequestBy, which changeMeetingStatus sets when
                // moving to Pending.
                var subjectContent = String.Format(@"JALNETRA{0} - Request Approval for Meeting ID: {1} by {2} {3}", replacementsEnv, prioritization.Id, requestedBy.Name, requestedBy.LastName);

                SystemUser HeadOfArea = new SystemUser();
                string emailTo, templatemailContent;

                //get email Hed of Area
                try
                {
                    // The recipient is the first user linked to the area whose IsHeadOfArea is
                    // "Y". If there is none, the exception is logged and the method returns
                    // without sending anything.
                    HeadOfArea = prioritization.Area.SystemUser_AreaId.Where(x => x.IsHeadOfArea == "Y").First();
                    if (HeadOfArea == null)
                    {
                        throw new Exception("Head of Area não encontrado para envio da notificação de Request Approval.");
                    }
                }
                catch (Exception e)
                {
                    _log.LogError(this.GetType(), (Exception)e);
                    return;
                }
                emailTo = HeadOfArea.Email;

                //get Template
                templatemailContent = string.Empty;
                // The HTML template is downloaded from the configured URL on every call; nothing
                // is cached between notifications.
                using (var webClient = new System.Net.WebClient())
                {
                    var url = String.Format(@"{0}", ConfigSettings.ReadConfigValue("urlTemplateEmail", ""));
                    templatemailContent = webClient.DownloadString(url);
                }

                //Fill Template
                var mailContent = new StringBuilder();
                // Every value taken from the record or from user data is HTML-encoded before it
                // goes into the HTML body. Only the fixed "<br>" separators are added raw.
                mailContent.AppendLine(string.Format(@"Request approval for meeting: {0} - Date: {1}", WebUtility.HtmlEncode(prioritization.Area.Name), WebUtility.HtmlEncode(prioritization.MeetingDate.ToString())));
                mailContent.AppendLine("<br>");
                mailContent.AppendLine(string.Format(@"Request by: {0} {1}", WebUtility.HtmlEncode(requestedBy.Name), WebUtility.HtmlEncode(requestedBy.LastName)));
                mailContent.AppendLine("<br>");
                mailContent.AppendLine(string.Format(@"Scope: {0}", WebUtility.HtmlEncode(prioritization.Scope)));
                mailContent.AppendLine("<br>");
                mailContent.AppendLine(string.Format(@"Location: {0}", WebUtility.HtmlEncode(prioritization.Location)));
                mailContent.AppendLine("<br>");
                mailContent.AppendLine(string.Format(@"Participants: {0}", WebUtility.HtmlEncode(participants)));
                mailContent.AppendLine("<br>");

                // The template is expected to hold the placeholders [HEADER], [EMAIL_MENSAGEM_1],
                // [EMAIL_MENSAGEM_2] and [JALNETRA_ENVIRONMENT_URL]. Any placeholder missing from
                // it is simply left unfilled.
                templatemailContent = templatemailContent.Replace("[HEADER]", string.Format(@"JALNETRA{0} - New Request Approval for Meeting", replacementsEnv));
                // The greeting puts LastName before Name and shows the user id as the login.
                templatemailContent = templatemailContent.Replace("[EMAIL_MENSAGEM_1]", string.Format(@"Hi {0}, {1}. <br> Login: {2}<br>.", WebUtility.HtmlEncode(HeadOfArea.LastName), WebUtility.HtmlEncode(HeadOfArea.Name), WebUtility.HtmlEncode(HeadOfArea.Id)));
                templatemailContent = templatemailContent.Replace("[EMAIL_MENSAGEM_2]", mailContent.ToString());
                templatemailContent = templatemailContent.Replace("[JALNETRA_ENVIRONMENT_URL]", string.Format(@"{0}", urlEnv));


                // The last argument is passed as null.
                JALNETRA.Common.Email.Mail.SendMail(emailTo, subjectContent, templatemailContent, null);

            }
            catch (Exception ex)
            {
                // Swallowing here is what lets RequestApprovalMeeting go on to Save even when mail
                // fails.
                this._log.LogError(this.GetType(), ex);
            }
        }


        /// <summary>
        /// Emails the person who asked for approval that the meeting was closed. The approver is
        /// read from AgreedBy, which changeMeetingStatus stamps for Closed.
        /// </summary>
        public void SendNotificationApproved(int DemandId)
        {
            try
            {
                //get prioritization
                var prioritization = _PrioritizationRepository.GetById(DemandId);

                //JALNETRA_ENVIRONMENT_NAME et urlJalnetraEnvironment
                var replacementsEnv = !String.IsNullOrEmpty(ConfigSettings.ReadConfigValue("epmsapp-environment-name", "")) ? ' ' + ConfigSettings.ReadConfigValue("epmsapp-environment-name", "") : "";
                var urlEnv = ConfigSettings.ReadConfigValue("urlJalnetraEnvironment", "");

                //user who approved the meeting
                var approvedBy = _SystemUserRepository.GetById(prioritization.AgreedBy);

                //user who requested the approval
                var requestedBy = _SystemUserRepository.GetById(prioritization.ApprovalRequestBy ?? prioritization.AgreedBy);


                var participants = string.Join(", ", (from p in prioritization.Participant select (p.SystemUser.Name + " " + p.SystemUser.LastName)).ToList());
                var subjectContent = String.Format(@"JALNETRA{0} - Meeting ID: {1} Approved by {2} {3}", replacementsEnv, prioritization.Id, approvedBy.Name, approvedBy.LastName);
                // When the meeting was never sent through RequestApprovalMeeting,
                // ApprovalRequestBy is null and the fallback picks AgreedBy, so the approver
                // receives this email.
                var emailTo = requestedBy.Email;

                var templatemailContent = string.Empty;
                using (var webClient = new System.Net.WebClient())
                {
                    var url = String.Format(@"{0}", ConfigSettings.ReadConfigValue("urlTemplateEmail", ""));
                    templatemailContent = webClient.DownloadString(url);
                }

                //fill template
                var mailContent = new StringBuilder();
                mailContent.AppendLine(string.Format(@"Meeting Approved: {0} - Date: {1}", WebUtility.HtmlEncode(prioritization.Area.Name), WebUtility.HtmlEncode(prioritization.MeetingDate.ToString())));
                mailContent.AppendLine("<br>");
                mailContent.AppendLine(string.Format(@"Request by: {0} {1}", WebUtility.HtmlEncode(requestedBy.Name), WebUtility.HtmlEncode(requestedBy.LastName)));
                mailContent.AppendLine("<br>");
                mailContent.AppendLine(string.Format(@"Scope: {0}", WebUtility.HtmlEncode(prioritization.Scope)));
                mailContent.AppendLine("<br>");
                mailContent.AppendLine(string.Format(@"Location: {0}", WebUtility.HtmlEncode(prioritization.Location)));
                mailContent.AppendLine("<br>");
                mailContent.AppendLine(string.Format(@"Participants: {0}", WebUtility.HtmlEncode(participants)));
                mailContent.AppendLine("<br>");

                // The header names the approver, while the greeting and the "Request by" line name
                // the recipient.
                templatemailContent = templatemailContent.Replace("[HEADER]", string.Format(@"JALNETRA{0} - Meeting Approved by {1} {2}", replacementsEnv, WebUtility.HtmlEncode(approvedBy.Name), WebUtility.HtmlEncode(approvedBy.LastName)));
                templatemailContent = templatemailContent.Replace("[EMAIL_MENSAGEM_1]", string.Format(@"Hi {0}, {1}. <br> Login: {2}<br>.", WebUtility.HtmlEncode(requestedBy.LastName), WebUtility.HtmlEncode(requestedBy.Name), WebUtility.HtmlEncode(requestedBy.Id)));
                templatemailContent = templatemailContent.Replace("[EMAIL_MENSAGEM_2]", mailContent.ToString());
                templatemailContent = templatemailContent.Replace("[JALNETRA_ENVIRONMENT_URL]", string.Format(@"{0}", urlEnv));

                JALNETRA.Common.Email.Mail.SendMail(emailTo, subjectContent, templatemailContent, null);
            }
            catch (Exception ex)
            {
                // Swallowed like the other notifications, so ApproveAndCloneMeeting still commits
                // when mail fails.
                this._log.LogError(this.GetType(), ex);
            }
        }


        /// <summary>
        /// Mirrors SendNotificationApproved for Rejected meetings: the rejecting user comes from
        /// AgreedBy and the recipient is the requester.
        /// </summary>
        public void SendNotificationReject(int DemandId)
        {
            try
            {
                var prioritization = _PrioritizationRepository.GetById(DemandId);

                //JALNETRA_ENVIRONMENT_NAME et urlJalnetraEnvironment
                var replacementsEnv = !String.IsNullOrEmpty(ConfigSettings.ReadConfigValue("epmsapp-environment-name", "")) ? ' ' + ConfigSettings.ReadConfigValue("epmsapp-environment-name", "") : "";
                var urlEnv = ConfigSettings.ReadConfigValue("urlJalnetraEnvironment", "");
                var approvedBy = _SystemUserRepository.GetById(prioritization.AgreedBy);
                // Same fallback as the approval mail: without an approval request, the rejecting
                // user is also the recipient.
                var requestedBy = _SystemUserRepository.GetById(prioritization.ApprovalRequestBy ?? prioritization.AgreedBy);

                var participants = string.Join(", ", (from p in prioritization.Participant select (p.SystemUser.Name + " " + p.SystemUser.LastName)).ToList());
                var subjectContent = String.Format(@"JALNETRA{0} - Meeting ID: {1} Rejected by {2} {3}", replacementsEnv, prioritization.Id, approvedBy.Name, approvedBy.LastName);
                var emailTo = requestedBy.Email;

                var templatemailContent = string.Empty;
                using (var webClient = new System.Net.WebClient())
                {
                    var url = String.Format(@"{0}", ConfigSettings.ReadConfigValue("urlTemplateEmail", ""));
                    templatemailContent = webClient.DownloadString(url);
                }

                var mailContent = new StringBuilder();
                mailContent.AppendLine(string.Format(@"Meeting Rejected: {0} - Date: {1}", WebUtility.HtmlEncode(prioritization.Area.Name), WebUtility.HtmlEncode(prioritization.MeetingDate.ToString())));
                mailContent.AppendLine("<br>");
                mailContent.AppendLine(string.Format(@"Request by: {0} {1}", WebUtility.HtmlEncode(requestedBy.Name), WebUtility.HtmlEncode(requestedBy.LastName)));
                mailContent.AppendLine("<br>");
                mailContent.AppendLine(string.Format(@"Scope: {0}", WebUtility.HtmlEncode(prioritization.Scope)));
                mailContent.AppendLine("<br>");
                mailContent.AppendLine(string.Format(@"Location: {0}", WebUtility.HtmlEncode(prioritization.Location)));
                mailContent.AppendLine("<br>");
                mailContent.AppendLine(string.Format(@"Participants: {0}", WebUtility.HtmlEncode(participants)));
                mailContent.AppendLine("<br>");

                // The header uses approvedBy, which here holds the user who rejected the meeting.
                templatemailContent = templatemailContent.Replace("[HEADER]", string.Format(@"JALNETRA{0} - Meeting Rejected by {1} {2}", replacementsEnv, WebUtility.HtmlEncode(approvedBy.Name), WebUtility.HtmlEncode(approvedBy.LastName)));
                templatemailContent = templatemailContent.Replace("[EMAIL_MENSAGEM_1]", string.Format(@"Hi {0}, {1}. <br> Login: {2}<br>.", WebUtility.HtmlEncode(requestedBy.LastName), WebUtility.HtmlEncode(requestedBy.Name), WebUtility.HtmlEncode(requestedBy.Id)));
                templatemailContent = templatemailContent.Replace("[EMAIL_MENSAGEM_2]", mailContent.ToString());
                templatemailContent = templatemailContent.Replace("[JALNETRA_ENVIRONMENT_URL]", string.Format(@"{0}", urlEnv));

                JALNETRA.Common.Email.Mail.SendMail(emailTo, subjectContent, templatemailContent, null);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so RejectAndCloneMeeting can still Save.
                this._log.LogError(this.GetType(), ex);
            }
        }

        /// <summary>
        /// The single commit point for everything the repositories have staged. Inside Add and Edit
        /// it runs within the TransactionScope, so the scope's Complete or rollback decides the
        /// final outcome.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}

/*
 * Stores outgoing system mails and sends them. Mails are listed, searched, read, added, edited and
 * deleted through the repository, with each read projected field by field into DTOSystemMail and
 * each write committed through Save. A mail counts as unsent while SendedAt is null. Send loads a
 * mail by id, passes its recipients, subject and body to Mail.SendMail, then stamps SendedAt and
 * commits, so a mail that is already stamped is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using JALNETRA.DataTransfer.SystemMail;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using System.ServiceModel;
using System.ServiceModel.Activation;
using JALNETRA.Services.Mappings;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Common.Email;

namespace JALNETRA.Services
{
    public class SystemMailService : ISystemMailService
    {
        #region Private fields

        private readonly ISystemMailRepository _SystemMailRepository;
        private readonly IUnitOfWork _unitOfWork;

        #endregion

        #region Constructor
        public SystemMailService(IUnitOfWork unitOfWork, ISystemMailRepository SystemMailRepository)
        {
            _unitOfWork = unitOfWork;
            _SystemMailRepository = SystemMailRepository;

        }

        /// <summary>
        /// Without arguments, the unit of work and the repository share one new DatabaseFactory.
        /// </summary>
        public SystemMailService( )
        {
            IDatabaseFactory _databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(_databaseFactory);
            _SystemMailRepository = new SystemMailRepository(_databaseFactory);

        }

        #endregion

        #region Public Methods

        public IEnumerable<DTOSystemMail> GetAll()
        {
            return _SystemMailRepository.GetAll().Select(x => new DTOSystemMail
            {
                Body = x.Body,
                CreatedAt = x.CreatedAt,
                IdSystemMail = x.IdSystemMail,
                Recipients = x.Recipients,
                SendedAt = x.SendedAt,
                SubjectText = x.SubjectText,

            }
              );
        }

        /// <summary>
        /// Active here means not yet sent, that is, SendedAt is still null.
        /// </summary>
        public IEnumerable<DTOSystemMail> GetAllActives()
        {
            return _SystemMailRepository.GetMany(x => x.SendedAt == null).Select(x => new DTOSystemMail
            {
                Body = x.Body,
                CreatedAt = x.CreatedAt,
                IdSystemMail = x.IdSystemMail,
                Recipients = x.Recipients,
                SendedAt = x.SendedAt,
                SubjectText = x.SubjectText,

            }
             );
        }
        /// <summary>
        /// A null or empty term returns every mail, sent or not; otherwise a mail matches when
        /// Recipients or SubjectText contains the term, so "report" matches the subject "Weekly
        /// report". Unlike the other services, this search takes no sort arguments.
        /// </summary>
        public IEnumerable<DTOSystemMail> GetByTerm(string term)
        {
            return (string.IsNullOrEmpty(term)) ? _SystemMailRepository.GetAll()
                .Select(x => new DTOSystemMail
                {
                    Body = x.Body,
                    CreatedAt = x.CreatedAt,
                    IdSystemMail = x.IdSystemMail,
                    Recipients = x.Recipients,
                    SendedAt = x.SendedAt,
                    SubjectText = x.SubjectText,

                }
                ) : _SystemMailRepository.GetMany(x => x.Recipients.Contains(term) || x.SubjectText.ToString().Contains(term))
                .Select(x => new DTOSystemMail
                {
                    Body = x.Body,
                    CreatedAt = x.CreatedAt,
                    IdSystemMail = x.IdSystemMail,
                    Recipients = x.Recipients,
                    SendedAt = x.SendedAt,
                    SubjectText = x.SubjectText,

                }

                );
        }

        /// <summary>
        /// The fetched mail is read with no null check, so id must exist.
        /// </summary>
        public DTOSystemMail Get(int id)
        {
            var q = _SystemMailRepository.GetById(id);

            var or = new DTOSystemMail
            {
                Body = q.Body,
                CreatedAt = q.CreatedAt,
                IdSystemMail = q.IdSystemMail,
                Recipients = q.Recipients,
                SendedAt = q.SendedAt,
                SubjectText = q.SubjectText,

            };

            return or;
        }
        /// <summary>
        /// The entity copies every DTO field, including IdSystemMail and SendedAt. A mail added
        /// with SendedAt already set is therefore treated as sent, and Send skips it.
        /// </summary>
        public void Add(DTOSystemMail x)
        {
            var q = new SystemMail
            {
                Body = x.Body,
                CreatedAt = x.CreatedAt,
                IdSystemMail = x.IdSystemMail,
                Recipients = x.Recipients,
                SendedAt = x.SendedAt,
                SubjectText = x.SubjectText

            };
            _SystemMailRepository.Add(q);
            Save();
        }
        /// <summary>
        /// The row is removed through the repository rather than stamped with a disabled date.
        /// </summary>
        public void Delete(int id)
        {
            var SystemMail = _SystemMailRepository.GetById(id);
            _SystemMailRepository.Delete(SystemMail);
            Save();
            
        }

        /// <summary>
        /// Update receives a new entity built from the DTO, not one loaded by id, so the stored
        /// mail takes all six DTO values.
        /// </summary>
        public void Edit(DTOSystemMail x)
        {

            var q = new SystemMail
            {
                Body = x.Body,
                CreatedAt = x.CreatedAt,
                IdSystemMail = x.IdSystemMail,
                Recipients = x.Recipients,
                SendedAt = x.SendedAt,
                SubjectText = x.SubjectText,

            };
            _SystemMailRepository.Update(q);
            Save();
        }
        public void Save()
        {
            _unitOfWork.Commit();

        }
        #endregion

        #region More Methods

        /// <summary>
        /// A missing id, or a mail already stamped with SendedAt, makes the call do nothing.
        /// </summary>
        public void Send(int id)
        {
            var q = _SystemMailRepository.GetById(id);
            if (q == null)
            {
                return;
            }
            // Sending comes before stamping. If SendMail throws, SendedAt stays null and nothing
            // is saved, so the mail remains in GetAllActives and can be sent again.
            if (!q.SendedAt.HasValue)
            {
                Mail.SendMail(q.Recipients.ToString(), q.SubjectText, q.Body);
                q.SendedAt = DateTime.Now;
                _SystemMailRepository.Update(q);
                Save();
            }
        }
        #endregion
    }
}

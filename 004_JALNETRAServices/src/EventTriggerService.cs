/*
 * Manages event triggers: named, weighted, coloured entries that are listed, searched, added,
 * edited and disabled. Reads copy all twelve entity fields into DTOEventTrigger objects. The
 * default listing puts active-flagged rows first, then orders by DisplayOrder and then by Title.
 * Delete does not remove a row; it sets Active to "N" and records who disabled it and when. Every
 * write ends with Save, which commits the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.Domain.Entities;


using JALNETRA.Services;
using AutoMapper;
using JALNETRA.DataTransfer;

namespace JALNETRA.Services
{

    public class EventTriggerService : IEventTriggerService
    {
        #region Fields

        private readonly IEventTriggerRepository _EventTriggerRepository;
        private readonly IUnitOfWork _unitOfWork;


        #endregion Fields

        #region Ctor
        /// <summary>
        /// Takes the unit of work and the repository from the caller, so both must be supplied for
        /// the methods below to work.
        /// </summary>
        public EventTriggerService(IUnitOfWork unitOfWork, IEventTriggerRepository EventTriggerRepository)
        {
            this._unitOfWork = unitOfWork;
            _EventTriggerRepository = EventTriggerRepository;
        }

        public EventTriggerService()
        {
            // Without injection, the unit of work and the repository are built on one shared
            // DatabaseFactory, so Save commits what the repository staged.
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _EventTriggerRepository = new EventTriggerRepository(databaseFactory);
        }

        #endregion Ctor

        #region Public Methods

        public IEnumerable<DTOEventTrigger> GetAll()
        {
            var query = _EventTriggerRepository.GetAll().Select(x => new DTOEventTrigger
            {
                Id = x.Id,
                Title = x.Title,
                Description = x.Description,
                Weight = x.Weight,
                DisplayOrder = x.DisplayOrder,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                BgColor=x.BgColor,
                ChartBgColor=x.ChartBgColor
            });
            // Active is a string flag, so the descending sort is by text. A disabled row ("N")
            // comes after any flag that sorts above "N". Ties then go by DisplayOrder ascending
            // and then by Title alphabetically.
            return query.OrderByDescending(o => o.Active).ThenBy(d => d.DisplayOrder).ThenBy(t => t.Title);
        }

        public IEnumerable<DTOEventTrigger> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // An empty term returns every trigger. Otherwise a row matches if the term appears as
            // text in Id, Title, Description, Weight, DisplayOrder or Active. For example, term
            // "3" matches Id 13, Weight 30 or DisplayOrder 3, and term "N" also matches every
            // disabled row.
            var query= (String.IsNullOrEmpty(term) ? _EventTriggerRepository.GetAll() : _EventTriggerRepository.GetMany(x => x.Id.ToString().Contains(term) || x.Title.Contains(term) || x.Description.Contains(term) || x.Weight.ToString().Contains(term) || x.DisplayOrder.ToString().Contains(term) || x.Active.Contains(term)))
                                                                                .Select(x=> new DTOEventTrigger {
                                                                                   Id=x.Id, Title=x.Title,Description=x.Description, Weight=x.Weight,DisplayOrder=x.DisplayOrder, 
                                                                                    Active=x.Active,CreatedBy=x.CreatedBy,CreatedAt=x.CreatedAt,DisabledBy=x.DisabledBy,
                                                                                    DisabledAt=x.DisabledAt,BgColor=x.BgColor,ChartBgColor=x.ChartBgColor
                                                                                 });
            // An empty sortBy falls back to the same ordering GetAll uses; any other value is
            // passed to the string-keyed OrderBy overload with the direction flag.
            if (sortBy != "")
            {
                return query.OrderBy(sortBy, sortDirection);
            }
            else
            {
                return query.OrderByDescending(o => o.Active).ThenBy(d => d.DisplayOrder).ThenBy(t => t.Title);
            }

          
        }

        public DTOEventTrigger Get(int id)
        {
            // The entity is read field by field, which relies on GetById returning a row for this
            // id.
            var xmlDBEventStep = _EventTriggerRepository.GetById(id);
            DTOEventTrigger xmlEventStep = new DTOEventTrigger
            {
                Id = xmlDBEventStep.Id,
                Title = xmlDBEventStep.Title,
                Description = xmlDBEventStep.Description,
                Weight = xmlDBEventStep.Weight,
                DisplayOrder = xmlDBEventStep.DisplayOrder,
                Active = xmlDBEventStep.Active,
                CreatedBy = xmlDBEventStep.CreatedBy,
                CreatedAt = xmlDBEventStep.CreatedAt,
                DisabledBy = xmlDBEventStep.DisabledBy,
                DisabledAt = xmlDBEventStep.DisabledAt,
                BgColor = xmlDBEventStep.BgColor,
                ChartBgColor = xmlDBEventStep.ChartBgColor
            };

            return xmlEventStep;
        }
        public void Add(DTOEventTrigger x)
        {
            // All twelve fields, including Id, Active and the disabled fields, come straight from
            // the caller's DTO.
            EventTrigger xml = new EventTrigger
            {
                Id = x.Id,
                Title = x.Title,
                Description = x.Description,
                Weight = x.Weight,
                DisplayOrder = x.DisplayOrder,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                BgColor = x.BgColor,
                ChartBgColor = x.ChartBgColor
            };

            _EventTriggerRepository.Add(xml);
            Save();
        }

        /// <summary>
        /// This is a soft delete: the row stays stored and remains visible to GetAll and GetByTerm,
        /// where the default ordering moves it after rows whose flag sorts above "N".
        /// </summary>
        public void Delete(int id, string user)
        {
            var xml = _EventTriggerRepository.GetById(id);
            xml.Active = "N";
            xml.DisabledBy = user;
            // The timestamp uses the server's local clock, not UTC.
            xml.DisabledAt =DateTime.Now;
            _EventTriggerRepository.Update(xml);
            Save();
        }

        /// <summary>
        /// Edit overwrites every column from the DTO. An edit can therefore re-enable a disabled
        /// trigger, or clear DisabledBy and DisabledAt, if the DTO carries different values.
        /// </summary>
        public void Edit(DTOEventTrigger x)
        {
            EventTrigger xml = new EventTrigger
            {

                Id = x.Id,
                Title = x.Title,
                Description = x.Description,
                Weight = x.Weight,
                DisplayOrder = x.DisplayOrder,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt,
                BgColor = x.BgColor,
                ChartBgColor = x.ChartBgColor
            };

            _EventTriggerRepository.Update(xml);
            Save();
        }

        #endregion

        /// <summary>
        /// Commits the changes staged by Add, Delete or Edit; each of those calls it once as its
        /// last step.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}

/*
 * Maps MeetingStatus entities from the repository into DTOMeetingStatus objects for reads, and
 * maps DTOs back into entities for writes. Read methods return Select projections that are
 * enumerated only when the caller iterates them. Add, Edit and Delete stage a change through the
 * repository and then call Save, which commits through the unit of work. Delete keeps the row and
 * only flags it inactive, so GetAllActive and the default sort of GetByTerm both depend on the
 * Active values "Y" and "N".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Data;
using JALNETRA.DataTransfer;
using JALNETRA.DataTransfer.MeetingStatus;
using JALNETRA.Domain.Entities;
using Newtonsoft.Json;

namespace JALNETRA.Services
{
    public class MeetingStatusService : IMeetingStatusService
    {
        #region Dependency Injection Constructor

        /// <summary>
        /// Holds the repository that Add, Edit and Delete stage changes through; those changes are
        /// committed only by the Save that each of them calls afterwards.
        /// </summary>
        private readonly IMeetingStatusRepository _MeetingStatusRepository;
        private readonly IUnitOfWork _unitOfWork;

        public MeetingStatusService(IUnitOfWork unitOfWork, IMeetingStatusRepository MeetingStatusRepository)
        {
            _unitOfWork = unitOfWork;
            _MeetingStatusRepository = MeetingStatusRepository;
        }

        // Simple Injector Dependency Inversion Principles (object created int constructor do not know scope))
        public MeetingStatusService()
        {
            // One factory instance is passed to both the unit of work and the repository, so the
            // two work from the same factory rather than separate ones.
            IDatabaseFactory dbFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(dbFactory);
            _MeetingStatusRepository = new MeetingStatusRepository(dbFactory);
        }
        #endregion

        // GetAll => return all Data from db
        public IEnumerable<DTOMeetingStatus> GetAll()
        {
            // The result is not materialised with ToList, so the projection runs each time the
            // caller enumerates it.
            var query = _MeetingStatusRepository.GetAll().Select(x => new DTOMeetingStatus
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

            });
            return query;
        }
        // GetAllActive => return all active Data from db
        public IEnumerable<DTOMeetingStatus> GetAllActive()
        {
            // Only rows whose Active flag is exactly "Y" are returned; rows that Delete has set to
            // "N" are left out here but still appear in GetAll.
            var query = _MeetingStatusRepository.GetMany(g => g.Active == "Y").Select(x => new DTOMeetingStatus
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

            });
            return query;
        }

        /// <summary>
        /// Get all  data from db by filter term
        /// </summary>
        /// <param name="term"></param>
        /// <returns></returns>
        public IEnumerable<DTOMeetingStatus> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            //Get All 
            var query = (string.IsNullOrEmpty(term)
                ? _MeetingStatusRepository.GetAll()
                : _MeetingStatusRepository.GetMany(x => x.Id.ToString().Contains(term) || x.Title.Contains(term) || x.Description.Contains(term) || x.Weight.ToString().Contains(term) || x.DisplayOrder.ToString().Contains(term) || x.Active.Contains(term))).Select(x => new DTOMeetingStatus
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
                });

            // A null or empty term returns every row; otherwise a row matches when the term is a
            // substring of Title, Description or Active, or of Id, Weight or DisplayOrder written
            // as text, so term "1" matches Id 12 or DisplayOrder 10. sortBy is compared only with
            // the empty string, so a null sortBy also takes the first branch.
            if (sortBy != "")
            {
                // sortBy and sortDirection are passed unchanged to an OrderBy overload that takes
                // a member name and a bool.
                return query.OrderBy(sortBy, sortDirection);
            }
            else
            {
                // The default order puts "Y" before "N" because descending string order ranks "Y"
                // above "N", then sorts by DisplayOrder ascending; rows (N,1), (Y,3), (Y,2) come
                // out as (Y,2), (Y,3), (N,1).
                return query.OrderByDescending(o => o.Active).ThenBy(t => t.DisplayOrder);
            }

        }

        /// <summary>
        /// Get one data row from db
        /// </summary>
        /// <param name="id">row id=int</param>
        /// <returns></returns>
        public DTOMeetingStatus Get(int id)
        {
            // The mapping below reads the returned entity directly, so id must identify an
            // existing row.
            var MeetingStatus = _MeetingStatusRepository.GetById(id);

            var query = new DTOMeetingStatus
            {
                Id = MeetingStatus.Id,
                Title = MeetingStatus.Title,
                Description = MeetingStatus.Description,
                Weight = MeetingStatus.Weight,
                DisplayOrder = MeetingStatus.DisplayOrder,
                Active = MeetingStatus.Active,
                CreatedBy = MeetingStatus.CreatedBy,
                CreatedAt = MeetingStatus.CreatedAt,
                DisabledBy = MeetingStatus.DisabledBy,
                DisabledAt = MeetingStatus.DisabledAt,
                BgColor = MeetingStatus.BgColor,
                ChartBgColor = MeetingStatus.ChartBgColor
            };
            return query;
        }

        /// <summary>
        /// Insert row in db
        /// </summary>
        /// <param name="dtoMeetingStatus"></param>
        public void Add(DTOMeetingStatus dtoMeetingStatus)
        {
            // Every DTO value, including Id, CreatedBy and CreatedAt, is copied as given and none
            // is defaulted here, so the caller supplies the audit values.
            var MeetingStatus = new MeetingStatus
            {
                Id = dtoMeetingStatus.Id,
                Title = dtoMeetingStatus.Title,
                Description = dtoMeetingStatus.Description,
                Weight = dtoMeetingStatus.Weight,
                DisplayOrder = dtoMeetingStatus.DisplayOrder,
                Active = dtoMeetingStatus.Active,
                CreatedBy = dtoMeetingStatus.CreatedBy,
                CreatedAt = dtoMeetingStatus.CreatedAt,
                DisabledBy = dtoMeetingStatus.DisabledBy,
                DisabledAt = dtoMeetingStatus.DisabledAt,
                BgColor = dtoMeetingStatus.BgColor,
                ChartBgColor = dtoMeetingStatus.ChartBgColor
            };

            _MeetingStatusRepository.Add(MeetingStatus);
            Save();
        }

        /// <summary>
        /// Delete row in Db
        /// </summary>
        /// <param name="id"></param>
        /// <param name="user"></param>
        public void Delete(int id, string user)
        {
            // As in Get, the entity is used without a check, so id must identify an existing row.
            var MeetingStatus = _MeetingStatusRepository.GetById(id);
            // This is a soft delete: the row stays, and DisabledAt records local time from
            // DateTime.Now.
            MeetingStatus.Active = "N";
            MeetingStatus.DisabledBy = user;
            MeetingStatus.DisabledAt = DateTime.Now;
            _MeetingStatusRepository.Update(MeetingStatus);
            Save();
        }

        /// <summary>
        /// Update row in db
        /// </summary>
        /// <param name="dtoMeetingStatus"></param>
        public void Edit(DTOMeetingStatus dtoMeetingStatus)
        {
            // A fresh entity is built from the DTO instead of the stored row being loaded, so
            // every value Update receives, the audit fields included, comes from the caller.
            var MeetingStatus = new MeetingStatus
            {
                Id = dtoMeetingStatus.Id,
                Title = dtoMeetingStatus.Title,
                Description = dtoMeetingStatus.Description,
                Weight = dtoMeetingStatus.Weight,
                DisplayOrder = dtoMeetingStatus.DisplayOrder,
                Active = dtoMeetingStatus.Active,
                CreatedBy = dtoMeetingStatus.CreatedBy,
                CreatedAt = dtoMeetingStatus.CreatedAt,
                DisabledBy = dtoMeetingStatus.DisabledBy,
                DisabledAt = dtoMeetingStatus.DisabledAt,
                BgColor = dtoMeetingStatus.BgColor,
                ChartBgColor = dtoMeetingStatus.ChartBgColor
            };
            _MeetingStatusRepository.Update(MeetingStatus);
            Save();
        }

        /// <summary>
        /// Save commited rows=> save to db
        /// </summary>
        public void Save()
        {
            // Commit is the only place this class persists changes; Add, Edit and Delete each call
            // Save right after staging their change.
            _unitOfWork.Commit();
        }
    }
}

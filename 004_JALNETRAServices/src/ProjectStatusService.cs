/*
 * Serves project status records to callers as DTOs and writes changes back through a repository
 * and a unit of work. Reads map entities with AutoMapper and put active rows first.
 * GetAllProjectStatus keeps a trimmed, active-only list in the system cache under one fixed key.
 * Add, Edit and Delete each change the repository, commit through Save, then call Clear to drop
 * that cached list, so the next GetAllProjectStatus call rebuilds it from committed data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.ProjectStatus;
using JALNETRA.Domain.Entities;
using System.ServiceModel;
using AutoMapper;
using JALNETRA.Services.Mappings;
using System.ServiceModel.Activation;
using JALNETRA.Services.Cache;

namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives every service call a fresh instance, so the repository and unit of work fields
    /// are not shared between calls.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]

    public class ProjectStatusService : IProjectStatusService
    {
        private readonly IProjectStatusRepository _ProjectStatusRepository;
        private readonly IUnitOfWork _unitOfWork;

        public ProjectStatusService(IUnitOfWork unitOfWork, IProjectStatusRepository ProjectStatusRepository)
        {
            _unitOfWork = unitOfWork;
            _ProjectStatusRepository = ProjectStatusRepository;
        }

        public ProjectStatusService()
        {
            // The unit of work and the repository are built on this one DatabaseFactory instance.
            var _databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(_databaseFactory);
            _ProjectStatusRepository = new ProjectStatusRepository(_databaseFactory);
        }

        public IEnumerable<DTOProjectStatus> GetAll()
        {
            // Active holds Y or N, so the descending sort lists Y rows before N rows, and each
            // group is then ordered by Title.
            var query = Mapper.Map<IEnumerable<DTOProjectStatus>>
                (   _ProjectStatusRepository
                    .GetAll().OrderByDescending(a => a.Active)
                    .ThenBy(t => t.Title)
                );
            return query;
        }


        public IEnumerable<DTOProjectStatus> GetAllActive()
        {
            var query = Mapper.Map<IEnumerable<DTOProjectStatus>>
                (_ProjectStatusRepository
                    .GetMany(g => g.Active == "Y").OrderByDescending(a => a.Active)
                    .ThenBy(t => t.Title)
                );
            return query;
        }


        public IEnumerable<DTOProjectStatus> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns every record. Otherwise a record matches if the term
            // appears in any listed field, with numbers compared as text, so term 1 matches Id 12,
            // Weight 10 or DisplayOrder 1.
            var q = Mapper.Map<IEnumerable<DTOProjectStatus>>(
                string.IsNullOrEmpty(term) ? _ProjectStatusRepository.GetAll() :
                _ProjectStatusRepository.GetMany(x => x.Id.ToString().Contains(term) ||
                x.Title.Contains(term) || x.Description.Contains(term) ||
                x.Weight.ToString().Contains(term) ||
                x.DisplayOrder.ToString().Contains(term) ||
                x.Active.Contains(term)));             
            // Any sortBy other than the empty string goes to the string-based OrderBy extension.
            // Without one, rows sort active first, then by DisplayOrder, then by Title.
            if (sortBy != "")
                return q.OrderBy(sortBy, sortDirection);          
            
            return q.OrderByDescending(a => a.Active)
                .ThenBy(d => d.DisplayOrder).ThenBy(t => t.Title);
        }

        public DTOProjectStatus Get(int id)
        {
            return Mapper.Map<DTOProjectStatus>(_ProjectStatusRepository.GetById(id));            
        }

        public void Add(DTOProjectStatus dtoProjectStatus)
        {
            
            var ProjectStatus = new ProjectStatus();
            ProjectStatus = Mapper.Map<ProjectStatus>(dtoProjectStatus);

            _ProjectStatusRepository.Add(ProjectStatus);
            Save();
            Clear();
        }


        public void Delete(int id, string user)
        {
            var ProjectStatus = _ProjectStatusRepository.GetById(id);
            // The row is kept rather than removed: it is marked N with the disabling user and
            // local time, so GetAll still returns it after the active rows.
            ProjectStatus.Active = "N";
            ProjectStatus.DisabledBy = user;
            ProjectStatus.DisabledAt = DateTime.Now;
            _ProjectStatusRepository.Update(ProjectStatus);
            
            // Clear runs only after Commit returns, so a commit that throws leaves the cached list
            // as it was.
            Save();
            Clear();
        }

        public void Edit(DTOProjectStatus dtoProjectStatus)
        {
            // The entity is built from the DTO, not loaded from the repository, so the Id and
            // every mapped value come from the caller.
            var ProjectStatus = new ProjectStatus();
            ProjectStatus = Mapper.Map<ProjectStatus>(dtoProjectStatus);

            _ProjectStatusRepository.Update(ProjectStatus);
            Save();
                        Clear();
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }


        public IEnumerable<DTOProjectStatus> GetAllProjectStatus()
        {
            var cacheKey = string.Format("com.dorlatra.jalnetra.{0}", "ProjectStatus");

            return CacheFactory.CreateNewSystemCache().GetOrSet(cacheKey, () =>
            {
                // Only the colour fields, Id and Title are filled, ordered by DisplayOrder, unlike
                // GetAllActive, which maps full DTOs ordered by Title.
                var query = _ProjectStatusRepository.GetMany(x => x.Active == "Y").OrderBy(o => o.DisplayOrder).Select(x => new DTOProjectStatus
                {
                    ChartBgColor = x.ChartBgColor,
                    BgColor = x.BgColor,
                    Id = x.Id,
                    Title = x.Title
                });

                return query;
            });
        }
        private void Clear()
        {
            // This key must match the one built in GetAllProjectStatus, or writes would stop
            // clearing the cached list.
            var cacheKey = string.Format("com.dorlatra.jalnetra.{0}", "ProjectStatus");
            CacheFactory.CreateNewSystemCache().Remove(cacheKey);
        }

    }
}

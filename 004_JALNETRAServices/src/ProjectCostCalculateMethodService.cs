/*
 * Maintains cost calculation methods as a per-call WCF service; deleting a method sets its Active
 * flag to "N" and keeps the row, and only "Y" rows count as active. Listings put active rows first
 * and then order by title, and GetByTerm searches the id, title, description and flag text. Add,
 * Edit and Delete each commit through the unit of work and then drop the cached active list, so
 * the next GetAllProjectCostCalculateMethod call reloads it from the repository. Most methods copy
 * fields by hand; GetAll and GetAllActive use the AutoMapper maps set up by
 * AutomapServiceBehavior.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using JALNETRA.DataTransfer.ProjectCostCalculateMethod;
using JALNETRA.Data.Repositories;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.ServiceModel.Activation;
using JALNETRA.Services.Mappings;
using AutoMapper.QueryableExtensions;
using AutoMapper;
using System.Security.Cryptography;
using JALNETRA.Data;
using System.Linq.Expressions;
using System;
using JALNETRA.Services.Cache;

namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectCostCalculateMethodService : IProjectCostCalculateMethodService
    {
        private readonly IProjectCostCalcMethodRepository _ProjectCostCalculateMethodRepository;
        private readonly IUnitOfWork _unitOfWork;

        public ProjectCostCalculateMethodService(IUnitOfWork unitOfWork, IProjectCostCalcMethodRepository ProjectCostCalculateMethodRepository)
        {
            this._unitOfWork = unitOfWork;
            this._ProjectCostCalculateMethodRepository = ProjectCostCalculateMethodRepository;
        }

        public ProjectCostCalculateMethodService()
        {
            IDatabaseFactory df = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(df);
            this._ProjectCostCalculateMethodRepository = new JALNETRA.Data.Repositories.ProjectCostCalcMethodRepository(df);
        }

        public IEnumerable<DTOProjectCostCalculateMethod> GetAll()
        {
            // Sorting the string flag in descending order puts "Y" before "N", because Y sorts
            // after N; ThenBy then orders each group by title.
            return AutoMapper.Mapper.Map<IEnumerable<DTOProjectCostCalculateMethod>>(_ProjectCostCalculateMethodRepository.GetAll().OrderByDescending(a => a.Active).ThenBy(t => t.Title));
        }

        public IEnumerable<DTOProjectCostCalculateMethod> GetAllActive()
        {
            // Only rows whose flag is exactly "Y" are returned, ordered by title.
            return AutoMapper.Mapper.Map<IEnumerable<DTOProjectCostCalculateMethod>>(_ProjectCostCalculateMethodRepository.GetMany(g => g.Active == "Y").OrderByDescending(a => a.Active).ThenBy(t => t.Title));
        }

        public IEnumerable<DTOProjectCostCalculateMethod> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A non-empty term matches as a substring of the id's digits, the title, the
            // description or the flag; for example, term "1" matches ids 1, 10 and 21.
            var result = (string.IsNullOrEmpty(term) ? _ProjectCostCalculateMethodRepository.GetAll()
                : _ProjectCostCalculateMethodRepository.GetMany(x => x.Id.ToString().Contains(term) || x.Title.Contains(term) || x.Description.Contains(term) || x.Active.Contains(term)))
                .Select(x => new DTOProjectCostCalculateMethod
                {
                    Active = x.Active,
                    BgColor = x.BgColor,
                    ChartBgColor = x.ChartBgColor,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    Id = x.Id,
                    Title = x.Title
                });
            // A sort given by the caller replaces the default; with none, active rows come first
            // and each group is ordered by title.
            if (sortBy != "")
            {
                return result.OrderBy(sortBy, sortDirection);
            }
            return result.OrderByDescending(a => a.Active).ThenBy(t => t.Title);
        }

        public DTOProjectCostCalculateMethod Get(int id)
        {
            var result = _ProjectCostCalculateMethodRepository.GetById(id);
            return new DTOProjectCostCalculateMethod
            {
                Active = result.Active,
                BgColor = result.BgColor,
                ChartBgColor = result.ChartBgColor,
                CreatedAt = result.CreatedAt,
                CreatedBy = result.CreatedBy,
                Description = result.Description,
                DisabledAt = result.DisabledAt,
                DisabledBy = result.DisabledBy,
                Id = result.Id,
                Title = result.Title
            };
        }
        /// <summary>
        /// Id and the created and disabled fields come from the DTO unchanged; the server stamps
        /// nothing here.
        /// </summary>
        public void Add(DTOProjectCostCalculateMethod dtoProjectCostCalculateMethod)
        {
            var projectCostCalculateMethod = new ProjectCostCalcMethod
            {
                Active = dtoProjectCostCalculateMethod.Active,
                BgColor = dtoProjectCostCalculateMethod.BgColor,
                ChartBgColor = dtoProjectCostCalculateMethod.ChartBgColor,
                CreatedAt = dtoProjectCostCalculateMethod.CreatedAt,
                CreatedBy = dtoProjectCostCalculateMethod.CreatedBy,
                Description = dtoProjectCostCalculateMethod.Description,
                DisabledAt = dtoProjectCostCalculateMethod.DisabledAt,
                DisabledBy = dtoProjectCostCalculateMethod.DisabledBy,
                Id = dtoProjectCostCalculateMethod.Id,
                Title = dtoProjectCostCalculateMethod.Title
            };
            _ProjectCostCalculateMethodRepository.Add(projectCostCalculateMethod);
            Save();
            Clear();
        }
        /// <summary>
        /// Soft delete: the row stays, marked "N" with the user and the server's local time, so
        /// GetAllActive and the cached list leave it out while GetAll still shows it.
        /// </summary>
        public void Delete(int id, string user)
        {
            var dtb = _ProjectCostCalculateMethodRepository.GetById(id);
            dtb.Active = "N";
            dtb.DisabledBy = user;
            dtb.DisabledAt = DateTime.Now;
            _ProjectCostCalculateMethodRepository.Update(dtb);
            Save();
            Clear();
        }
        /// <summary>
        /// Replaces every column with the DTO's values, the created and disabled fields included,
        /// so the DTO must carry the full record.
        /// </summary>
        public void Edit(DTOProjectCostCalculateMethod dtoProjectCostCalculateMethod)
        {
            var projectCostCalculateMethod = new ProjectCostCalcMethod
            {
                Active = dtoProjectCostCalculateMethod.Active,
                BgColor = dtoProjectCostCalculateMethod.BgColor,
                ChartBgColor = dtoProjectCostCalculateMethod.ChartBgColor,
                CreatedAt = dtoProjectCostCalculateMethod.CreatedAt,
                CreatedBy = dtoProjectCostCalculateMethod.CreatedBy,
                Description = dtoProjectCostCalculateMethod.Description,
                DisabledAt = dtoProjectCostCalculateMethod.DisabledAt,
                DisabledBy = dtoProjectCostCalculateMethod.DisabledBy,
                Id = dtoProjectCostCalculateMethod.Id,
                Title = dtoProjectCostCalculateMethod.Title
            };
            _ProjectCostCalculateMethodRepository.Update(projectCostCalculateMethod);
            Save();
            // Clear runs after Save, so the cached list is dropped only once the change has been
            // committed and the next cached read picks it up.
            Clear();
        }
        public void Save()
        {
            _unitOfWork.Commit();
        }

        #region ProjectCostCalculateMethod Cache

        /// <summary>
        /// Get all active methods, cached.
        /// </summary>
        public IEnumerable<DTOProjectCostCalculateMethod> GetAllProjectCostCalculateMethod()
        {
            // GetOrSet returns the value cached under this key, or runs the factory and stores its
            // result. The factory fills only colours, id and title, so the cached DTOs lack
            // description, flag and audit fields.
            return CacheFactory.CreateNewSystemCache().GetOrSet(
                    string.Format("com.dorlatra.jalnetra.{0}", "ProjectCostCalculateMethod"),
                     () => _ProjectCostCalculateMethodRepository.GetMany(x=>x.Active == "Y")
                         .Select(x => new DTOProjectCostCalculateMethod
                         {
                             ChartBgColor = x.ChartBgColor,
                             BgColor = x.BgColor,
                             Id = x.Id,
                             Title = x.Title
                         }));
        }

        /// <summary>
        /// Builds the key with the same String.Format call as GetAllProjectCostCalculateMethod; the
        /// two strings must stay identical, or Remove misses the cached entry.
        /// </summary>
        private void Clear()
        {
            CacheFactory.CreateNewSystemCache().Remove(string.Format("com.dorlatra.jalnetra.{0}", "ProjectCostCalculateMethod"));
        }

        #endregion ProjectCostCalculateMethod
    }
}

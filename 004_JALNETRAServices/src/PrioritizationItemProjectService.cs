/*
 * Serves the links between prioritization items and projects over WCF. The read methods build
 * DTOPrioritizationItemProject objects by hand with the same field list, taking ProjectName from
 * the linked Project's Title. Add and Edit go the other way and use AutoMapper to turn incoming
 * DTOs into entities. Each write stages its change on the repository and then calls Save to commit
 * the unit of work.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using JALNETRA.DataTransfer.PrioritizationItemProject;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Collections.Generic;

using System;
using System.Linq;
using AutoMapper;
using AutoMapper.QueryableExtensions;

using JALNETRA.Data;


namespace JALNETRA.Services
{
    /// <summary>
    /// No ServiceBehavior attribute is set on this class, so WCF's default instancing and
    /// concurrency settings apply.
    /// </summary>
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PrioritizationItemProjectService : IPrioritizationItemProjectService
    {
        private readonly IPrioritizationItemProjectRepository _PrioritizationItemProjectRepository;
        private readonly IUnitOfWork _unitOfWork;

        public PrioritizationItemProjectService(IUnitOfWork unitOfWork, IPrioritizationItemProjectRepository PrioritizationItemProjectRepository)
        {
            _unitOfWork = unitOfWork;
            _PrioritizationItemProjectRepository = PrioritizationItemProjectRepository;
        }

        /// <summary>
        /// Both the unit of work and the repository are built from the same new DatabaseFactory, so
        /// they share one factory.
        /// </summary>
        public PrioritizationItemProjectService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _PrioritizationItemProjectRepository = new PrioritizationItemProjectRepository(databaseFactory);
        }

        public IEnumerable<DTOPrioritizationItemProject> GetAll()
        {
            // Returns every link with no filter and no explicit ordering; ProjectName is read
            // through the Project navigation property.
            return _PrioritizationItemProjectRepository.GetAll().Select(x => new DTOPrioritizationItemProject()
            {
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                PrioritizationItemId = x.PrioritizationItemId,
                ProjectId = x.ProjectId,
                ProjectName = x.Project.Title,
            });
        }


        /// <summary>
        /// Returns only the project links whose PrioritizationItemId equals the argument, in the
        /// order the repository gives them.
        /// </summary>
        public IEnumerable<DTOPrioritizationItemProject> GetByDemandItemsId(int PrioritizationItemId)
        {
            return _PrioritizationItemProjectRepository.GetMany(p => p.PrioritizationItemId == PrioritizationItemId).Select(x => new DTOPrioritizationItemProject()
            {
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                PrioritizationItemId = x.PrioritizationItemId,
                ProjectId = x.ProjectId,
                ProjectName = x.Project.Title,
            });
        }

        public IEnumerable<DTOPrioritizationItemProject> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            IEnumerable<DTOPrioritizationItemProject> PrioritizationItemProjects;


            // A null or empty term returns all links. Otherwise a link matches when its
            // PrioritizationItemId as text equals the term exactly, or its project title contains
            // the term. For example, term "12" matches item 12 but not item 112, yet it matches a
            // project titled "Phase 12".
            if (String.IsNullOrEmpty(term))
                PrioritizationItemProjects = _PrioritizationItemProjectRepository.GetAll().Select(x => new DTOPrioritizationItemProject()
                {
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    PrioritizationItemId = x.PrioritizationItemId,
                    ProjectId = x.ProjectId,
                    ProjectName = x.Project.Title,
                });
            else
                PrioritizationItemProjects = _PrioritizationItemProjectRepository.GetMany(x => x.PrioritizationItemId.ToString().Equals(term) || x.Project.Title.Contains(term)).Select(x => new DTOPrioritizationItemProject()
                {
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    PrioritizationItemId = x.PrioritizationItemId,
                    ProjectId = x.ProjectId,
                    ProjectName = x.Project.Title,
                });

            // With an empty sortBy, the links come back oldest first by CreatedAt; any other value
            // goes to the string-named OrderBy with the given direction.
            if (sortBy != "")
                return PrioritizationItemProjects.OrderBy(sortBy, sortDirection);
            else
                return PrioritizationItemProjects.OrderBy(x => x.CreatedAt);
        }

        /// <summary>
        /// Looks the link up by its two-part key of prioritization item and project, then copies
        /// the same fields the list methods use.
        /// </summary>
        public DTOPrioritizationItemProject Get(int PrioritizationItemId, int ProjectId)
        {
            PrioritizationItemProject _DBPrioritizationItemProject = _PrioritizationItemProjectRepository.GetById(PrioritizationItemId,ProjectId );
            return new DTOPrioritizationItemProject()
            {
                CreatedAt = _DBPrioritizationItemProject.CreatedAt,
                CreatedBy = _DBPrioritizationItemProject.CreatedBy,
                PrioritizationItemId = _DBPrioritizationItemProject.PrioritizationItemId,
                ProjectId = _DBPrioritizationItemProject.ProjectId,
                ProjectName = _DBPrioritizationItemProject.Project.Title,
            };
        }

        /// <summary>
        /// AutoMapper builds the entity from the DTO, and the entity is added and committed in the
        /// same call.
        /// </summary>
        public void Add(DTOPrioritizationItemProject dtoPrioritizationItemProject)
        {
            PrioritizationItemProject _PrioritizationItemProject = new PrioritizationItemProject();
            _PrioritizationItemProject = Mapper.Map<PrioritizationItemProject>(dtoPrioritizationItemProject);
            _PrioritizationItemProjectRepository.Add(_PrioritizationItemProject);
            Save();
        }

        public void Delete(int id, string user)
        {
        }

        /// <summary>
        /// Update receives an entity built entirely from the DTO, so the stored link takes the
        /// DTO's value for every mapped property.
        /// </summary>
        public void Edit(DTOPrioritizationItemProject dtoPrioritizationItemProject)
        {
            PrioritizationItemProject _PrioritizationItemProject = new PrioritizationItemProject();
            _PrioritizationItemProject = Mapper.Map<PrioritizationItemProject>(dtoPrioritizationItemProject);
            _PrioritizationItemProjectRepository.Update(_PrioritizationItemProject);
            Save();
        }

        /// <summary>
        /// Commits the pending changes held by the unit of work; Add and Edit call it right after
        /// staging their change.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}

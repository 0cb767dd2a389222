/*
 * Runs a per-call WCF service that lists, reads, stores, edits and archives files attached to
 * projects, turning repository rows into DTOProjectFile objects and back. Listing and single-file
 * reads use the repository's without-binary queries, so file content is loaded only by
 * GetFileWithBinary, DeleteFile and EditFile. Each write method stages its change on the
 * repositories and ends with Save, which commits the unit of work. Both constructors build the
 * file repositories on the same database factory as that unit of work. Deleting copies the row
 * into the closed-file repository and removes the original before that one commit.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using JALNETRA.Common;
using JALNETRA.Common.Log;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.Project;
using JALNETRA.Domain;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Base;
using JALNETRA.Services.Mappings;
#endregion

namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives every request a fresh instance with its own unit of work and repositories, so
    /// the Multiple concurrency mode never has two calls sharing these fields.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectFileService : ServiceBase, IProjectFileService
    {
        private readonly IProjectRepository _ProjectRepository;
        /// <summary>
        /// Serves both the full entity through GetById and lighter rows without file content
        /// through GetWithoutBinary and GetManyWithoutBinary.
        /// </summary>
        private readonly IProjectFileRepository _ProjectFileRepository;
        private readonly IClosedProjectFileRepository _ClosedProjectFileRepository;
        private readonly IUnitOfWork _unitOfWork;
        private LogManager _log = new LogManager();

        /// <summary>
        /// Only the unit of work and project repository are supplied here; the file and closed-file
        /// repositories are built on the unit of work's factory, so Save commits what they change.
        /// </summary>
        public ProjectFileService(IUnitOfWork unitOfWork, IProjectRepository ProjectRepository)
        {
            this._unitOfWork = unitOfWork;
            this._ProjectRepository = ProjectRepository;
            IDatabaseFactory dbFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._ProjectFileRepository = new ProjectFileRepository(dbFactory);
            this._ClosedProjectFileRepository = new ClosedProjectFileRepository(dbFactory);
        }
        /// <summary>
        /// Creates one DatabaseFactory and hands it to the unit of work and all three repositories,
        /// so they share it when no dependencies are injected.
        /// </summary>
        public ProjectFileService()
        {
            var dbFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(dbFactory);
            this._ProjectRepository = new ProjectRepository(dbFactory);
            this._ProjectFileRepository = new ProjectFileRepository(dbFactory);
            this._ClosedProjectFileRepository = new ClosedProjectFileRepository(dbFactory);
        }

       
        

        /// <summary>
        /// Commits everything staged since the last commit; AddFile, DeleteFile and EditFile each
        /// call it last, so each one is a single commit.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
        public IEnumerable<DTOProjectFile> GetFileByProjectId(int projectId, string sortBy, bool sortDirection)
        {
            // The DTOs carry neither FileObject nor ProjectId, so a caller that needs a file's
            // bytes must fetch it with GetFileWithBinary.
            var projectFile = _ProjectFileRepository.GetManyWithoutBinary(x => x.ProjectId == projectId).Select(x => new DTOProjectFile()
            {
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Name = x.Name,
                Id = x.Id,
                OrderBy = x.OrderBy,
                MimeType = x.MimeType,
                FileName = x.FileName,
            });

            // An empty sortBy keeps the repository's order; any other value, such as "Name", is
            // passed with sortDirection to the OrderBy overload that takes a column name.
            if (sortBy != "")
            {
                return projectFile.OrderBy(sortBy, sortDirection);
            }

            return projectFile;
        }

        /// <summary>
        /// Reads the row without its content; ProjectId and FileObject stay unset in the returned
        /// DTO.
        /// </summary>
        public DTOProjectFile GetFile(int id)
        {
            FileWithoutBinary projectFile = _ProjectFileRepository.GetWithoutBinary(id);

            return new DTOProjectFile()
            {
                CreatedAt = projectFile.CreatedAt,
                CreatedBy = projectFile.CreatedBy,
                Description = projectFile.Description,
                DisabledAt = projectFile.DisabledAt,
                DisabledBy = projectFile.DisabledBy,
                Name = projectFile.Name,
                Id = projectFile.Id,
                OrderBy = projectFile.OrderBy,
                MimeType = projectFile.MimeType,
                FileName = projectFile.FileName,
            };
        }

        /// <summary>
        /// Loads the full entity so that, unlike GetFile, the DTO also carries FileObject and
        /// ProjectId.
        /// </summary>
        public DTOProjectFile GetFileWithBinary(int id)
        {
            ProjectFile projectFile = _ProjectFileRepository.GetById(id);

            return new DTOProjectFile()
            {
                CreatedAt = projectFile.CreatedAt,
                CreatedBy = projectFile.CreatedBy,
                Description = projectFile.Description,
                DisabledAt = projectFile.DisabledAt,
                DisabledBy = projectFile.DisabledBy,
                Name = projectFile.Name,
                Id = projectFile.Id,
                FileObject = projectFile.FileObject,
                OrderBy = projectFile.OrderBy,
                ProjectId = projectFile.ProjectId,
                MimeType = projectFile.MimeType,
                FileName = projectFile.FileName,
            };
        }
        /// <summary>
        /// Every DTO field, Id included, is copied into the new entity before it is added and
        /// committed.
        /// </summary>
        public void AddFile(DTOProjectFile x)
        {
            ProjectFile projectFile = new ProjectFile()
            {
                ProjectId = x.ProjectId,
                OrderBy = x.OrderBy,
                FileObject = x.FileObject,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Id = x.Id,
                Name = x.Name,
                MimeType = x.MimeType,
                FileName = x.FileName,
            };

            _ProjectFileRepository.Add(projectFile);
            Save();
        }

        public void DeleteFile(int id)
        {
            ProjectFile projectfile = _ProjectFileRepository.GetById(id);
            // The whole row, Id and content included, is copied into a ClosedProjectFile; the add
            // and the delete are both staged before the single Save, so one commit carries both.
            var closedProjectfile = new ClosedProjectFile()
            {
                CreatedAt = projectfile.CreatedAt,
                CreatedBy = projectfile.CreatedBy,
                Description = projectfile.Description,
                DisabledAt = projectfile.DisabledAt,
                DisabledBy = projectfile.DisabledBy,
                FileName = projectfile.FileName,
                FileObject = projectfile.FileObject,
                MimeType = projectfile.MimeType,
                Name = projectfile.Name,
                OrderBy = projectfile.OrderBy,
                Id = projectfile.Id,
                ProjectId = projectfile.ProjectId,
            };
            _ClosedProjectFileRepository.Add(closedProjectfile);
            _ProjectFileRepository.Delete(projectfile);
            Save();
        }

        public void EditFile(DTOProjectFile x)
        {
            // Loads the stored row and changes only the fields set below, so the created and
            // disabled stamps keep their stored values.
            ProjectFile projectfile = _ProjectFileRepository.GetById((long)x.Id);

            projectfile.OrderBy = x.OrderBy;
            projectfile.Description = x.Description;
            projectfile.Name = x.Name;
            // A null FileObject makes this a metadata-only edit: the stored content, MimeType and
            // FileName are kept, so a rename need not resend the file.
            if (x.FileObject != null)
            {
                projectfile.FileObject = x.FileObject;
                projectfile.MimeType = x.MimeType;
                projectfile.FileName = x.FileName;
            }

            _ProjectFileRepository.Update(projectfile);
            Save();
        }

    }


}

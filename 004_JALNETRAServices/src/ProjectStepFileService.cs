/*
 * Manages files attached to project steps as a per-call WCF service, keeping binary content out of
 * reads unless it is asked for. Listing and single reads go through repository methods that skip
 * the binary, while GetFileWithBinary loads the full entity including FileObject. Deleting a file
 * first copies it, binary and Id included, into the closed-file repository and then removes the
 * live row, with both changes committed by one Save. Editing loads the stored row and overwrites
 * only the descriptive fields, plus the binary, MIME type and file name when new content is
 * supplied. Both repositories and the unit of work sit on one database factory, so a single Commit
 * covers them.
 */
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Data;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Infrastructure;
using System.ServiceModel;
using JALNETRA.Services.Mappings;
using JALNETRA.DataTransfer.ProjectStep;
using System.ServiceModel.Activation;

namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectStepFileService : IProjectStepFileService
    {
        private readonly IProjectStepFileRepository _ProjectStepFileRepository;
        private readonly IClosedProjectStepFileRepository _ClosedProjectStepFileRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Both repositories are built on the factory taken from the supplied unit of work, which
        /// is what lets DeleteFile's archive insert and delete go out in the same Commit.
        /// </summary>
        public ProjectStepFileService(IUnitOfWork unitOfWork, IProjectStepRepository ProjectStepRepository)
        {
            this._unitOfWork = unitOfWork;
            IDatabaseFactory _databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._ProjectStepFileRepository = new ProjectStepFileRepository(_databaseFactory);
            this._ClosedProjectStepFileRepository = new ClosedProjectStepFileRepository(_databaseFactory);
        }
        public ProjectStepFileService()
        {
            IDatabaseFactory _databaseFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(_databaseFactory);
            this._ProjectStepFileRepository = new ProjectStepFileRepository(_databaseFactory);
            this._ClosedProjectStepFileRepository = new ClosedProjectStepFileRepository(_databaseFactory);
        }
        public void Save()
        {
            _unitOfWork.Commit();
        }

        public IEnumerable<DTOProjectStepFile> GetFileByProjectStepId(int projectStepId, string sortBy, bool sortDirection)
        {
            // Uses the binary-free query so a listing never pulls file contents; the DTOs built
            // here leave FileObject and ProjectStepId at their defaults.
            var qry = _ProjectStepFileRepository.GetManyWithoutBinary(x => x.ProjectStepId == projectStepId).Select(x => new DTOProjectStepFile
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
                FileName = x.FileName
            });

            // Sorting is applied to the projected DTOs only when sortBy is not the empty string;
            // otherwise the repository's order is kept.
            if (sortBy != "")
            {
                return qry.OrderBy(sortBy, sortDirection);
            }

            return qry;
        }

        public DTOProjectStepFile GetFile(int id)
        {
            // Also binary-free, so this DTO carries metadata only; callers that need the bytes use
            // GetFileWithBinary.
            var x = _ProjectStepFileRepository.GetWithoutBinary(id);

            return new DTOProjectStepFile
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
                FileName = x.FileName

            };

        }

        public DTOProjectStepFile GetFileWithBinary(int id)
        {
            // GetById returns the full entity, so FileObject is copied into the DTO along with
            // ProjectStepId.
            var x = _ProjectStepFileRepository.GetById(id);

            return new DTOProjectStepFile
            {
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Name = x.Name,
                Id = x.Id,
                FileObject = x.FileObject,
                OrderBy = x.OrderBy,
                ProjectStepId = x.ProjectStepId,
                MimeType = x.MimeType,
                FileName = x.FileName
            };
        }

        public void AddFile(DTOProjectStepFile x)
        {

            // Every field, Id included, is taken from the DTO, and the binary is stored exactly as
            // given in FileObject.
            var file = new ProjectStepFile
            {
                ProjectStepId = x.ProjectStepId,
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
                FileName = x.FileName
            };

            _ProjectStepFileRepository.Add(file);
            Save();

        }

        public void DeleteFile(int id)
        {
            var file = _ProjectStepFileRepository.GetById(id);
            // Copies every field of the live file, Id and FileObject included, into a
            // ClosedProjectStepFile so the record and its content are kept in the closed store
            // once the live row is removed.
            var closedFile = new ClosedProjectStepFile
            {
                CreatedAt = file.CreatedAt,
                CreatedBy = file.CreatedBy,
                Description = file.Description,
                DisabledAt = file.DisabledAt,
                DisabledBy = file.DisabledBy,
                FileName = file.FileName,
                FileObject = file.FileObject,
                MimeType = file.MimeType,
                Name = file.Name,
                OrderBy = file.OrderBy,
                Id = file.Id,
                ProjectStepId = file.ProjectStepId
            };
            // The archive row is staged before the delete, and both are committed together by the
            // Save below.
            _ClosedProjectStepFileRepository.Add(closedFile);
            _ProjectStepFileRepository.Delete(file);
            Save();

        }

        public void EditFile(DTOProjectStepFile x)
        {
            // Loads the stored entity instead of building one from the DTO, so fields not assigned
            // below, such as CreatedAt, CreatedBy and ProjectStepId, keep their stored values.
            var file = _ProjectStepFileRepository.GetById(x.Id);
            file.OrderBy = x.OrderBy;
            file.Description = x.Description;
            file.Name = x.Name;

            // A null FileObject means no new upload, so the stored binary, MIME type and file name
            // stay as they are; when new content arrives all three are replaced together and keep
            // describing the same file.
            if (x.FileObject != null)
            {
                file.FileObject = x.FileObject;
                file.MimeType = x.MimeType;
                file.FileName = x.FileName;
            }

            _ProjectStepFileRepository.Update(file);
            Save();

        }

    }
}

/*
 * Implements the prioritization-item file operations: listing, searching, fetching, adding,
 * disabling, editing and closing files attached to prioritization items. The read paths use the
 * repository's WithoutBinary queries, so file contents stay out of lists and plain fetches; only
 * GetFileWithBinary loads the stored bytes, through GetById. Methods in the first region map with
 * AutoMapper, using the maps registered by AutomapServiceBehavior, while those in the second
 * region copy fields by hand. Each write queues its changes and then calls Save, which commits the
 * unit of work, so every operation is committed on its own.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Activation;
using System.ServiceModel;
using JALNETRA.Domain.Entities;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System.Data;
using System;

using JALNETRA.Data;
using JALNETRA.DataTransfer.PrioritizationItemFile;
using JALNETRA.DataTransfer;
using JALNETRA.Services.Mappings;

namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public partial class PrioritizationItemFileService : IPrioritizationItemFileService
    {
        #region PrioritizationItemFile Method
        public IEnumerable<DTOPrioritizationItemFile> GetAll()
        {
            // Mapping the whole sequence to an IEnumerable of DTOs relies on the entity-to-DTO map
            // registered in AutomapServiceBehavior.
            return AutoMapper.Mapper.Map<IEnumerable<DTOPrioritizationItemFile>>(_PrioritizationItemFileRepository.GetAllWithoutBinary());
        }
        public IEnumerable<DTOPrioritizationItemFile> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns every file; otherwise a file matches when the term is a
            // substring of its name or its description.
            var result = AutoMapper.Mapper.Map<IEnumerable<DTOPrioritizationItemFile>>(string.IsNullOrEmpty(term) ? _PrioritizationItemFileRepository.GetAllWithoutBinary()
                : _PrioritizationItemFileRepository.GetManyWithoutBinary(x => x.Name.Contains(term) || x.Description.Contains(term)));
            // A non-empty sortBy sorts by that name through the string-based OrderBy; an empty one
            // keeps repository order. A null sortBy is not equal to "", so it also takes the
            // sorting branch.
            if (sortBy != "")
            {
                return result.OrderBy(sortBy, sortDirection);
            }
            return result;
        }
        public DTOPrioritizationItemFile Get(int id)
        {
            return AutoMapper.Mapper.Map<DTOPrioritizationItemFile>(_PrioritizationItemFileRepository.GetWithoutBinary(id));
        }
        public void Add(DTOPrioritizationItemFile dtoPrioritizationItemFile)
        {
            var prioritizationItemFile = new Domain.Entities.PrioritizationItemFile();
            // The new entity is replaced at once by the mapped one, so all its values, Id
            // included, come from the DTO.
            prioritizationItemFile = AutoMapper.Mapper.Map<Domain.Entities.PrioritizationItemFile>(dtoPrioritizationItemFile);
            _PrioritizationItemFileRepository.Add(prioritizationItemFile);
            Save();
        }
        /// <summary>
        /// Only marks the file disabled with the user and the server's local time; the row and its
        /// bytes stay in place, unlike DeleteFile, which removes the row.
        /// </summary>
        public void Delete(int id, string user)
        {
            var dtb = _PrioritizationItemFileRepository.GetById(id);
            dtb.DisabledBy = user;
            dtb.DisabledAt = DateTime.Now;
            _PrioritizationItemFileRepository.Update(dtb);
            Save();
        }
        public void Edit(DTOPrioritizationItemFile dtoPrioritizationItemFile)
        {
            var prioritizationItemFile = new Domain.Entities.PrioritizationItemFile();
            // Unlike EditFile, which loads the stored row and changes chosen fields, Edit writes
            // an entity built wholly from the DTO, so every mapped column takes the DTO's value.
            prioritizationItemFile = AutoMapper.Mapper.Map<Domain.Entities.PrioritizationItemFile>(dtoPrioritizationItemFile);
            _PrioritizationItemFileRepository.Update(prioritizationItemFile);
            Save();
        }
        public void Save()
        {
            _unitOfWork.Commit();
        }

        #endregion PrioritizationItemFile Method

        #region PrioritizationItemFiles

        /// <summary>
        /// Lists one item's files without their bytes, projecting by hand; FileObject is never set
        /// on these DTOs.
        /// </summary>
        public IEnumerable<DTOPrioritizationItemFile> GetFileByPrioritizationItemId(int PrioritizationItemId, string sortBy, bool sortDirection)
        {
            var result = _PrioritizationItemFileRepository.GetManyWithoutBinary(x => x.PrioritizationItemId == PrioritizationItemId).Select(x => new DTOPrioritizationItemFile
            {
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Name = x.Name,
                Id = x.Id,
                OrderBy = x.OrderBy,
                PrioritizationItemId = x.PrioritizationItemId,
                MimeType = x.MimeType,
                FileName = x.FileName

            });


            if (sortBy != "")
            {
                return result.OrderBy(sortBy, sortDirection);
            }
            return result;
        }

        /// <summary>
        /// Returns the same field set as the list, FileObject left unset, for viewing one file
        /// without its content.
        /// </summary>
        public DTOPrioritizationItemFile GetFile(int id)
        {
            var result = _PrioritizationItemFileRepository.GetWithoutBinary(id);

            return new DTOPrioritizationItemFile
            {
                CreatedAt = result.CreatedAt,
                CreatedBy = result.CreatedBy,
                Description = result.Description,
                DisabledAt = result.DisabledAt,
                DisabledBy = result.DisabledBy,
                Name = result.Name,
                Id = result.Id,
                OrderBy = result.OrderBy,
                PrioritizationItemId = result.PrioritizationItemId,
                MimeType = result.MimeType,
                FileName = result.FileName
            };
        }
        /// <summary>
        /// The only fetch that fills FileObject; it reads the full entity through GetById, so the
        /// stored bytes travel with the DTO.
        /// </summary>
        public DTOPrioritizationItemFile GetFileWithBinary(int id)
        {
            var query = _PrioritizationItemFileRepository.GetById(id);

            return new DTOPrioritizationItemFile
                {
                    CreatedAt = query.CreatedAt,
                    CreatedBy = query.CreatedBy,
                    Description = query.Description,
                    DisabledAt = query.DisabledAt,
                    DisabledBy = query.DisabledBy,
                    Name = query.Name,
                    Id = query.Id,
                    FileObject = query.FileObject,
                    OrderBy = query.OrderBy,
                    PrioritizationItemId = query.PrioritizationItemId,
                    MimeType = query.MimeType,
                    FileName = query.FileName
                };
        }

        /// <summary>
        /// Copies every field by hand, including FileObject, CreatedAt and CreatedBy, so the caller
        /// must supply the creation details; nothing is stamped here.
        /// </summary>
        public void AddFile(DTOPrioritizationItemFile x)
        {
            var PrioritizationItemFile = new JALNETRA.Domain.Entities.PrioritizationItemFile
            {
                PrioritizationItemId = x.PrioritizationItemId,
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

            _PrioritizationItemFileRepository.Add(PrioritizationItemFile);
            Save();
        }

        public void DeleteFile(int id)
        {
            var dtb = _PrioritizationItemFileRepository.GetById(id);

            // The archive copy keeps every column, the bytes and the original Id included.
            var _dtbClosedPrioritizationItemFile = new JALNETRA.Domain.Entities.ClosedPrioritizationItemFile
            {
                CreatedAt = dtb.CreatedAt,
                CreatedBy = dtb.CreatedBy,
                Description = dtb.Description,
                DisabledAt = dtb.DisabledAt,
                DisabledBy = dtb.DisabledBy,
                FileName = dtb.FileName,
                FileObject = dtb.FileObject,
                MimeType = dtb.MimeType,
                Name = dtb.Name,
                OrderBy = dtb.OrderBy,
                PrioritizationItemId = dtb.PrioritizationItemId,
                Id = dtb.Id
            };

            // The archive insert and the delete are both queued first and saved by one Save, so
            // they are committed together.
            _ClosedPrioritizationItemFileRepository.Add(_dtbClosedPrioritizationItemFile);
            _PrioritizationItemFileRepository.Delete(dtb);
            Save();
        }

        /// <summary>
        /// Loads the stored row and always overwrites order, description and name; the other
        /// columns keep their stored values.
        /// </summary>
        public void EditFile(DTOPrioritizationItemFile x)
        {
            var query = _PrioritizationItemFileRepository.GetById(x.Id);

            query.OrderBy = x.OrderBy;
            query.Description = x.Description;
            query.Name = x.Name;

            // A null FileObject means the stored file is kept: content, MIME type and file name
            // are replaced together only when new bytes are sent. For example, a DTO with only a
            // new Name leaves the stored file untouched.
            if(x.FileObject != null)
            {
                query.FileObject = x.FileObject;
                query.MimeType = x.MimeType;
                query.FileName = x.FileName;
            }

            _PrioritizationItemFileRepository.Update(query);


            Save();
        }


        #endregion PrioritizationItemFile

    }
}

/*
 * Serves test file records through a per-call WCF service, mapping between DTOs and entities with
 * AutoMapper and committing each write through the unit of work. Reads go through repository
 * methods that leave the file binary out, which keeps listings and Get light. Because of that,
 * Edit restores the binary from the stored row when the caller sends none. Deleting only stamps
 * the record as disabled.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.ServiceModel;
using System.Web.Mvc;
using AutoMapper;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Services.Mappings;
using JALNETRA.DataTransfer.TestFile;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Repositories;
using System.ServiceModel.Activation;
using JALNETRA.Data;

namespace JALNETRA.Services
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TestFileService : ITestFileService
    {
        #region Initializaion
        private readonly ITestFileRepository _TestFileRepository;
        private readonly IUnitOfWork _unitOfWork;
        public TestFileService(IUnitOfWork unitOfWork, ITestFileRepository TestFileRepository)
        {
            _unitOfWork = unitOfWork;
            _TestFileRepository = TestFileRepository;
        }
        /// <summary>
        /// Used when WCF creates the instance; the unit of work and the repository share one
        /// DatabaseFactory.
        /// </summary>
        public TestFileService()
        {
            IDatabaseFactory dbfactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(dbfactory);
            _TestFileRepository = new TestFileRepository(dbfactory);
        }
        #endregion


        public IEnumerable<DTOTestFile> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOTestFile>>(_TestFileRepository.GetAllWithoutBinary());
        }
        /// <summary>
        /// A null or empty term lists every file; otherwise Name or Description must contain the
        /// term. A non-empty sortBy goes to the OrderBy extension together with sortDirection.
        /// </summary>
        public IEnumerable<DTOTestFile> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            var list = (Mapper.Map<IEnumerable<DTOTestFile>>(string.IsNullOrEmpty(term) ? _TestFileRepository.GetAllWithoutBinary() :
                                                                                                            _TestFileRepository.GetManyWithoutBinary(x => (x.Name.Contains(term)
                                                                                                                                                         || x.Description.Contains(term))
                                                                                                                                                )));
            if (sortBy != "")
                return  list.OrderBy(sortBy, sortDirection);
            else
                return list;
            
        }
        
        /// <summary>
        /// The returned DTO carries no binary, so a client that edits what it read sends an empty
        /// FileObject.
        /// </summary>
        public DTOTestFile Get(int id)
        {
            return Mapper.Map<DTOTestFile>(_TestFileRepository.GetWithoutBinary(id));
        }

        /// <summary>
        /// Unlike the reads, Add stores whatever binary the DTO holds.
        /// </summary>
        public void Add(DTOTestFile dtoTestFile)
        {
            TestFile TestFile = new TestFile();
            TestFile = Mapper.Map<TestFile>(dtoTestFile);
            _TestFileRepository.Add(TestFile);
            Save();
        }

        /// <summary>
        /// Soft delete: the row stays in place, stamped with the disabling user and the server's
        /// local time.
        /// </summary>
        public void Delete(int id,string user)
        {
            TestFile TestFile = _TestFileRepository.GetById(id);
            TestFile.DisabledBy = user;
            TestFile.DisabledAt = DateTime.Now;
            _TestFileRepository.Update(TestFile);
            Save();
        }

        public void Edit(DTOTestFile dtoTestFile)
        {
            TestFile TestFile = new TestFile();
            TestFile = Mapper.Map<TestFile>(dtoTestFile);
            // Loads the stored row so its binary can be copied over when needed. The repository
            // also receives both the stored entity and the new one.
            var storedTestFile = _TestFileRepository.GetById(TestFile.Id);
            // As in TestService.EditFile, a file left empty keeps the stored binary, its MIME type
            // and file name: the reads of this service leave the binary out.
            if (dtoTestFile.FileObject == null)
            {
                TestFile.FileObject = storedTestFile.FileObject;
                TestFile.MimeType = storedTestFile.MimeType;
                TestFile.FileName = storedTestFile.FileName;
            }
            _TestFileRepository.Update(storedTestFile, TestFile);
            Save();
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }

    }
}

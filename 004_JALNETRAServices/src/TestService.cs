/*
 * Runs as a per-call WCF service that stores, lists and edits test issues for a release, keeps the
 * files attached to those issues, offers the allowed status choices and emails people when a new
 * issue is added. Every repository and the unit of work are built on one database factory, so the
 * single Save commits whatever any of them changed. Adding a test commits first and then sends the
 * notice, which reads the new row back through the release view. Deleting a file first copies it
 * into the closed-file store and commits both steps together. Deleting a test removes its files
 * one by one before removing the test itself.
 */
using AutoMapper;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.ProjectStatus;
using JALNETRA.DataTransfer.Test;
using JALNETRA.DataTransfer.TestFile;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Linq;
using System.Linq.Expressions;
using JALNETRA.Data;
using JALNETRA.Common.Email;
using System.Text;
using JALNETRA.Common;
using System.Net;

namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives each request a new instance, so the repositories and the unit of work are
    /// never shared between calls.
    /// </summary>
    [AutomapServiceBehaviorAttribute]
    [ServiceBehaviorAttribute(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class TestService : ITestService
    {
        /// <summary>
        /// All repositories below share the database factory that backs the unit of work, whichever
        /// constructor runs.
        /// </summary>
        private readonly ITestRepository _TestRepository;
        private readonly ITestFileRepository _TestFileRepository;
        private readonly IClosedTestFileRepository _ClosedTestFileRepository;
        private readonly IProjectStepResourceRepository _ProjectStepResourceRepository;
        private readonly ISystemUserRepository _SystemUserRepository;
        private readonly IReleaseRepository _ReleaseRepository;
        private readonly IProjectStatusRepository _ProjectStatusRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Only the unit of work and the test repository are supplied here; the other repositories
        /// are built on the unit of work's factory, so Save commits what they change.
        /// </summary>
        public TestService(IUnitOfWork unitOfWork, ITestRepository TestRepository)
        {
            this._unitOfWork = unitOfWork;
            this._TestRepository = TestRepository;
            IDatabaseFactory dbFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._ProjectStatusRepository = new ProjectStatusRepository(dbFactory);
            this._ProjectStepResourceRepository = new ProjectStepResourceRepository(dbFactory);
            this._ReleaseRepository = new ReleaseRepository(dbFactory);
            this._SystemUserRepository = new SystemUserRepository(dbFactory);
            this._TestFileRepository = new TestFileRepository(dbFactory);
            this._ClosedTestFileRepository = new ClosedTestFileRepository(dbFactory);
        }

        /// <summary>
        /// Builds one factory and passes that same instance to the unit of work and to every
        /// repository, so they share the same data source and Save commits changes made through any
        /// of them.
        /// </summary>
        public TestService()
        {
            var dbFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(dbFactory);
            this._TestRepository = new TestRepository(dbFactory);
            this._TestFileRepository = new TestFileRepository(dbFactory);
            this._ClosedTestFileRepository = new ClosedTestFileRepository(dbFactory);
            this._ProjectStepResourceRepository = new ProjectStepResourceRepository(dbFactory);
            this._SystemUserRepository = new SystemUserRepository(dbFactory);
            this._ReleaseRepository = new ReleaseRepository(dbFactory);
            this._ProjectStatusRepository = new ProjectStatusRepository(dbFactory);
        }


        public IEnumerable<DTOTest> GetAll(int releaseId)
        {
            // Returns every test in the release, mapped to DTOs by the AutoMapper maps set up
            // elsewhere.
            var vs = _TestRepository.GetMany(x => x.ReleaseId == releaseId);
            var modelVm = Mapper.Map<IEnumerable<DTOTest>>(vs);
            return modelVm;

        }
        public IEnumerable<DTOTest> GetByTerm(string term,string sortBy,bool sortDirection,int releaseId)
        {
            // A null or empty term returns the whole release. Any other term keeps only tests
            // whose Error or Location contains it.
            var vs = (string.IsNullOrEmpty(term) ? _TestRepository.GetMany(x => x.ReleaseId == releaseId) : _TestRepository.GetMany(x => x.ReleaseId == releaseId && (x.Error.Contains(term) || x.Location.Contains(term))));            

            var modelVm = Mapper.Map<IEnumerable<DTOTest>>(vs);

            // Only the empty string skips sorting. Any other value, including null, goes to the
            // string-based OrderBy overload with the requested direction.
            if (sortBy != "")
            {
                return modelVm.OrderBy(sortBy, sortDirection);
            }
            else { return modelVm; };
        }

        public DTOTest Get(int id)
        {
            var v = _TestRepository.GetById(id);
            var vm = Mapper.Map<DTOTest>(v);
            return vm;
        }

        /// <summary>
        /// Mapping from the DTO produces the entity that is stored.
        /// </summary>
        public int Add(DTOTest dtoTest)
        {            
            Test Test = new Test();
            Test = Mapper.Map<Test>(dtoTest);

            _TestRepository.Add(Test);
            // The commit must come before the email, because the email looks the new test up again
            // by Id through the release view. If the email step throws, the test stays saved but
            // the exception still reaches the caller.
            Save();
            //Send email to resources
            SendTestNewIssueEmail(Test);

            return Test.Id;
        }

        public void Delete(int id, string user)
        {
            // The user argument plays no part in the deletion.
            var test = _TestRepository.GetById(id);
            
            
            var testFiles = _TestFileRepository.GetMany(x => x.TestId == test.Id);
            // Each DeleteFile call commits on its own, so a failure partway leaves the earlier
            // files already archived and removed while the test remains.
            foreach(var testFile in testFiles)
            {
                DeleteFile(testFile.Id);
            }

            _TestRepository.Delete(test);
            Save();
        }

        /// <summary>
        /// Every field of the stored test is taken from the DTO, because a fresh entity is mapped
        /// and updated rather than the stored row being loaded and patched as EditFile does.
        /// </summary>
        public int Edit(DTOTest dtoTest)
        {
            Test Test = new Test();
            Test = Mapper.Map<Test>(dtoTest);

            _TestRepository.Update(Test);
            Save();

            return Test.Id;
        }

        public void Save()
        {
            // Because all repositories share the factory, pending adds, updates and deletes from
            // any of them are written in this one commit.
            _unitOfWork.Commit();
        }

        #region TestableContent
        public IEnumerable<DTOTestableContent> GetTestableContent(int releaseId)
        {
            // Copies each row field by field into a DTO. The Select is deferred, so the copy runs
            // only when the caller enumerates the result.
            return _TestRepository.GetTesteableContent(releaseId).Select(x => new DTOTestableContent()
            {
                Id = x.Id,
                Name = x.Name,
                ParentId = x.ParentId,
                ProjectId = x.ProjectId,
                ProjectStepStatusId = x.ProjectStepStatusId,
                ReleaseId = x.ReleaseId
            });

        }
        #endregion

        #region TestReleaseView
        public IEnumerable<DTOTestReleaseView> GetTestReleaseByTerm(string term, string sortBy, bool sortDirection, int releaseId)
        {
            // The term filter is applied to the release view's rows and matches Location or Error,
            // the same two fields GetByTerm searches.
            var models = (string.IsNullOrEmpty(term) ? _TestRepository.GetTestRelease(releaseId): _TestRepository.GetTestRelease(releaseId).Where(x => x.Location.Contains(term) || x.Error.Contains(term)))
                .Select(x => new DTOTestReleaseView()
                {
                    Error = x.Error,
                    Answer = x.Answer,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    CreatedByName = x.CreatedByName,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    DisabledByName = x.DisabledByName,
                    EstimatedWork = x.EstimatedWork,
                    EstimatedWorkInHour = x.EstimatedWorkInHour,
                    FixedAt = x.FixedAt,
                    FixedBy = x.FixedBy,
                    FixedByName = x.FixedByName,
                    FixingOrder = x.FixingOrder,
                    Id = x.Id,
                    IssueCriticityDisplayOrder = x.IssueCriticityDisplayOrder,
                    IssueCriticityId = x.IssueCriticityId,
                    IssueCriticityTitle = x.IssueCriticityTitle,
                    IssueStatusId = x.IssueStatusId,
                    IssueStatusTitle = x.IssueStatusTitle,
                    Location = x.Location,
                    ProjectStepId = x.ProjectStepId,
                    ProjectStepNodeName = x.ProjectStepNodeName,
                    ReleaseId = x.ReleaseId,
                    ScreenShot = x.ScreenShot,
                    SendEmailWhenFixed = x.SendEmailWhenFixed,
                    TestStatusId = x.TestStatusId,
                    TestStatusTitle = x.TestStatusTitle,
                    TimeUnitId = x.TimeUnitId,
                    TimeUnitTitle = x.TimeUnitTitle,
                    IssueCriticityBgColor = x.IssueCriticityBgColor,
                    TestStatusBgColor = x.TestStatusBgColor,
                    IssueCriticityAcronym = x.IssueCriticityAcronym,
                    ProjectStepResourceName = x.ProjectStepResourceName,
                    IssueStatusBgColor = x.IssueStatusBgColor,
                });

            if (sortBy != "")
            {
                return models.OrderBy(sortBy, sortDirection);
            }
            else {
                // The default order is criticity display order, then fixing order, then node name.
                // For example, two rows with criticity order 1 and fixing orders 2 and 1 come out
                // with fixing order 1 first.
                return models.OrderBy(o => o.IssueCriticityDisplayOrder).ThenBy(t => t.FixingOrder).ThenBy(t => t.ProjectStepNodeName);
            }
        }
        #endregion

        #region TestFile
        public IEnumerable<DTOTestFile> GetFileByTestId(int TestId, string sortBy, bool sortDirection)
        {
            // Loads the rows without their binary content, so the listed DTOs never carry
            // FileObject.
            var testFiles = _TestFileRepository.GetManyWithoutBinary(x => x.TestId == TestId).Select(x => new DTOTestFile()
            {
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                Name = x.Name,
                Id = x.Id,
                OrderBy = x.OrderBy,
                TestId = x.TestId,
                MimeType = x.MimeType,
                FileName = x.FileName
            });
            if (sortBy != "")
            {
                return testFiles.OrderBy(sortBy, sortDirection);
            }
            else {
                return testFiles;
            }
        }

        public DTOTestFile GetFile(int id)
        {
            // Like GetFileWithBinary, but the binary content is neither loaded nor copied.
            var v = _TestFileRepository.GetWithoutBinary(id);
            return new DTOTestFile()
            {
                CreatedAt = v.CreatedAt,
                CreatedBy = v.CreatedBy,
                Description = v.Description,
                DisabledAt = v.DisabledAt,
                DisabledBy = v.DisabledBy,
                Name = v.Name,
                Id = v.Id,
                OrderBy = v.OrderBy,
                TestId = v.TestId,
                MimeType=v.MimeType,
                FileName =v.FileName
            };
        }

        public DTOTestFile GetFileWithBinary(int id)
        {
            var v = _TestFileRepository.GetById(id);
            return new DTOTestFile()
            {
                CreatedAt = v.CreatedAt,
                CreatedBy = v.CreatedBy,
                Description = v.Description,
                DisabledAt = v.DisabledAt,
                DisabledBy = v.DisabledBy,
                Name = v.Name,
                Id = v.Id,
                FileObject = v.FileObject,
                OrderBy = v.OrderBy,
                TestId = v.TestId,
                MimeType = v.MimeType,
                FileName = v.FileName
            };
        }

        public void AddFile(DTOTestFile x)
        {
            // Every DTO field, including Id and the binary content, is copied into the new entity
            // unchanged.
            var Test = new TestFile()
            {
                TestId = x.TestId,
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

            _TestFileRepository.Add(Test);
            Save();
        }

        public void EditFile(DTOTestFile x)
        {
            // Loads the stored file so that fields the DTO does not set keep their stored values.
            var testFile = _TestFileRepository.GetById(x.Id);
            testFile.OrderBy = x.OrderBy;
            testFile.Description = x.Description;
            testFile.Name = x.Name;
            // The content, MIME type and file name are replaced only when new content is sent. An
            // edit that changes only the name or description keeps the existing binary.
            if (x.FileObject != null)
            {
                testFile.FileObject = x.FileObject;
                testFile.MimeType = x.MimeType;
                testFile.FileName = x.FileName;
            }
            _TestFileRepository.Update(testFile);

            Save();
        }

        public void DeleteFile(int id)
        {
            var testFile = _TestFileRepository.GetById(id);
            // Archives a full copy with the same Id, including the binary content, before the live
            // row is removed.
            var closedTestFile = new ClosedTestFile()
            {
                CreatedAt = testFile.CreatedAt,
                CreatedBy = testFile.CreatedBy,
                Description = testFile.Description,
                DisabledAt = testFile.DisabledAt,
                DisabledBy = testFile.DisabledBy,
                FileName = testFile.FileName,
                FileObject = testFile.FileObject,
                MimeType = testFile.MimeType,
                Name = testFile.Name,
                OrderBy = testFile.OrderBy,
                TestId = testFile.TestId,
                Id = testFile.Id
            };
            _ClosedTestFileRepository.Add(closedTestFile);


            _TestFileRepository.Delete(testFile);

            // The archive insert and the delete go out in one commit, so both happen together.
            Save();
        }

        #endregion

        public IEnumerable<DTOProjectStatus> GetProjectStatusForTest(int testId)
        {
            // An existing test (Id above zero) may move to any status up to the completed one. A
            // new test (Id zero or below) may take only statuses whose title contains "Not
            // Started".
            if (testId > 0)
            {
                // Takes the first status returned whose title contains "Completed". First throws
                // InvalidOperationException when no title matches.
                var projectStatusCompleted = _ProjectStatusRepository.GetMany(x => x.Title.Contains("Completed")).First();
                // Relies on status Ids following the workflow order. If the completed status has
                // Id 4, the statuses returned are those with Id 1 to 4.
                return _ProjectStatusRepository.GetMany(x => x.Id <= projectStatusCompleted.Id)
                    .Select(x => new DTOProjectStatus()
                    {
                        Id = x.Id,
                        Active = x.Active,
                        BgColor = x.BgColor,
                        CreatedAt = x.CreatedAt,
                        CreatedBy = x.CreatedBy,
                        Description = x.Description,
                        DisabledAt = x.DisabledAt,
                        DisabledBy = x.DisabledBy,
                        DisplayOrder = x.DisplayOrder,
                        Title = x.Title,
                        Weight = x.Weight
                    });
            }
            else {
                return _ProjectStatusRepository.GetMany(x => x.Title.Contains("Not Started"))
                .Select(x => new DTOProjectStatus()
                {
                    Id = x.Id,
                    Active = x.Active,
                    BgColor = x.BgColor,
                    CreatedAt = x.CreatedAt,
                    CreatedBy = x.CreatedBy,
                    Description = x.Description,
                    DisabledAt = x.DisabledAt,
                    DisabledBy = x.DisabledBy,
                    DisplayOrder = x.DisplayOrder,
                    Title = x.Title,
                    Weight = x.Weight
                });
            }
        }

        public bool CheckStatusForTest(int testId, int issueStatusId)
            {

            // Returns false when the requested status is a completed one. A status Id that matches
            // no row passes this check.
            var projectStatusNewItem = _ProjectStatusRepository.GetById(issueStatusId);
                if (projectStatusNewItem != null && projectStatusNewItem.Title.Contains("Completed"))
                {
                return false;
            }
            // For an existing test, the status already stored on it is checked as well, so a test
            // that is already completed cannot be changed.
            if (testId > 0)
            {
                var item = _TestRepository.GetById(testId);
                var projectIssueStatus = _ProjectStatusRepository.GetById(item.IssueStatusId);
                if (projectIssueStatus != null && projectIssueStatus.Title.Contains("Completed"))
                {
                    return false;
                }
            }
            // Reached when neither the requested status nor the stored status is completed, or
            // when a new test asks for a non-completed status.
            return true;
            }

        /// <summary>
        /// Mails every user who is a resource on the test's project step, plus the test's creator.
        /// The body comes from an HTML template downloaded from a configured URL, with placeholders
        /// filled from the test's release-view row.
        /// </summary>
        void SendTestNewIssueEmail(Test test)
        {
            // Reads the new test through the release view to get its display titles and node name.
            // First throws if the committed row is not found there.
            var testOriginal = _TestRepository.GetTestRelease(test.ReleaseId).Where(x => x.Id == test.Id).First();
            // This query is deferred and is used inside the user filter below, so each user row
            // appears at most once even if the creator is also a resource.
            var resourcesRelated = _ProjectStepResourceRepository.GetMany(x => x.ProjectStepId == test.ProjectStepId).Select(x => x.ResourceId);
            var users = _SystemUserRepository.GetMany(x => resourcesRelated.Contains(x.Id) || test.CreatedBy == x.Id);
            var release = _ReleaseRepository.GetById(test.ReleaseId);
            // The environment name, when set, is prefixed with a space, so a name of "QA" gives
            // "JALNETRA QA" and an unset name gives just "JALNETRA".
            var infoEnvironment = !string.IsNullOrEmpty(ConfigSettings.ReadConfigValue("epmsapp-environment-name", "")) ? " " + ConfigSettings.ReadConfigValue("epmsapp-environment-name", "") : "";
            var urlJalnetraEnvironment = ConfigSettings.ReadConfigValue("urlJalnetraEnvironment", "");
            // The subject combines the environment suffix, the release title and the release tag.
            var emailSubject = string.Format("JALNETRA{0} - iProject Release Test - {1} {2} - New Issue Found", infoEnvironment, release.Title, release.ReleaseTag);
            var to = new StringBuilder();
            foreach (var user in users)
            {
                // Joins the addresses with commas and adds no trailing comma. Two users give their
                // two addresses separated by one comma.
                if (to.Length > 0) to.Append(",");
                to.Append(user.Email);
            }
            var emailBodyTemplate = string.Empty;
            // The template is fetched synchronously on every new issue. A download failure throws
            // to the caller after the test has already been saved.
            using (WebClient client = new WebClient())
            {
                emailBodyTemplate = client.DownloadString(ConfigSettings.ReadConfigValue("urlTemplateTestNewIssueEmail", ""));
            }

            emailBodyTemplate = emailBodyTemplate.Replace("[HEADER]", string.Format("JALNETRA{0} - New Test Issue", infoEnvironment));
            // User-entered values are HTML-encoded before insertion, while the header and URL are
            // inserted as they are. Formatting with "{0}" turns a null value into an empty string,
            // so a missing field leaves its placeholder blank.
            emailBodyTemplate = emailBodyTemplate.Replace("[PROJECT_STEP_NODE]", WebUtility.HtmlEncode(string.Format("{0}", testOriginal.ProjectStepNodeName)));
            emailBodyTemplate = emailBodyTemplate.Replace("[TEST_STATUS]", WebUtility.HtmlEncode(string.Format("{0}", testOriginal.TestStatusTitle)));
            emailBodyTemplate = emailBodyTemplate.Replace("[ISSUE_CRITICITY]", WebUtility.HtmlEncode(string.Format("{0}", testOriginal.IssueCriticityTitle)));
            emailBodyTemplate = emailBodyTemplate.Replace("[LOCATION]", WebUtility.HtmlEncode(string.Format("{0}", testOriginal.Location)));
            emailBodyTemplate = emailBodyTemplate.Replace("[ISSUE_DESCRIPTION]", WebUtility.HtmlEncode(string.Format("{0}", testOriginal.Error)));
            emailBodyTemplate = emailBodyTemplate.Replace("[JALNETRA_ENVIRONMENT_URL]", string.Format("{0}", urlJalnetraEnvironment));

            // Passes the comma-separated recipient list, the subject and the filled body, with
            // null as the last argument.
            Mail.SendMail(to.ToString(), emailSubject, emailBodyTemplate, null);
        }

    }
}

/*
 * Records the hours and status reported against project steps and tests, and carries each change
 * into the step, test and project it belongs to. Add and Edit save the work record first. They
 * then call private helpers that adjust the step's realized hours and roll them up through its
 * ancestors, copy the status and percent onto the test or the step, refresh project attributes and
 * stamp the project's realized dates. Delete only takes back the hours. Each helper commits the
 * shared unit of work itself, so one call writes in several commits, and a status whose title
 * contains "Completed" can trigger an email built from a template downloaded from a configured
 * URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Text;
using AutoMapper;
using JALNETRA.DataTransfer;
using JALNETRA.DataTransfer.ProjectStepWork;
using JALNETRA.DataTransfer.ProjectStatus;
using JALNETRA.Domain.Entities;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using System.Net;
using JALNETRA.Common;
using Newtonsoft.Json;
using JALNETRA.Common.Web;
using JALNETRA.Services.Mappings;


namespace JALNETRA.Services
{
    /// <summary>
    /// A new service object is built for each call (PerCall), so the unit of work and repositories
    /// below belong to that one request and are not shared between callers.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectStepWorkService : IProjectStepWorkService
    {
        /// <summary>
        /// The repositories are fields so that the helper methods of one call read and write
        /// through the same objects before committing.
        /// </summary>
        private readonly IProjectStepWorkRepository _ProjectStepWorkRepository;
        private readonly IProjectStepRepository _ProjectStepRepository;
        private readonly IProjectCommonRepository _ProjectCommonRepository;
        private readonly ITimeUnitRepository _TimeUnitRepository;
        private readonly ITestRepository _TestRepository;
        private readonly IProjectStatusRepository _ProjectStatusRepository;
        private readonly IIssueCriticityRepository _IssueCriticityRepository;
        private readonly IProjectStepResourceRepository _ProjectStepResourceRepository;
        private readonly ISystemUserRepository _SystemUserRepository;
        private readonly IReleaseRepository _ReleaseRepository;
        private readonly IProjectRepository _ProjectRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// This constructor sets the unit of work and the work repository, and builds the other
        /// repositories its methods use on the unit of work's factory, so Save commits what they
        /// change.
        /// </summary>
        public ProjectStepWorkService(IUnitOfWork unitOfWork, IProjectStepWorkRepository ProjectStepWorkRepository)
        {
            _unitOfWork = unitOfWork;
            _ProjectStepWorkRepository = ProjectStepWorkRepository;
            IDatabaseFactory databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _IssueCriticityRepository = new IssueCriticityRepository(databaseFactory);
            _ProjectCommonRepository = new ProjectCommonRepository(databaseFactory);
            _ProjectRepository = new ProjectRepository(databaseFactory);
            _ProjectStatusRepository = new ProjectStatusRepository(databaseFactory);
            _ProjectStepResourceRepository = new ProjectStepResourceRepository(databaseFactory);
            _ReleaseRepository = new ReleaseRepository(databaseFactory);
            _SystemUserRepository = new SystemUserRepository(databaseFactory);
            _ProjectStepRepository = new ProjectStepRepository(databaseFactory);
            _TestRepository = new TestRepository(databaseFactory);
        }

        /// <summary>
        /// Creates one DatabaseFactory and hands it to the unit of work and to every repository, so
        /// a single Commit on the unit of work writes what any of them changed.
        /// </summary>
        public ProjectStepWorkService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _ProjectStepWorkRepository = new ProjectStepWorkRepository(databaseFactory);
            _ProjectStepRepository = new ProjectStepRepository(databaseFactory);
            _ProjectCommonRepository = new ProjectCommonRepository(databaseFactory);
            _TimeUnitRepository = new TimeUnitRepository(databaseFactory);
            _TestRepository = new TestRepository(databaseFactory);
            _ProjectStatusRepository = new ProjectStatusRepository(databaseFactory);
            _IssueCriticityRepository = new IssueCriticityRepository(databaseFactory);
            _ProjectStepResourceRepository = new ProjectStepResourceRepository(databaseFactory);
            _SystemUserRepository = new SystemUserRepository(databaseFactory);
            _ReleaseRepository = new ReleaseRepository(databaseFactory);
            _ProjectRepository = new ProjectRepository(databaseFactory);
        }

        #region IProjectStepWorkService Members

        public IEnumerable<DTOProjectStepWork> GetAll()
        { 
            // Loads every work record and maps the whole set to DTOs with AutoMapper.
            return Mapper.Map<IEnumerable<DTOProjectStepWork>>(_ProjectStepWorkRepository.GetAll());
        }

        public IEnumerable<DTOProjectStepWork> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // With an empty or null term, every record is returned. Otherwise a record matches
            // when its Note contains the term or its PctCompleted, turned to text, contains it;
            // for example, term "5" matches 50 and 75.
            IEnumerable<DTOProjectStepWork> IList = Mapper.Map<IEnumerable<DTOProjectStepWork>>((string.IsNullOrEmpty(term)) ? _ProjectStepWorkRepository.GetAll() : _ProjectStepWorkRepository.GetMany(x => x.Note.Contains(term) || x.PctCompleted.ToString().Contains(term)));

            // An empty sortBy leaves the rows in the order the repository gave them. Any other
            // value is passed to the OrderBy extension along with the direction flag.
            if (sortBy != "")
            {
                IList = IList.OrderBy(sortBy, sortDirection);
            }

            return IList;
        }

        public DTOProjectStepWork Get(int id)
        {
            // Looks up one record by key and maps it to a DTO.
            return Mapper.Map<DTOProjectStepWork>(_ProjectStepWorkRepository.GetById(id));
        }

        public void Add(DTOProjectStepWork dtoProjectStepWork)
        {
            ProjectStepWork projectStepWork = new ProjectStepWork();

            // The mapped entity replaces the empty one created just above, so only the DTO's
            // values reach the repository.
            projectStepWork = Mapper.Map<ProjectStepWork>(dtoProjectStepWork);
            _ProjectStepWorkRepository.Add(projectStepWork);
            // Saving before the follow-up steps means the work record is written even if a later
            // helper throws.
            Save();

            // The first argument carries only the step id, so its UsedHours is whatever a new
            // entity holds, and the step is credited with the new record's hours against that. Add
            // and Delete pass the blank record on opposite sides, so one credits and the other
            // takes back.
            UpdateRealizedHourInProjectStep(new ProjectStepWork() { ProjectStepId = projectStepWork.ProjectStepId }, projectStepWork);

            // A positive TestId routes the status to the test and may email about a fixed issue.
            // Otherwise the status goes to the project step itself.
            if (projectStepWork.TestId != null && projectStepWork.TestId.Value > 0)
            {
                UpdateStatusInTest(projectStepWork, dtoProjectStepWork.IsNAE);
                SendAnswerWhenTestCompletedAndFixed(projectStepWork.TestId.Value);
            }
            else
            {
                UpdateStatusInProjectStep(projectStepWork);
            }

            /*         project attributes         */
            UpdateProjectAttributes(projectStepWork);
            /*         project attributes end     */

            #region automatics updates start/end date project

            UpdateRealizedStartInProject(projectStepWork); 

            #endregion

        }

        public void Delete(int id, string user)
        {
            // Copies the step id and hours into a separate object before deleting, because the
            // hours must be taken back from the step after the record is gone.
            ProjectStepWork projectStepWork = _ProjectStepWorkRepository.GetById(id);
            ProjectStepWork projectStepWorkReceived =
                new ProjectStepWork()
                    {
                        ProjectStepId = projectStepWork.ProjectStepId,
                        UsedHours = projectStepWork.UsedHours,
                    };

            _ProjectStepWorkRepository.Delete(projectStepWork);

            Save();

            // Old hours are the deleted record's and new hours come from an empty entity, so the
            // step's realized hours drop by the deleted amount. For example, deleting a 4-hour
            // record on a step at 10 hours gives 10 + (blank − 4).
            UpdateRealizedHourInProjectStep(projectStepWorkReceived, new ProjectStepWork() { ProjectStepId = projectStepWorkReceived.ProjectStepId });
        }

        public void Edit(DTOProjectStepWork dtoProjectStepWork)
        {
            // The original record gives the step id and the hours as they were before this edit.
            ProjectStepWork projectStepWorkOriginal = _ProjectStepWorkRepository.GetById(dtoProjectStepWork.Id);
            // The snapshot is taken before Update, so the old hours are kept whatever Update does
            // to the tracked original.
            ProjectStepWork projectStepWorkReceived =
                new ProjectStepWork()
                    {
                        ProjectStepId = projectStepWorkOriginal.ProjectStepId,
                        UsedHours = projectStepWorkOriginal.UsedHours,
                    };

            ProjectStepWork projectStepWork = new ProjectStepWork();

            projectStepWork = Mapper.Map<ProjectStepWork>(dtoProjectStepWork);
            // Update receives both the stored entity and the newly mapped one.
            _ProjectStepWorkRepository.Update(projectStepWorkOriginal, projectStepWork);

            Save();

            // Credits only the difference. Editing a record from 3 to 5 hours adds 2 to the step,
            // and editing from 5 to 3 takes 2 away.
            UpdateRealizedHourInProjectStep(projectStepWorkReceived, projectStepWork);

            if (projectStepWork.TestId != null && projectStepWork.TestId.Value > 0)
            {
                UpdateStatusInTest(projectStepWork, dtoProjectStepWork.IsNAE);
                SendAnswerWhenTestCompletedAndFixed(projectStepWork.TestId.Value);
            }
            else
            {
                UpdateStatusInProjectStep(projectStepWork);
            }

            /*         project attributes         */
            UpdateProjectAttributes(projectStepWork);
            /*         project attributes end     */

            #region automatics updates start/end date project

            UpdateRealizedStartInProject(projectStepWork);

            #endregion 
        }

        /// <summary>
        /// Changes the step's realized hours by the second record's UsedHours minus the first's,
        /// then recomputes every ancestor and commits once at the end. The step id is always taken
        /// from the first argument.
        /// </summary>
        private void UpdateRealizedHourInProjectStep(ProjectStepWork projectStepWork, ProjectStepWork projectStepWork2)
        {
            ProjectStep projectStep = _ProjectStepRepository.GetById(projectStepWork.ProjectStepId);

            projectStep.RealizedWorkInHour += projectStepWork2.UsedHours - projectStepWork.UsedHours;

            _ProjectStepRepository.Update(projectStep);

            // Must follow the step update, because the parent totals are summed from the step and
            // its siblings.
            UpdateRealizedWorkInAllParent(projectStep);

            Save();
        }

        private void UpdateStatusInProjectStep(ProjectStepWork projectStepWork)
        {
            // Copies the work record's status id and percent onto the step and commits before
            // reading the status back.
            ProjectStep projectStep = _ProjectStepRepository.GetById(projectStepWork.ProjectStepId);

            projectStep.ProjectStepStatusId = projectStepWork.ProjectStepWorkStatusId;
            projectStep.ResourcePctCompleted = projectStepWork.PctCompleted;

            _ProjectStepRepository.Update(projectStep);

            Save();

            // The cast assumes the step now holds a status id, and GetById must find that status
            // for the Title check.
            ProjectStatus projectStatus = _ProjectStatusRepository.GetById((int)projectStep.ProjectStepStatusId);

            // The email is sent only when the status title contains "Completed" (case-sensitive)
            // and the step type is "E". Other step types just keep the new status.
            if (projectStatus.Title.Contains("Completed")
                && projectStep.StepType == "E")
            {
                SendEstimateCompletedEmail(projectStep);
            }
        }

        /// <summary>
        /// Copies the work record's status and percent onto the test. When that status is a
        /// completed one, it also fills the test's answer.
        /// </summary>
        private void UpdateStatusInTest(ProjectStepWork projectStepWork, Boolean isNAE)
        {
            Test test = _TestRepository.GetById(projectStepWork.TestId);

            test.IssueStatusId = projectStepWork.ProjectStepWorkStatusId;
            test.PctCompleted = projectStepWork.PctCompleted;

            ProjectStatus projectStatus = _ProjectStatusRepository.GetById((int)test.IssueStatusId);
            if (projectStatus.Title.Contains("Completed"))
            {
                if (isNAE)
                {
                    // Takes the first criticity whose title contains "NAE". First throws if none
                    // exists, and then the test is not updated.
                    IssueCriticity issueCriticity = _IssueCriticityRepository.GetMany(x => x.Title.Contains("NAE")).First();
                    test.IssueCriticityId = issueCriticity.Id;
                    // In the NAE case the work record's note becomes the answer shown to whoever
                    // reported the issue. Otherwise a fixed sentence is used.
                    test.Answer = projectStepWork.Note;
                }
                else
                {
                    test.Answer = "Completed and will be added to the next release";
                }
            }

            _TestRepository.Update(test);

            Save();
        }

        private void UpdateProjectAttributes(ProjectStepWork projectStepWork)
        {
            // Passes only the step id and null for the other two arguments, so the repository
            // works out the project from the step.
            _ProjectCommonRepository.UpdateProjectAttributes(null, projectStepWork.ProjectStepId, null);
        }

        #region helpers methods

        /// <summary>
        /// Estimate minus realized hours, with null realized treated as 0, formatted with two
        /// decimals in the current culture. For example, 10 and 7.5 give "2.50", 10 and null give
        /// "10.00", and 10 and 12 give "-2.00".
        /// </summary>
        private string CalculateRemainingHours(decimal estimateWorkInHour, decimal? realizedWorkInHour)
        {
            decimal remainingHours = estimateWorkInHour - (realizedWorkInHour == null ? 0 : realizedWorkInHour.Value);

            return remainingHours.ToString("0.00");
        }

        private string CalculateHoursPctUsage(decimal estimatedWorkInHour, decimal? realizedWorkInHour)
        {
            // Realized hours as a percentage of the estimate, with null realized counted as 0. A
            // zero estimate divides by 1 instead of throwing, so 3 realized hours against a 0
            // estimate gives "300.00", while 7.5 against 10 gives "75.00".
            decimal hoursPctUsage = (realizedWorkInHour ?? 0) / (estimatedWorkInHour == 0 ? 1 : estimatedWorkInHour) * 100;

            return hoursPctUsage.ToString("0.00");
        }

        /// <summary>
        /// Walks up the step tree by recursion. At each level the parent's realized hours and cost
        /// are set to the sum over its children in the same project whose project is not disabled.
        /// At the root, the step is written over its stored copy and the walk stops.
        /// </summary>
        private void UpdateRealizedWorkInAllParent(ProjectStep projectStep)
        {
            if (projectStep.ParentId != null)
            {
                decimal realizedWorkInHour = 0;
                decimal realizedCost = 0;

                // Includes the step passed in among the siblings, so the parent total reflects its
                // new hours as far as the query sees the pending update.
                IEnumerable<ProjectStep> projectSteps = _ProjectStepRepository.GetMany(x => x.ParentId == projectStep.ParentId && x.ProjectId == projectStep.ProjectId && x.Project.DisabledAt == null);

                // The (long) cast on ParentId is safe here because this branch runs only when
                // ParentId is not null.
                ProjectStep parentProjectStep = _ProjectStepRepository.GetById((long)projectStep.ParentId);

                foreach (ProjectStep item in projectSteps)
                {
                    realizedWorkInHour += item.RealizedWorkInHour;
                    realizedCost += item.RealizedCost;
                }

                // The parent's totals are replaced, not incremented, so running the rollup twice
                // gives the same result.
                parentProjectStep.RealizedWorkInHour = realizedWorkInHour;
                parentProjectStep.RealizedCost = realizedCost;

                _ProjectStepRepository.Update(parentProjectStep);

                // Recurses with the parent, so a three-level tree causes two summing passes and
                // then the root branch. No commit happens here; the caller saves.
                UpdateRealizedWorkInAllParent(parentProjectStep);
            }
            else
            {
                // A step with no parent is re-read by id and passed to Update along with itself as
                // changed.
                ProjectStep projectStepOriginal = _ProjectStepRepository.GetById((long)projectStep.Id);
                _ProjectStepRepository.Update(projectStepOriginal, projectStep);
            }
        }

        private void SendAnswerWhenTestCompletedAndFixed(int testId)
        {
            // Re-reads the test after UpdateStatusInTest committed, so the check below uses the
            // stored status.
            Test test = _TestRepository.GetById(testId);

            ProjectStatus projectStatus = _ProjectStatusRepository.GetById((int)test.IssueStatusId);
            // Both conditions must hold: a status title containing "Completed" and the test's
            // SendEmailWhenFixed flag equal to "Y".
            if (projectStatus.Title.Contains("Completed") && test.SendEmailWhenFixed == "Y")
            {
                SendTestFixedIssueEmail(test);
            }
        }

        private void SendTestFixedIssueEmail(Test test)
        {
            // Finds the test's row in the view of its release. First throws if the view has no row
            // with this test id.
            VwTestReleaseView vwTestReleaseView = _TestRepository.GetTestRelease(test.ReleaseId).First(x => x.Id == test.Id);

            // The resource ids of the test's step, used below to pick the recipients.
            IEnumerable<string> stepResources = _ProjectStepResourceRepository.GetMany(x => x.ProjectStepId == test.ProjectStepId).Select(x => x.ResourceId);

            // Recipients are the step's resources plus the user who created the test. This query
            // does not filter on an active flag.
            IEnumerable<SystemUser> systemUsers = _SystemUserRepository.GetMany(x => stepResources.Contains(x.Id) || test.CreatedBy == x.Id);

            Release release = _ReleaseRepository.GetById((long)test.ReleaseId);

            /* Email Config Data */
            String envNameEmail = !String.IsNullOrEmpty(ConfigSettings.ReadConfigValue("epmsapp-environment-name", "")) ? " " + ConfigSettings.ReadConfigValue("epmsapp-environment-name", "") : "";
            // Base URL placed into the template. It is not HTML-encoded.
            String urlProjectForecast = ConfigSettings.ReadConfigValue("urlJalnetraEnvironment", "");
            /* Sent to */
            StringBuilder sentTo = new StringBuilder();
            foreach (SystemUser systemUser in systemUsers)
            {
                // Puts a comma between addresses but not before the first, giving "a,b,c".
                if (sentTo.Length > 0)
                {
                    sentTo.Append(",");
                }
                sentTo.Append(systemUser.Email);
            }
            /* e-mail subject */
            String subject = string.Format("JALNETRA{0} - iProject Release Test - {1} {2} - Issue Fixed", envNameEmail, release.Title, release.ReleaseTag);

            /* Webclient */
            string body = string.Empty;
            // The body is downloaded from the configured template URL for each email, so sending
            // fails if that URL cannot be reached.
            using (WebClient client = new WebClient()) //WebClient  
            {
                body = client.DownloadString(ConfigSettings.ReadConfigValue("urlTemplateTestFixedIssueEmail", ""));
            }

            // Placeholders are replaced as literal text. Values that come from the test are
            // HTML-encoded so they cannot alter the markup, while the header and environment URL
            // are inserted as they are.
            body = body.Replace("[HEADER]", string.Format("JALNETRA{0} - Issue Fixed", envNameEmail));
            body = body.Replace("[PROJECT_STEP_NODE]", WebUtility.HtmlEncode(string.Format("{0}", vwTestReleaseView.ProjectStepNodeName)));
            body = body.Replace("[TEST_STATUS]", WebUtility.HtmlEncode(string.Format("{0}", vwTestReleaseView.TestStatusTitle)));
            body = body.Replace("[ISSUE_CRITICITY]", WebUtility.HtmlEncode(string.Format("{0}", vwTestReleaseView.IssueCriticityTitle)));
            body = body.Replace("[LOCATION]", WebUtility.HtmlEncode(string.Format("{0}", vwTestReleaseView.Location)));
            body = body.Replace("[ISSUE_DESCRIPTION]", WebUtility.HtmlEncode(string.Format("{0}", vwTestReleaseView.Error)));
            body = body.Replace("[ANSWER]", WebUtility.HtmlEncode(string.Format("{0}", vwTestReleaseView.Answer)));
            body = body.Replace("[JALNETRA_ENVIRONMENT_URL]", string.Format("{0}", urlProjectForecast));

            // Sends one message addressed to the comma-joined list.
            Common.Email.Mail.SendMail(sentTo.ToString(), subject, body);
        }
        #region project status updates

        /// <summary>
        /// Stamps the project's realized production, hotfix and development dates from the status
        /// of the work record and the type of its step. Each date is set only while it is still
        /// null, so the first qualifying update fixes it and later ones leave it unchanged.
        /// </summary>
        private void UpdateRealizedStartInProject(ProjectStepWork projectStepWork)
        {
            // The step is read again so this uses the hours and status committed by the earlier
            // helpers.
            ProjectStep projectStep = _ProjectStepRepository.GetById((long)projectStepWork.ProjectStepId);
            ProjectStatus projectStepWorkStatus = _ProjectStatusRepository.GetById((long)projectStepWork.ProjectStepWorkStatusId);
            Project project = _ProjectRepository.GetById(projectStep.ProjectId);

            /* realized production dates */
            if (projectStepWorkStatus.Title.Contains("In Progress")
                && projectStep.StepType == "P")
            {
                // Step type "P" starting work sets only the production start.
                if (project.RealizedPrdStart == null)
                {
                    project.RealizedPrdStart = DateTime.Now;
                }
            }
            else if (projectStepWorkStatus.Title.Contains("Completed")
                 && projectStep.StepType == "P")
            {
                // Completing a "P" step also fills a missing production start, so the end is never
                // stored without a start.
                if (project.RealizedPrdStart == null)
                {
                    project.RealizedPrdStart = DateTime.Now;
                }
                if (project.RealizedPrdEnd == null)
                {
                    project.RealizedPrdEnd = DateTime.Now;
                }
            }
            /* realized hotfix dates */
            if (projectStepWorkStatus.Title.Contains("In Progress")
                && projectStep.StepType == "H")
            {
                // Step type "H" drives the UAT start and end fields.
                if (project.RealizedUatStart == null)
                {
                    project.RealizedUatStart = DateTime.Now;
                }
            }
            else if (projectStepWorkStatus.Title.Contains("Completed")
                 && projectStep.StepType == "H")
            {
                if (project.RealizedUatStart == null)
                {
                    project.RealizedUatStart = DateTime.Now;
                }
                if (project.RealizedUatEnd == null)
                {
                    project.RealizedUatEnd = DateTime.Now;
                }
            }
            /* realized development dates */
            if (projectStepWorkStatus.Title.Contains("In Progress")
                && projectStep.StepType != "P"
                && projectStep.StepType != "H")
            {
                // Any step type other than "P" or "H" counts as development work.
                if (project.RealizedDevStart == null)
                {
                    project.RealizedDevStart = DateTime.Now;
                }
            }
            else if (projectStepWorkStatus.Title.Contains("Completed")
              && projectStep.StepType != "P"
              && projectStep.StepType != "H")
            {
                if (project.RealizedDevStart == null)
                {
                    project.RealizedDevStart = DateTime.Now;
                }

                // Development ends only when every other step of type "S" or "E" in the project
                // that has a parent already holds this same status id. If there are no such steps,
                // All returns true and the end date is set at once.
                bool allStepCompleted = _ProjectStepRepository.GetMany(x => x.ProjectId == project.Id && (x.StepType == "S" || x.StepType == "E") && x.Id != projectStep.Id && x.ParentId != null).All(x => x.ProjectStepStatusId == projectStepWorkStatus.Id);
                if (allStepCompleted)
                {
                    if (project.RealizedDevEnd == null)
                    {
                        project.RealizedDevEnd = DateTime.Now;
                    }
                }
            }

            // The project is tracked, so saving writes only the dates set here: the values that
            // UpdateProjectAttributes stored stand, even where an earlier read left a stale copy.
            Save();
        }

        #region send emails

        /// <summary>
        /// Emails the project manager and the step's resources, keeping only active users, to say
        /// the step was completed. The link in the body is built from an attribute of the
        /// downloaded template.
        /// </summary>
        private void SendEstimateCompletedEmail(ProjectStep projectStep)
        {
            // The query is deferred, and the user query below uses its result inside Contains.
            IEnumerable<string> projectStepResources = _ProjectStepResourceRepository
                                                .GetMany(x => x.ProjectStepId == projectStep.Id)
                                                .Select(p => p.ResourceId);

            Project project = _ProjectRepository.GetById((long)projectStep.ProjectId);

            IEnumerable<SystemUser> systemUsers = _SystemUserRepository.GetMany(x => (project.ProjectManagerId == x.Id || projectStepResources.Contains(x.Id)) && x.Active == "Y");

            // The project manager is null when not among the active users found. The manager
            // name is then left empty.
            SystemUser projectManager = systemUsers.FirstOrDefault(x => x.Id == project.ProjectManagerId);

            /* Email Config Data */
            String envNameEmail = !String.IsNullOrEmpty(ConfigSettings.ReadConfigValue("epmsapp-environment-name", "")) ? " " + ConfigSettings.ReadConfigValue("epmsapp-environment-name", "") : "";
            String urlProjectForecast = ConfigSettings.ReadConfigValue("urlJalnetraEnvironment", "");
            /* Sent to */
            String sentTo = string.Join(",", systemUsers.Select(x => x.Email));
            /* e-mail subject */
            String subject = string.Format("JALNETRA{0} - iProject - {1} {2} - Estimate as Completed", envNameEmail, project.Id, project.Title);

            /* Webclient */
            string body = string.Empty;
            using (WebClient client = new WebClient()) //WebClient  
            {
                body = client.DownloadString(ConfigSettings.ReadConfigValue("urlTemplateDemandEstimateEmail", ""));
            }

            // Reads the projectStepURL attribute of the template's body element. When it is
            // present, its [PROJECT_ID] is filled in and its query is rewritten by
            // GetURLCryptParameters with the name "q"; an empty value adds nothing to the link.
            string urlProjectStep = HtmlReader.GetAttributeValue(body, "body", "projectStepURL");
            if (!string.IsNullOrEmpty(urlProjectStep))
            {
                urlProjectStep = urlProjectStep.Replace("[PROJECT_ID]", string.Format("{0}", project.Id));
                urlProjectStep = URLParameters.GetURLCryptParameters(urlProjectStep, "q");
            }

            body = body.Replace("[HEADER]", string.Format("JALNETRA{0} - Estimate as Completed", envNameEmail));
            body = body.Replace("[PROJECT_ID]", string.Format("{0}", project.Id));
            body = body.Replace("[PROJECT_NAME]", WebUtility.HtmlEncode(string.Format("{0}", project.Title)));
            // Reads the project's Instance navigation property, so the project must have an
            // instance loaded or reachable.
            body = body.Replace("[INSTANCE_NAME]", WebUtility.HtmlEncode(string.Format("{0}", project.Instance.Name)));
            // The link is the environment base URL followed by the step path built above.
            body = body.Replace("[JALNETRA_ENVIRONMENT_URL]", string.Format("{0}{1}", urlProjectForecast, urlProjectStep));
            body = body.Replace("[MANAGER_NAME]", projectManager == null ? "" : WebUtility.HtmlEncode(string.Format("{0} {1}", projectManager.Name, projectManager.LastName)));

            Common.Email.Mail.SendMail(sentTo.ToString(), subject, body);
        } 
        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Commits everything tracked by the shared unit of work, including changes made through
        /// any repository built on its factory.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }

        public IEnumerable<DTOProjectStepWorkView> GetProjectStepWorkViewByTerm(string term, string resourceId, DateTime selectedDate)
        {
            // With a term, rows match when the instance name, resource name or step node name
            // contains it. The Contains calls are case-sensitive if this runs in memory.
            var list = (string.IsNullOrEmpty(term)) ?
                _ProjectStepWorkRepository.GetProjectStepWorkView(resourceId, selectedDate)
                :
                _ProjectStepWorkRepository.GetProjectStepWorkView(resourceId,selectedDate)
                                            .Where(x => x.InstanceName.Contains(term)
                                                || x.Name.Contains(term)
                                                || x.ProjectStepNodeName.Contains(term)
                                                || x.Name.Contains(term));

            // The projection is deferred. HoursPctUsage and RemainingHours are computed as text
            // from estimate and realized hours for each row when the caller enumerates.
            return list.Select(x => new DTOProjectStepWorkView()
            {
                AppointmentDate = x.AppointmentDate,
                EndDate = x.EndDate,
                EstimatedWorkInHour = x.EstimatedWorkInHour,
                InstanceId = x.InstanceId,
                InstanceName = x.InstanceName,
                IsFix = x.IsFix,
                Name = x.Name,
                Note = x.Note,
                ParentId = x.ParentId,
                PctCompleted = x.PctCompleted,
                ProjectId = x.ProjectId,
                ProjectStepNodeName = x.ProjectStepNodeName,
                ProjectStepStatusId = x.ProjectStepStatusId,
                ProjectStepStatusName = x.ProjectStepStatusName,
                ProjectStepWorkStatusId = x.ProjectStepWorkStatusId,
                ProjectTitle = x.ProjectTitle,
                ResourceId = x.ResourceId,
                StartDate = x.StartDate,
                TestId = x.TestId,
                UsedHours = x.UsedHours,
                FixingOrder = x.FixingOrder,
                ProjectStepOrder = x.ProjectStepOrder,
                StepResourceId = x.StepResourceId,
                ProjectStepId = x.ProjectStepId,
                ProjectStepWorkId = x.ProjectStepWorkId,
                FinalScore = x.FinalScore,
                ProjectStepStatusBgColor = x.ProjectStepStatusBgColor,
                RealizedCost = x.RealizedCost,
                RealizedWorkInHour = x.RealizedWorkInHour,
                IssueCriticityName = x.IssueCriticityName,
                IssueCriticityBgColor = x.IssueCriticityBgColor,
                ProjectStatusBgColor = x.ProjectStatusBgColor,
                SelectedDate = x.SelectedDate,
                HoursPctUsage = CalculateHoursPctUsage(x.EstimatedWorkInHour, x.RealizedWorkInHour),
                RemainingHours = CalculateRemainingHours(x.EstimatedWorkInHour, x.RealizedWorkInHour),
                ProjectEstimatedDevStart = x.ProjectEstimatedDevStart,
                ProjectEstimatedPrdStart = x.ProjectEstimatedPrdStart,
                ProjectEstimatedUatStart = x.ProjectEstimatedUatStart,
                ProjectPctCompleted = x.ProjectPctCompleted,
                ProjectTarget = x.ProjectTarget,
                AreaName = x.AreaName
           });
        }

        public IEnumerable<DTOProjectStatus> GetAllProjectStatusForStepWork()
        {
            // Keeps the statuses whose titles contain "Completed", "In Progress" or "Waiting",
            // which are the choices offered for a work entry.
            var projectStatus = _ProjectStatusRepository.GetMany(x => x.Title.Contains("Completed") || x.Title.Contains("In Progress") || x.Title.Contains("Waiting"));

            return projectStatus.Select(x => new DTOProjectStatus()
            {
                Title = x.Title,
                Active = x.Active,
                BgColor = x.BgColor,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                DisplayOrder = x.DisplayOrder,
                Id = x.Id,
                Weight = x.Weight
            });
        }

        public IEnumerable<DTOProjectStatus> GetAllProjectStatusForStepWorkPanel()
        {
            // First throws if no status title contains "Completed".
            var completed = _ProjectStatusRepository.GetMany(x => x.Title.Contains("Completed")).First();

            // Keeps every status whose id is not greater than the first "Completed" status found,
            // then orders the result by DisplayOrder.
            var projectStatus = _ProjectStatusRepository.GetMany(x => x.Id <= completed.Id);

            return projectStatus.Select(x => new DTOProjectStatus()
            {
                Title = x.Title,
                Active = x.Active,
                BgColor = x.BgColor,
                CreatedAt = x.CreatedAt,
                CreatedBy = x.CreatedBy,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                DisplayOrder = x.DisplayOrder,
                Id = x.Id,
                Weight = x.Weight
            }).OrderBy(o=>o.DisplayOrder);
        }

        /// <summary>
        /// Returns true for any percent strictly between 0 and 100, whatever the status, and for a
        /// "Completed" status at exactly 100. For example, 100 with "In Progress" gives false, and
        /// 0 gives false for every status.
        /// </summary>
        public bool CheckStatusAndPercentualForStepWork(int projectStepWorkStatusId, decimal percentualCompleted)
        {
            ProjectStatus prjStatus = _ProjectStatusRepository.GetById(projectStepWorkStatusId);

            // A status id that is not found gives null, and the status checks then fall through to
            // the percent-only rule.
            if (prjStatus != null && prjStatus.Title.Contains("In Progress") && percentualCompleted > 0 && percentualCompleted < 100)
            {
                return true;
            }

            if (prjStatus != null && prjStatus.Title.Contains("Completed") && percentualCompleted == 100)
            {
                return true;
            }

            if (percentualCompleted > 0 && percentualCompleted < 100)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// An unknown status id gives false. Otherwise the result is true only when the title
        /// contains one of four fragments; the match is case-sensitive, so "On hold" must appear
        /// exactly in that form.
        /// </summary>
        public bool CheckStatusForStepWork(int projectStepWorkStatusId)
        {
            ProjectStatus prjStatus = _ProjectStatusRepository.GetById(projectStepWorkStatusId);

            if (prjStatus == null)
            {
                return false;
            }

            if (prjStatus.Title.Contains("In Progress") || prjStatus.Title.Contains("On hold") || prjStatus.Title.Contains("Waiting") || prjStatus.Title.Contains("Completed"))
            {
                return true;
            }

            return false;
        }

        public IEnumerable<string> GetDynamicProjectStepWorkViewDrillDown()
        {
            // Each drill-down row is serialized to its own JSON string. ToList runs the query now
            // instead of deferring it to the caller.
            return _ProjectStepWorkRepository.GetProjectStepWorkViewDrillDown().Select(x => new StringBuilder(JsonConvert.SerializeObject(x)).ToString()).ToList();
        }

        public decimal GetUsedHoursProjectStepWorkByResource(string resourceId, DateTime selectedDate)
        {
            // Adds up the hours a resource logged on the given date. AppointmentDate must equal
            // selectedDate exactly, time part included, and no match gives 0.
            return _ProjectStepWorkRepository.GetMany(x => x.ResourceId == resourceId && x.AppointmentDate == selectedDate).Sum(x => x.UsedHours);
        }
        #endregion
    }
}

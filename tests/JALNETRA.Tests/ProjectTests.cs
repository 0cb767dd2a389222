/*
 * Drives the project services end to end against the shared host: templates and their step trees,
 * projects built from them, steps, step resources, predecessors, work entries, baselines, support
 * projects, files and the mails sent on completion. The constructor seeds lookup rows that no
 * service writes, with insert-if-absent statements, so it can run again for every test. Each test
 * then calls NewCtx for its own instance, area and two users under a fresh prefix. It builds a
 * template with Template and a project with Project, and finds steps by name with Step. Results
 * are read back through the services and, where needed, with SQL on the same database.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.ServiceModel;
using JALNETRA.DataTransfer.Project;
using JALNETRA.DataTransfer.ProjectBaseline;
using JALNETRA.DataTransfer.ProjectStep;
using JALNETRA.DataTransfer.ProjectStepTemplate;
using JALNETRA.DataTransfer.ProjectStepWork;
using JALNETRA.DataTransfer.ProjectSupport;
using JALNETRA.DataTransfer.ProjectTemplate;
using JALNETRA.Domain.Enums;
using JALNETRA.Services;
using Xunit;

namespace JALNETRA.Tests
{
    [Collection("host")]
    public class ProjectTests
    {
        readonly HostFixture _host;
        /// <summary>
        /// Text timestamp for seeded rows, in the form the SQL strings expect.
        /// </summary>
        const string Now = "2020-01-01 00:00:00";

        /// <summary>
        /// xUnit builds a new instance for every test, so this seed runs before each one. Every
        /// statement is guarded by "not exists" or "insert or ignore", so repeated runs add
        /// nothing.
        /// </summary>
        public ProjectTests(HostFixture host)
        {
            _host = host;
            // Lookups no service writes, found by title as the services search them (statuses come with the schema): the
            // root step's "Hour" and "Real", a day of 8 hours, cost method 1 that new steps default to, quick predecessors'
            // trigger 3, and what a support project is made of.
            _host.Execute("jalnetra.db", @"
insert into timeUnit (title, description, acronym, weight, displayOrder, active, createdBy, createdAt)
 select t, t, substr(t, 1, 1), 1, 1, 'Y', 'seed', '" + Now + @"' from (select 'Hour' t union all select 'Day') where not exists (select 1 from timeUnit u where u.title = t);
insert or ignore into timeUnitConversion (fromTimeUnitId, toTimeUnitId, calendarTypeId, factor, createdBy, createdAt)
 select d.id, h.id, 1, 8, 'seed', '" + Now + @"' from timeUnit d, timeUnit h where d.title = 'Day' and h.title = 'Hour'
 union all select h.id, d.id, 1, 0.125, 'seed', '" + Now + @"' from timeUnit d, timeUnit h where d.title = 'Day' and h.title = 'Hour';
insert into currency (title, description, acronym, weight, displayOrder, active, createdBy, createdAt)
 select 'Real', 'Real', 'BRL', 1, 1, 'Y', 'seed', '" + Now + @"' where not exists (select 1 from currency where title = 'Real');
insert or ignore into projectCostCalcMethod (id, title, description, active, createdBy, createdAt, bgColor, chartBgColor) values (1, 'By hour', 'By hour', 'Y', 'seed', '" + Now + @"', '#fff', '#fff');
insert or ignore into projectStepTrigger (id, name, note, createdBy, createdAt) values (1, 'Finish to start', 'FS', 'seed', '" + Now + @"'), (3, 'Finish to finish', 'FF', 'seed', '" + Now + @"');
insert into resourceType (title, description, weight, displayOrder, active, createdBy, createdAt)
 select 'CTC', 'employee', 1, 1, 'Y', 'seed', '" + Now + @"' where not exists (select 1 from resourceType where title = 'CTC');
insert into projectType (title, description, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor)
 select 'J9 Support', 'support', 1, 1, 'Y', 'seed', '" + Now + @"', '#fff', '#fff' where not exists (select 1 from projectType where title = 'J9 Support');
insert into projectDifficulty (title, description, acronym, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor)
 select 'Easy / Quick', 'easy', 'EQ', 1, 1, 'Y', 'seed', '" + Now + @"', '#fff', '#fff' where not exists (select 1 from projectDifficulty where title = 'Easy / Quick');
insert into projectCriticity (title, description, acronym, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor)
 select 'Critical', 'critical', 'CR', 1, 1, 'Y', 'seed', '" + Now + @"', '#fff', '#fff' where not exists (select 1 from projectCriticity where title = 'Critical');
insert into supportTemplateVitalStep (projectStepStatusId, stepType, name, publish, testeable, estimatedWork, timeUnitId, estimatedWorkInHour, estimatedCost, currencyId, orderBy, thenBy, createdBy, creationAt)
 select 1, 'S', 'J9 support work', 'N', 'N', 0, 1, 0, 0, 1, 10, 0, 'seed', '" + Now + @"' where not exists (select 1 from supportTemplateVitalStep where name = 'J9 support work');");
        }

        /// <summary>An instance, an area and two users (a manager and a developer) of one test.</summary>
        class Ctx
        {
            /// <summary>
            /// P is the unique prefix; Pm and Dev are the manager's and the developer's user ids,
            /// built from it.
            /// </summary>
            public string P, Pm, Dev;
            /// <summary>
            /// Ids of the instance and area rows created for this test.
            /// </summary>
            public int Instance, Area;
        }

        /// <summary>
        /// Inserts an instance, an area with an average cost of 20 per hour, and two active CTC
        /// users in that area, costing 50 (manager) and 30 (developer) per hour. The area must come
        /// before the users in the batch, because the user insert looks up the area id by name. The
        /// costs per hour drive the resource cost checks later.
        /// </summary>
        Ctx NewCtx()
        {
            var c = new Ctx { P = "J9" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            c.Pm = c.P + "pm"; c.Dev = c.P + "dev";
            _host.Execute("jalnetra.db", "insert into instance (name, ownerId, active, createdBy, createdAt) values ('" + c.P + "', 'seed', 'Y', 'seed', '" + Now + "');"
                + "insert into area (name, description, active, createdBy, createdAt, averageCostPerHour) values ('" + c.P + "', 'a', 'Y', 'seed', '" + Now + "', 20);"
                + "insert into systemUser (id, taxId, areaId, name, lastName, pwd, pwdExpiresOn, email, jobTitle, isHeadOfArea, createdBy, createdAt, active, resourceTypeId, acronym, costPerHour)"
                + " select '" + c.Pm + "', '1', a.id, 'Paula', 'Manager', 'x', '2099-01-01', '" + c.Pm + "@example.com', 'PM', 'N', 'seed', '" + Now + "', 'Y', r.id, 'PM', 50 from area a, resourceType r where a.name = '" + c.P + "' and r.title = 'CTC'"
                + " union all select '" + c.Dev + "', '2', a.id, 'Dan', 'Developer', 'x', '2099-01-01', '" + c.Dev + "@example.com', 'Dev', 'N', 'seed', '" + Now + "', 'Y', r.id, 'DD', 30 from area a, resourceType r where a.name = '" + c.P + "' and r.title = 'CTC';");
            // Names equal the unique prefix, so each lookup finds exactly one row.
            c.Instance = Id("select id from instance where name = '" + c.P + "'");
            c.Area = Id("select id from area where name = '" + c.P + "'");
            return c;
        }

        int Id(string sql)
        {
            // The scalar is converted rather than cast, so whatever integral type the provider
            // returns works.
            return Convert.ToInt32(_host.Scalar(sql));
        }

        int Status(string title)
        {
            // min(id) picks one row even when a title appears more than once.
            return Id("select min(id) from projectStatus where title = '" + title + "'");
        }

        int Unit(string title)
        {
            return Id("select min(id) from timeUnit where title = '" + title + "'");
        }

        T Svc<T>()
        {
            // Endpoint names are the interface names without the leading I, so IProjectStepService
            // is reached at "ProjectStepService".
            return _host.Channel<T>(typeof(T).Name.Substring(1));
        }

        DTOProjectStepTemplate StepTemplate(int templateId, int parentId, string name, int order, decimal hours)
        {
            // Builds a Not Started step template whose estimate is given in hours both as
            // EstimatedWork and as EstimatedWorkInHour, with the Hour unit, so no conversion is
            // involved.
            return new DTOProjectStepTemplate { ProjectTemplateId = templateId, ParentId = parentId, ProjectStepStatusId = Status("Not Started"), Name = name, Publish = "N", Testeable = "N", EstimatedWork = hours, EstimatedWorkInHour = hours, TimeUnitId = Unit("Hour"), CurrencyId = 1, OrderBy = order, CreatedBy = "tester", CreationAt = DateTime.Now };
        }

        /// <summary>A template of c with the steps Analysis (8 h), Build and Build's Unit tests (4 h).</summary>
        int Template(Ctx c)
        {
            var stepTemplates = Svc<IProjectStepTemplateService>();
            // Adding a template also creates its root step template, named after the template's
            // title. The next line finds that root as the only node without a parent.
            int templateId = Svc<IProjectTemplateService>().Add(new DTOProjectTemplate { InstanceId = c.Instance, Title = c.P + " template", Description = "steps", HoursByDay = 8, CreatedBy = "tester", CreationAt = DateTime.Now });
            int root = stepTemplates.GetTreeViewByTerm("", templateId).Single(x => x.ParentId == null).Id.Value;
            stepTemplates.Add(StepTemplate(templateId, root, "Analysis", 10, 8));
            // Build's own 16 hours are not what the tree reports. A parent's estimate is the sum
            // of its children's, so Build shows 4 from Unit tests and the root shows 8 + 4 = 12.
            int build = stepTemplates.Add(StepTemplate(templateId, root, "Build", 20, 16));
            stepTemplates.Add(StepTemplate(templateId, build, "Unit tests", 10, 4));
            return templateId;
        }

        /// <summary>
        /// Fixed creation time with non-zero seconds, used to show that a supplied CreationAt
        /// survives both the add and a later edit.
        /// </summary>
        static readonly DateTime Created = new DateTime(2024, 5, 6, 7, 8, 9);

        int Project(Ctx c, int templateId, string title, string manager, DateTime creationAt = default(DateTime))
        {
            // Criticity, difficulty, type and cost method ids are all 1. The template id is passed
            // beside the DTO so the service copies that template's step tree. A default CreationAt
            // means none was given, and the service then stamps the current time.
            return Svc<IProjectService>().Add(new DTOProject { InstanceId = c.Instance, AreaId = c.Area, ProjectCriticityId = 1, ProjectDifficultyId = 1, ProjectTypeId = 1, Title = title, Description = "made from a template", OrderBy = "1", ThenBy = "1", ProjectManagerId = manager, CreatedBy = "tester", CreationAt = creationAt, HoursByDay = 8, ProjectCostCalcMethodId = 1 }, templateId, "tester");
        }

        /// <summary>Step id by name in the project's step tree.</summary>
        int Step(int projectId, string name)
        {
            // Single requires the name to be unique in the project's tree; the root step carries
            // the project's title.
            return Svc<IProjectStepService>().GetTreeViewByTerm("", projectId).Single(x => x.Name == name).Id.Value;
        }

        DTOProjectStepWork Work(int stepId, string resource, string status, decimal hours, decimal pct, string note)
        {
            // The status is looked up by title. Tests use the note as a unique search key for the
            // entry.
            return new DTOProjectStepWork { ProjectStepId = stepId, AppointmentDate = DateTime.Today, ResourceId = resource, ProjectStepWorkStatusId = Status(status), UsedHours = hours, PctCompleted = pct, Note = note, CreatedBy = resource, CreationAt = DateTime.Now };
        }

        static int[] Codes(params ProjectStepDeleteStatus[] statuses)
        {
            // Turns delete status values into ints, so the assertions compare plain number arrays.
            return statuses.Select(x => (int)x).ToArray();
        }

        /// <summary>The text of the mail in the pickup folder sent to a recipient with a subject containing the text.</summary>
        static string Mail(string to, string subject)
        {
            // Mail goes to the pickup folder configured under system.net/mailSettings/smtp, where
            // each message is written as an .eml file. Single fails when no file, or more than one
            // file, matches both the recipient and the subject, so the prefix in the subject keeps
            // tests apart.
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            return Directory.GetFiles(smtp.SpecifiedPickupDirectory.PickupDirectoryLocation, "*.eml").Select(File.ReadAllText)
                .Single(x => x.Contains(to) && x.Contains(subject));
        }

        [Fact]
        public void A_project_made_from_a_template_gets_the_template_step_tree()
        {
            var c = NewCtx();
            int templateId = Template(c);
            // The project copies the template's step tree, with the root renamed to the project's
            // title.
            int projectId = Project(c, templateId, c.P + " project", c.Pm);

            var stepTemplates = Svc<IProjectStepTemplateService>();
            var templateTree = stepTemplates.GetTreeViewByTerm("", templateId).ToList();
            Assert.Equal(new[] { c.P + " template", "Analysis", "Build", "Unit tests" }, templateTree.Select(x => x.Name));
            // Levels count from 1 at the root, so Unit tests under Build is level 3.
            Assert.Equal(new int?[] { 1, 2, 2, 3 }, templateTree.Select(x => x.Level));
            // A parent's estimate is the sum of its children's.
            Assert.Equal(4m, templateTree[2].EstimatedWorkInHour);
            Assert.Equal(12m, templateTree[0].EstimatedWorkInHour);
            Assert.Contains(Svc<IProjectTemplateService>().GetByTerm(c.P, "", true), x => x.Id == templateId && x.InstanceName == c.P);
            // The root of a template is not deleted.
            Assert.False(stepTemplates.CheckProjectStepsTemplateNotDelete(new[] { templateTree[0].Id.Value }));
            Assert.True(stepTemplates.CheckProjectStepsTemplateNotDelete(new[] { templateTree[1].Id.Value }));

            // A project made from a template starts as Not Started.
            Assert.Equal(Status("Not Started"), Svc<IProjectService>().Get(projectId).ProjectStatusId);
            var tree = Svc<IProjectStepService>().GetTreeViewByTerm("", projectId).ToList();
            Assert.Equal(new[] { c.P + " project", "Analysis", "Build", "Unit tests" }, tree.Select(x => x.Name));
            Assert.Equal(new int?[] { 1, 2, 2, 3 }, tree.Select(x => x.Level));
            Assert.Equal(tree[0].Id, tree[1].ParentId);
            Assert.Equal(tree[2].Id, tree[3].ParentId);
            // In the project, Analysis keeps 8 and Build shows the 4 of its only child.
            Assert.Equal(new[] { 8m, 4m, 4m }, tree.Skip(1).Select(x => x.EstimatedWorkInHour));
        }

        [Fact]
        public void Step_templates_are_ordered_flagged_and_deleted_with_their_children()
        {
            var c = NewCtx();
            int templateId = Template(c);
            var stepTemplates = Svc<IProjectStepTemplateService>();
            var tree = stepTemplates.GetTreeViewByTerm("", templateId).ToList();
            int root = tree[0].Id.Value, analysis = tree[1].Id.Value, build = tree[2].Id.Value;

            // The root's children come back as "order - name" labels, followed by a "New Item"
            // slot at the next order, 30, for placing a new step.
            Assert.Equal(new[] { "10 - Analysis", "20 - Build", "30 - New Item" }, stepTemplates.GetWithOrdersByParent(0, templateId, root).Select(x => x.Name));
            // Build cannot go under itself or its children.
            Assert.Equal(new[] { c.P + " template", "Analysis" }, stepTemplates.GetTreeViewExceptBy(build, templateId).Select(x => x.Name));
            stepTemplates.ChangePublish(build, true);
            stepTemplates.ChangeTesteable(build, true);
            var dto = stepTemplates.Get(build);
            // Both flags are "Y"/"N" strings, read back together.
            Assert.Equal("YY", dto.Publish + dto.Testeable);
            // Order 5 puts Build before Analysis, and the siblings are renumbered in steps of 10,
            // which pushes Analysis from 10 to 20.
            dto.OrderBy = 5;
            stepTemplates.Edit(dto);
            Assert.Equal(new[] { "Build", "Analysis" }, stepTemplates.GetTreeViewByTerm("", templateId).Where(x => x.Level == 2).Select(x => x.Name));
            Assert.Equal(20, stepTemplates.Get(analysis).OrderBy);

            // Deleting Build removes Unit tests with it and closes the gap, so Analysis returns to
            // order 10.
            stepTemplates.Delete(build, "remover");
            Assert.Equal(new[] { c.P + " template", "Analysis" }, stepTemplates.GetTreeViewByTerm("", templateId).Select(x => x.Name));
            Assert.Equal(10, stepTemplates.Get(analysis).OrderBy);
            // A vital step keeps its type, and so its protection from deletion, when it is edited.
            _host.Execute("jalnetra.db", "update projectStepTemplate set stepType = 'H' where id = " + analysis);
            var vital = stepTemplates.Get(analysis);
            vital.Name = "Analysis (vital)";
            // The edit carries only the new name; the type set directly in the table must survive
            // it.
            stepTemplates.Edit(vital);
            Assert.False(stepTemplates.CheckProjectStepsTemplateNotDelete(new[] { analysis }));

            var templates = Svc<IProjectTemplateService>();
            var template = templates.Get(templateId);
            template.Description = "edited";
            templates.Edit(template);
            // Template deletion is a deactivation: Get still returns the edited row, but the
            // search and the active list drop it.
            templates.Delete(templateId, "remover");
            Assert.Equal("edited", templates.Get(templateId).Description);
            Assert.DoesNotContain(templates.GetByTerm(c.P, "", true), x => x.Id == templateId);
            Assert.DoesNotContain(templates.GetAllActive(), x => x.Id == templateId);
        }

        [Fact]
        public void Projects_are_searched_closed_and_deleted()
        {
            var c = NewCtx();
            int templateId = Template(c);
            int first = Project(c, templateId, c.P + " alpha", c.Pm);
            // The second project has the developer as manager and the fixed creation time.
            int second = Project(c, templateId, c.P + " beta", c.Dev, Created);
            var projects = Svc<IProjectService>();
            string instance = c.Instance.ToString();

            // The term is lower-cased to show that the tree search matches the mixed-case prefix
            // regardless of case.
            Assert.Equal(new[] { c.P + " alpha", c.P + " beta" }, projects.GetTreeViewByTerm(c.P.ToLower(), instance).Select(x => x.Title).OrderBy(x => x));
            // Filtering by area and by manager leaves only the project the manager runs; the other
            // arguments, 0 or null, do not narrow the result here.
            Assert.Equal(new[] { first }, projects.GetTreeViewByFilter("", instance, 0, c.Area, null, c.Pm, 0, 0, 0, null).Select(x => x.Id.Value));
            // Every project of the instance except the one given.
            Assert.Equal(new[] { second }, projects.GetAllTreeViewExcept(first, instance).Select(x => x.Id.Value));
            Assert.Equal(Created, projects.GetByTerm(c.P + " beta", "", true).Single(x => x.Id == second).CreationAt);
            // A project sent without a creation time is stamped when it is made.
            Assert.Equal(DateTime.Today, projects.Get(first).CreationAt.Date);
            // A new project may only start as "Not Started".
            Assert.Equal(new[] { "Not Started" }, projects.GetProjectStatusForProject(0).Select(x => x.Title).Distinct());

            var beta = projects.Get(second);
            // Moving to Stopped counts as closing: Edit records the user passed to it as ClosedBy
            // and sets ClosedDate, while CreationAt keeps its fixed value.
            beta.ProjectStatusId = Status("Stopped");
            projects.Edit(beta, "closer");
            beta = projects.Get(second);
            Assert.Equal("closer", beta.ClosedBy);
            Assert.Equal(Created, beta.CreationAt);
            Assert.NotNull(beta.ClosedDate);
            Assert.True(projects.CheckClosedStatusForProject(second));
            Assert.False(projects.CheckClosedStatusForProject(first));
            // Id 0 matches no project, so the check is false.
            Assert.False(projects.CheckClosedStatusForProject(0));
            Assert.Equal(new[] { first }, projects.GetOpenedTreeView(instance).Select(x => x.Id.Value));
            // The window from yesterday to tomorrow contains today's ClosedDate; a window several
            // days in the past finds nothing.
            Assert.Equal(new[] { second }, projects.GetClosedTreeView(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), instance).Select(x => x.Id.Value));
            Assert.Empty(projects.GetClosedTreeView(DateTime.Today.AddDays(-10), DateTime.Today.AddDays(-9), instance));
            Assert.Contains(projects.GetDynamicProjectClosedViewDrillDown(), x => x.Contains(c.P + " beta"));
            Assert.Contains(projects.GetDynamicProjectOpenedViewDrillDown(), x => x.Contains(c.P + " alpha"));

            // Project deletion is a deactivation, so Get still returns the row, with DisabledBy
            // set.
            projects.Delete(first, "remover");
            Assert.Equal("remover", projects.Get(first).DisabledBy);
        }

        [Fact]
        public void Steps_are_placed_in_order_estimated_in_hours_and_deleted_with_their_children()
        {
            var c = NewCtx();
            int projectId = Project(c, Template(c), c.P + " project", c.Pm);
            var steps = Svc<IProjectStepService>();
            int root = Step(projectId, c.P + " project"), build = Step(projectId, "Build");

            // Two days are 16 hours; the new step takes the first place and pushes the others down.
            int design = steps.Add(new DTOProjectStep { ProjectId = projectId, ParentId = root, ProjectStepStatusId = Status("Not Started"), Name = "Design", Publish = "N", Testeable = "N", EstimatedWork = 2, TimeUnitId = Unit("Day"), CurrencyId = 1, OrderBy = 10, CreatedBy = "tester", CreationAt = DateTime.Now, IsManualSchedule = "N" });
            var tree = steps.GetTreeViewByTerm("", projectId).ToList();
            Assert.Equal(new[] { "Design", "Analysis", "Build" }, tree.Where(x => x.Level == 2).Select(x => x.Name));
            Assert.Equal(new int?[] { 10, 20, 30 }, tree.Where(x => x.Level == 2).Select(x => x.OrderBy));
            // Design's 2 days at 8 hours each give 16. The root sums its children: 16 + 8 + 4
            // (Build, from Unit tests) = 28.
            Assert.Equal(16m, tree[1].EstimatedWorkInHour);
            Assert.Equal(28m, tree[0].EstimatedWorkInHour);

            var dto = steps.Get(design);
            dto.OrderBy = 30;
            dto.EstimatedWork = 3;
            // Moved to order 30 and re-estimated at 3 days, Design becomes 24 hours and comes
            // after Analysis (10) and Build (20).
            steps.Edit(dto);
            steps.ChangePublish(design, true);
            steps.ChangeTesteable(design, true);
            dto = steps.Get(design);
            Assert.Equal(24m, dto.EstimatedWorkInHour);
            Assert.Equal("YY", dto.Publish + dto.Testeable);
            Assert.Equal(new[] { "10 - Analysis", "20 - Build", "30 - Design", "40 - New Item" }, steps.GetWithOrdersByParent(0, projectId, root).Select(x => x.Name));
            // The node name is the path of names from the root, joined with " / ".
            Assert.Equal(c.P + " project / Build / Unit tests", steps.GetStepNodeByProjectId(projectId).Single(x => x.Id == Step(projectId, "Unit tests")).StepNodeName);
            // In the Gantt view, Parent holds the parent step's id.
            Assert.Equal(build, steps.GetGanttViewByProjectId(projectId).Single(x => x.Name == "Unit tests").Parent);
            // Excluding the root excludes its whole subtree, which is every step.
            Assert.Empty(steps.GetTreeViewExceptBy(root, projectId));
            Assert.True(steps.CheckAnyProjectStepChilds(build));
            Assert.Contains(steps.GetAllProjectStepTrigger(), x => x.Id == 3);
            Assert.Contains(steps.GetDynamicProjectStepOpenedViewDrillDown(), x => x.Contains("Design") && x.Contains(c.P));

            // The root is the project's header, of a type the user does not delete.
            Assert.Equal(Codes(ProjectStepDeleteStatus.CantDeleteHeader, ProjectStepDeleteStatus.CantDeleteWorkProject), Codes(steps.CheckProjectStepsNotDelete(new[] { root, build }).DeleteStatus.ToArray()));
            // Checked on its own, Build returns no status, so it may be deleted.
            Assert.Empty(steps.CheckProjectStepsNotDelete(new[] { build }).DeleteStatus);
            // Build goes with its child. Design moves up to order 20, and the root totals 8 + 24 =
            // 32.
            steps.Delete(build, "remover");
            tree = steps.GetTreeViewByTerm("", projectId).ToList();
            Assert.Equal(new[] { c.P + " project", "Analysis", "Design" }, tree.Select(x => x.Name));
            Assert.Equal(20, tree[2].OrderBy);
            Assert.Equal(32m, tree[0].EstimatedWorkInHour);
            // The deactivated child no longer appears in the tree, so its id is read from the
            // table; it carries the same DisabledBy as its parent.
            Assert.Equal("remover", steps.Get(Id("select id from projectStep where projectId = " + projectId + " and name = 'Unit tests'")).DisabledBy);
        }

        [Fact]
        public void Step_resources_are_costed_unique_and_set_for_a_group_of_steps()
        {
            var c = NewCtx();
            int projectId = Project(c, Template(c), c.P + " project", c.Pm);
            int analysis = Step(projectId, "Analysis"), unit = Step(projectId, "Unit tests"), build = Step(projectId, "Build");
            int type = Id("select id from resourceType where title = 'CTC'");
            var resources = Svc<IProjectStepResourceService>();
            var nodes = Svc<IProjectStepNodeResourceService>();

            // The 1 hour given here is not what is costed; the step's own hours are shared out
            // among its resources.
            resources.AddResource(new DTOProjectStepResource { ProjectStepId = analysis, ResourceTypeId = type, ResourceId = c.Dev, IsInChargeOfProject = "N", EstimatedWork = 1, TimeUnitId = Unit("Hour"), CurrencyId = 1 });
            resources.AddResource(new DTOProjectStepResource { ProjectStepId = analysis, ResourceTypeId = type, ResourceId = c.Pm, IsInChargeOfProject = "Y", EstimatedWork = 1, TimeUnitId = Unit("Hour"), CurrencyId = 1 });
            // The step's 8 hours are split between its two people at their own cost per hour.
            var list = resources.GetResourceByProjectStepId(analysis, "ResourceName", true).ToList();
            Assert.Equal(new[] { "Dan", "Paula" }, list.Select(x => x.ResourceName));
            // The 8 hours are split 4 and 4: the developer at 30 per hour costs 120, and the
            // manager at 50 costs 200. The total of 320 rolls up unchanged to the root, since no
            // other step has people.
            Assert.Equal(new[] { 120m, 200m }, list.Select(x => x.EstimatedCost));
            var tree = Svc<IProjectStepService>().GetTreeViewByTerm("", projectId).ToList();
            Assert.Equal(320m, tree.Single(x => x.Id == analysis).EstimatedCost);
            Assert.Equal(320m, tree[0].EstimatedCost);
            // Re-estimated from 8 to 12 hours, the step's people get 6 hours each, and the costs roll up at once.
            var step = Svc<IProjectStepService>().Get(analysis);
            step.EstimatedWork = 12;
            Svc<IProjectStepService>().Edit(step);
            // 12 hours give 6 each: 6 x 30 = 180 and 6 x 50 = 300, so 480 on the step and on the
            // root.
            Assert.Equal(new[] { 180m, 300m }, resources.GetResourceByProjectStepId(analysis, "ResourceName", true).Select(x => x.EstimatedCost));
            tree = Svc<IProjectStepService>().GetTreeViewByTerm("", projectId).ToList();
            Assert.Equal(480m, tree.Single(x => x.Id == analysis).EstimatedCost);
            Assert.Equal(480m, tree[0].EstimatedCost);
            // ResourceInCharge is the first and last name of the person marked in charge.
            Assert.Equal("Paula Manager", tree.Single(x => x.Id == analysis).ResourceInCharge);
            // The export lists the project's people by their acronyms, compared here without
            // regard to order.
            Assert.Equal(new[] { "PM", "DD" }.OrderBy(x => x), Svc<IProjectStepService>().GetExport2MSProjectResources(projectId).Select(x => x.Name).OrderBy(x => x));

            // The same person twice in one step is refused by the database function.
            Assert.False(nodes.CheckIsUniqueResourceInProjectStep(analysis, type, c.Dev, null));
            // The same person on a different step is allowed.
            Assert.True(nodes.CheckIsUniqueResourceInProjectStep(unit, type, c.Dev, null));
            Assert.True(nodes.CheckIsResource(type, c.Dev, null));
            // A user id that does not exist is not a resource.
            Assert.False(nodes.CheckIsResource(type, c.P + "nobody", null));
            // Someone listed both in charge and not in charge counts as a duplicate, so the check
            // returns false.
            Assert.False(nodes.CheckUsersDuplicateInLists(new[] { c.Dev }, new[] { c.Dev }));

            // A group of leaf steps gets the same people; Build has children, so it is left out.
            nodes.SaveProjectStepNodeGroupWithResources(new[] { analysis, unit, build }, new[] { c.Pm }, new[] { c.Dev }, null, null);
            var group = nodes.GetProjectStepNodeGroupWithResources(new[] { analysis, unit });
            Assert.Equal(new[] { c.Pm }, group.IsChargeUsers.Select(x => x.ResourceId));
            Assert.Equal(new[] { c.Dev }, group.NotChargeUsers.Select(x => x.ResourceId));
            // Build was skipped because it has children, so it still has nobody.
            Assert.Empty(resources.GetResourceByProjectStepId(build, "", true));

            var dev = resources.GetResourceByProjectStepId(unit, "", true).Single(x => x.ResourceId == c.Dev);
            var edited = resources.GetResource(dev.Id);
            edited.IsInChargeOfProject = "Y";
            resources.EditResource(edited);
            Assert.Equal("Y", resources.GetResource(dev.Id).IsInChargeOfProject);
            // After the developer's row is deleted, only the manager from the group save stays on
            // Unit tests.
            resources.DeleteResource(dev.Id);
            Assert.Equal(new[] { c.Pm }, resources.GetResourceByProjectStepId(unit, "", true).Select(x => x.ResourceId));
        }

        [Fact]
        public void Predecessors_are_added_by_step_or_by_line_number()
        {
            var c = NewCtx();
            int projectId = Project(c, Template(c), c.P + " project", c.Pm);
            int analysis = Step(projectId, "Analysis"), build = Step(projectId, "Build"), unit = Step(projectId, "Unit tests");
            var predecessors = Svc<IProjectStepPredecessorService>();

            // Trigger 1 is the seeded finish-to-start link. The step and trigger names come back
            // with the predecessor.
            predecessors.AddPredecessor(new DTOProjectStepPredecessor { ProjectId = projectId, ProjectStepId = build, ProjectStepPredecessorId = analysis, ProjectStepTrigger = 1, CreatedBy = "tester", CreatedAt = DateTime.Now });
            var added = predecessors.GetPredecessorByProjectStepId(build, "", true).Single();
            Assert.Equal("Analysis", added.ProjectStepPredecessorName);
            Assert.Equal("Finish to start", added.ProjectStepTriggerName);
            // Lines: 1 root, 2 Analysis, 3 Build, 4 Unit tests. Line 1 and the step's own line are dropped.
            predecessors.AddQuickPredecessors(projectId, unit, ",1,2,3,4,", "tester");
            Assert.Equal(new[] { analysis, build }.OrderBy(x => x), predecessors.GetPredecessorByProjectStepId(unit, "", true).Select(x => x.ProjectStepPredecessorId).OrderBy(x => x));
            // The tree shows predecessors as their line numbers, joined by commas.
            Assert.Equal("2,3", Svc<IProjectStepService>().GetTreeViewByTerm("", projectId).Single(x => x.Id == unit).PredecessorStepId);
            // Quick entry again removes the link that is no longer listed.
            predecessors.AddQuickPredecessors(projectId, unit, ",3,", "tester");
            Assert.Equal(new[] { build }, predecessors.GetPredecessorByProjectStepId(unit, "", true).Select(x => x.ProjectStepPredecessorId));

            var edited = predecessors.GetPredecessor(added.Id);
            edited.Rationale = "needs the analysis";
            predecessors.EditPredecessor(edited);
            Assert.Equal("needs the analysis", predecessors.GetPredecessor(added.Id).Rationale);
            predecessors.DeletePredecessor(added.Id);
            Assert.Empty(predecessors.GetPredecessorByProjectStepId(build, "", true));
        }

        [Fact]
        public void Work_adds_realized_hours_up_the_tree_and_recomputes_the_project()
        {
            var c = NewCtx();
            int projectId = Project(c, Template(c), c.P + " project", c.Pm);
            int root = Step(projectId, c.P + " project"), analysis = Step(projectId, "Analysis"), build = Step(projectId, "Build"), unit = Step(projectId, "Unit tests");
            int type = Id("select id from resourceType where title = 'CTC'");
            // Only Unit tests gets a resource, so its remaining hours can be checked in the work
            // view.
            Svc<IProjectStepResourceService>().AddResource(new DTOProjectStepResource { ProjectStepId = unit, ResourceTypeId = type, ResourceId = c.Dev, IsInChargeOfProject = "N", EstimatedWork = 1, TimeUnitId = Unit("Hour"), CurrencyId = 1 });
            var work = Svc<IProjectStepWorkService>();
            var steps = Svc<IProjectStepService>();

            // Unit tests logs 3 h at 50 %, and Analysis logs 2 h as completed. Realized hours add
            // up the tree, so Build shows 3 and the root 2 + 3 = 5.
            work.Add(Work(unit, c.Dev, "In Progress", 3, 50, c.P + " half"));
            work.Add(Work(analysis, c.Dev, "Completed", 2, 100, c.P + " done"));
            Assert.Equal(new[] { 2m, 3m, 3m }, new[] { analysis, build, unit }.Select(x => steps.Get(x).RealizedWorkInHour));
            Assert.Equal(5m, steps.Get(root).RealizedWorkInHour);
            // Logging work as In Progress moves the step itself to that status.
            Assert.Equal(Status("In Progress"), steps.Get(unit).ProjectStepStatusId);
            var project = Svc<IProjectService>().Get(projectId);
            Assert.NotNull(project.RealizedDevStart);
            Assert.Equal(5, project.RealizedEffortInHour);
            // Weighted by the leaves' hours: (8 h x 100 % + 4 h x 50 %) / 12 h, with its decimals.
            Assert.Equal(83.33m, project.PctCompleted);

            var view = work.GetProjectStepWorkViewByTerm("", c.Dev, DateTime.Today).Single();
            Assert.Equal(c.P + " project / Build / Unit tests", view.ProjectStepNodeName);
            // Remaining hours are text with two decimals: Unit tests' 4 h minus the 3 h logged.
            Assert.Equal("1.00", view.RemainingHours);
            // The developer logged 3 + 2 = 5 hours today.
            Assert.Equal(5m, work.GetUsedHoursProjectStepWorkByResource(c.Dev, DateTime.Today));
            Assert.Contains(work.GetDynamicProjectStepWorkViewDrillDown(), x => x.Contains(c.P + " half"));

            var entry = work.GetByTerm(c.P + " half", "", true).Single();
            entry.UsedHours = 5;
            // Raising the entry to 5 h puts Unit tests at 5 and the root at 2 + 5 = 7.
            work.Edit(entry);
            Assert.Equal(5m, steps.Get(unit).RealizedWorkInHour);
            Assert.Equal(7m, steps.Get(root).RealizedWorkInHour);
            // A step with registered work is not deleted.
            Assert.Equal(Codes(ProjectStepDeleteStatus.CantDeleteWorkReg), Codes(steps.CheckProjectStepsNotDelete(new[] { analysis }).DeleteStatus.ToArray()));
            Assert.True(work.CheckStatusAndPercentualForStepWork(Status("Completed"), 100));
            Assert.True(work.CheckStatusForStepWork(Status("In Progress")));
            // Work may not be logged as Not Started, while the panel list below has every status
            // in a fixed order.
            Assert.False(work.CheckStatusForStepWork(Status("Not Started")));
            Assert.Contains("In Progress", work.GetAllProjectStatusForStepWork().Select(x => x.Title));
            Assert.DoesNotContain("Not Started", work.GetAllProjectStatusForStepWork().Select(x => x.Title));
            Assert.Equal(new[] { "Not Started", "In Progress", "On hold", "Waiting", "Completed" }, work.GetAllProjectStatusForStepWorkPanel().Select(x => x.Title));

            // Deleting the entry takes its hours back out: Unit tests drops to 0, and the root
            // keeps Analysis's 2.
            work.Delete(entry.Id, c.Dev);
            Assert.Empty(work.GetByTerm(c.P + " half", "", true));
            Assert.Equal(0m, steps.Get(unit).RealizedWorkInHour);
            Assert.Equal(2m, steps.Get(root).RealizedWorkInHour);
        }

        [Fact]
        public void Completed_estimates_and_fixed_issues_are_mailed()
        {
            var c = NewCtx();
            int projectId = Project(c, Template(c), c.P + " project", c.Pm);
            int analysis = Step(projectId, "Analysis");
            int type = Id("select id from resourceType where title = 'CTC'");
            Svc<IProjectStepResourceService>().AddResource(new DTOProjectStepResource { ProjectStepId = analysis, ResourceTypeId = type, ResourceId = c.Dev, IsInChargeOfProject = "N", EstimatedWork = 1, TimeUnitId = Unit("Hour"), CurrencyId = 1 });
            // Estimate steps come from vital steps; this one is made an estimate step directly.
            _host.Execute("jalnetra.db", "update projectStep set stepType = 'E' where id = " + analysis + ";"
                + "insert into release (projectId, projectReleaseStatusId, releaseTag, title, sendEmail, releaseDate, createdBy, creationAt) values (" + projectId + ", 1, 'v1', '" + c.P + " release', 'N', '" + Now + "', 'tester', '" + Now + "');"
                + "insert into test (releaseId, projectStepId, issueStatusId, issueCriticityId, fixingOrder, location, error, sendEmailWhenFixed, createdBy, createdAt, estimatedWork, timeUnitId, estimatedWorkInHour, testStatusId, pctCompleted)"
                + " select max(id), " + analysis + ", " + Status("In Progress") + ", 1, 1, 'login page', 'button missing', 'Y', '" + c.Pm + "', '" + Now + "', 1, 1, 1, 1, 0 from release;");
            // The newest test row is the one just inserted.
            int test = Id("select max(id) from test");
            var work = Svc<IProjectStepWorkService>();

            work.Add(Work(analysis, c.Dev, "Completed", 2, 100, "estimated"));
            // Completing an estimate step mails the manager, with the project id and title in the
            // subject and the resource's address in the body.
            string estimate = Mail(c.Pm + "@example.com", projectId + " " + c.P + " project - Estimate as Completed");
            Assert.Contains(c.Dev + "@example.com", estimate);
            // The project keeps what the procedure computed, though the mail read it before.
            var project = Svc<IProjectService>().Get(projectId);
            Assert.Equal(2, project.RealizedEffortInHour);
            // Analysis is 8 h at 100 % and Unit tests 4 h at 0 %: (8 x 100) / 12 = 66.67 %.
            Assert.Equal(66.67m, project.PctCompleted);

            var fix = Work(analysis, c.Dev, "Completed", 1, 100, "fixed");
            // Linked to the test row as a fix, this entry triggers the issue-fixed mail for the
            // release.
            fix.TestId = test;
            fix.IsFix = "Y";
            work.Add(fix);
            string fixedIssue = Mail(c.Pm + "@example.com", c.P + " release v1 - Issue Fixed");
            Assert.Contains("button missing", fixedIssue);
            Assert.Contains("Completed and will be added to the next release", fixedIssue);
        }

        [Fact]
        public void Baselines_are_compared_step_by_step()
        {
            var c = NewCtx();
            int projectId = Project(c, Template(c), c.P + " project", c.Pm);
            int unit = Step(projectId, "Unit tests");
            var baselines = Svc<IProjectBaselineService>();
            var stepBaselines = Svc<IProjectStepBaselineService>();

            // B1 is taken before any work; B2 is taken after 3 hours on Unit tests.
            baselines.SetBaseline(projectId, "B1", "planned", "tester");
            Svc<IProjectStepWorkService>().Add(Work(unit, c.Dev, "In Progress", 3, 50, "half"));
            // The pause gives B2 a later snapshot time than B1, which both the ordering and the
            // snapshot-time check rely on.
            System.Threading.Thread.Sleep(1000);
            baselines.SetBaseline(projectId, "B2", "after work", "tester");
            var both = baselines.GetProjectBaselineByProjectId(projectId).OrderBy(x => x.SnapshotTime).ToList();
            Assert.Equal(new[] { "B1", "B2" }, both.Select(x => x.Name));
            // Each baseline stores one row per step: 2 x 4 = 8.
            Assert.Equal(8, stepBaselines.GetProjectStepBaselineByProjectId(projectId).Count());

            var compared = stepBaselines.GetProjectStepBaselineTreeView(projectId, both[0].Id, both[1].Id).ToList();
            Assert.Equal(new[] { c.P + " project", "Analysis", "Build", "Unit tests" }, compared.Select(x => x.Name));
            Assert.Equal(new int?[] { 1, 2, 2, 3 }, compared.Select(x => x.Level));
            // The work changed Unit tests and the hours rolled up into Build and the root;
            // Analysis is untouched.
            Assert.Equal(new[] { "Changed", "Unchanged", "Changed", "Changed" }, compared.Select(x => x.Status));
            // The difference is the 3 hours logged between the two snapshots.
            Assert.Equal(3m, compared[3].RealizedWorkInHourDiff);
            // A baseline is compared only with another, later one.
            Assert.False(stepBaselines.CheckNotEqualBaseline(both[0].Id, both[0].Id));
            Assert.True(stepBaselines.CheckNotEqualBaseline(both[0].Id, both[1].Id));
            // True only when the second baseline was taken after the first.
            Assert.True(stepBaselines.CheckSnapshotTimeBaseline(both[0].Id, both[1].Id));
            Assert.False(stepBaselines.CheckSnapshotTimeBaseline(both[1].Id, both[0].Id));
        }

        [Fact]
        public void Supports_are_registered_closed_with_their_work()
        {
            var c = NewCtx();
            var supports = Svc<IProjectSupportService>();
            // Each support is created already closed, with its effort in hours; the user is also
            // passed beside the DTO.
            int first = supports.Add(new DTOProjectSupport { InstanceId = c.Instance, AreaId = c.Area, Title = c.P + " printer", Description = "printer jam", RealizedEffortInHour = 3, ProjectManagerId = c.Pm, CreatedBy = c.Pm, CreationAt = DateTime.Now, ClosedBy = c.Pm, ClosedDate = DateTime.Now }, c.Pm);
            int second = supports.Add(new DTOProjectSupport { InstanceId = c.Instance, AreaId = c.Area, Title = c.P + " network", Description = "no network", RealizedEffortInHour = 2, ProjectManagerId = c.Dev, CreatedBy = c.Dev, CreationAt = DateTime.Now, ClosedBy = c.Dev, ClosedDate = DateTime.Now }, c.Dev);

            var steps = Svc<IProjectStepService>().GetTreeViewByTerm("", first).ToList();
            // A support gets a root step with its title and one step from the seeded support
            // template, and both carry the 3 hours of effort.
            Assert.Equal(new[] { c.P + " printer", "J9 support work" }, steps.Select(x => x.Name));
            Assert.Equal(new decimal?[] { 3m, 3m }, steps.Select(x => x.RealizedWorkInHour));
            Assert.True(Svc<IProjectService>().CheckSupportTypeForProject(first));
            Assert.False(Svc<IProjectService>().CheckSupportTypeForProject(0));
            string instance = c.Instance.ToString();
            Assert.Equal(new[] { first, second }, supports.GetClosedTreeView(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), instance).Select(x => x.Id).OrderBy(x => x));
            // The text filter keeps only the network support.
            Assert.Equal(new[] { second }, supports.GetClosedTreeViewByFilter("network", DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), instance, 0, c.Area, null, null, 0, 0, 0, null).Select(x => x.Id));
            Assert.Contains(Svc<IProjectService>().GetDynamicSupportClosedViewDrillDown(), x => x.Contains(c.P + " printer"));

            var dto = supports.Get(first);
            dto.Title = c.P + " printer fixed";
            supports.Edit(dto, c.Pm);
            Assert.Equal(c.P + " printer fixed", supports.Get(first).Title);
            supports.Delete(second, "remover");
            Assert.Equal("remover", supports.Get(second).DisabledBy);
            // Deleting a support deactivates it and also sets its project status to Deleted.
            Assert.Equal(Status("Deleted"), Svc<IProjectService>().Get(second).ProjectStatusId);
        }

        [Fact]
        public void Project_and_step_files_keep_their_bytes_apart_from_the_lists()
        {
            var c = NewCtx();
            int projectId = Project(c, Template(c), c.P + " project", c.Pm);
            int analysis = Step(projectId, "Analysis");
            var files = Svc<IProjectFileService>();
            var stepFiles = Svc<IProjectStepFileService>();

            files.AddFile(new DTOProjectFile { ProjectId = projectId, Name = "Spec", FileName = "spec.txt", FileObject = new byte[] { 1, 2, 3 }, MimeType = "text/plain", CreatedBy = "tester", CreatedAt = DateTime.Now });
            files.AddFile(new DTOProjectFile { ProjectId = projectId, Name = "Plan", FileName = "plan.txt", FileObject = new byte[] { 4, 5 }, MimeType = "text/plain", CreatedBy = "tester", CreatedAt = DateTime.Now });
            var list = files.GetFileByProjectId(projectId, "Name", true).ToList();
            Assert.Equal(new[] { "Plan", "Spec" }, list.Select(x => x.Name));
            // Lists come back without the bytes; only GetFileWithBinary loads FileObject.
            Assert.All(list, x => Assert.Null(x.FileObject));
            // Sorted by name ascending, list[1] is Spec and list[0] is Plan.
            var spec = files.GetFile(list[1].Id);
            spec.Description = "edited";
            files.EditFile(spec);
            var withBytes = files.GetFileWithBinary(list[1].Id);
            Assert.Equal("edited", withBytes.Description);
            // Editing the description leaves the stored bytes as they were added.
            Assert.Equal(new byte[] { 1, 2, 3 }, withBytes.FileObject);
            files.DeleteFile(list[0].Id);
            Assert.Equal(new[] { "Spec" }, files.GetFileByProjectId(projectId, "", true).Select(x => x.Name));

            stepFiles.AddFile(new DTOProjectStepFile { ProjectStepId = analysis, Name = "Draft", FileName = "draft.txt", FileObject = new byte[] { 7 }, MimeType = "text/plain", CreatedBy = "tester", CreatedAt = DateTime.Now });
            stepFiles.AddFile(new DTOProjectStepFile { ProjectStepId = analysis, Name = "Notes", FileName = "notes.txt", FileObject = new byte[] { 8, 9 }, MimeType = "text/plain", CreatedBy = "tester", CreatedAt = DateTime.Now });
            var stepList = stepFiles.GetFileByProjectStepId(analysis, "Name", true).ToList();
            Assert.Equal(new[] { "Draft", "Notes" }, stepList.Select(x => x.Name));
            // Step files follow the same split between lists and bytes.
            Assert.All(stepList, x => Assert.Null(x.FileObject));
            var notes = stepFiles.GetFile(stepList[1].Id);
            notes.Description = "edited";
            stepFiles.EditFile(notes);
            // Notes' bytes survive the edit of its description.
            Assert.Equal(new byte[] { 8, 9 }, stepFiles.GetFileWithBinary(stepList[1].Id).FileObject);
            Assert.Equal("edited", stepFiles.GetFileWithBinary(stepList[1].Id).Description);
            stepFiles.DeleteFile(stepList[0].Id);
            Assert.Equal(new[] { "Notes" }, stepFiles.GetFileByProjectStepId(analysis, "", true).Select(x => x.Name));
        }
    }
}

/*
 * Exercises the release, release-content, test (issue), test-file and test-status services end to
 * end through channels opened on the shared host. Each release-related test first calls Seed,
 * which writes an instance, area, two users, criticities, a test status, a project and a
 * three-step tree straight into the main database under a unique prefix, so tests never see each
 * other's rows. Results are checked through the service answers. Where bytes or mail matter, they
 * are also checked through the rows in the separate LOB database and the .eml files in the SMTP
 * pickup folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using JALNETRA.DataTransfer.Release;
using JALNETRA.DataTransfer.ReleaseContent;
using JALNETRA.DataTransfer.Test;
using JALNETRA.DataTransfer.TestFile;
using JALNETRA.DataTransfer.TestStatus;
using JALNETRA.Services;
using Xunit;

namespace JALNETRA.Tests
{
    /// <summary>
    /// Tests in the "host" collection share one HostFixture, and xUnit runs them one at a time,
    /// which the max(id) lookups below rely on.
    /// </summary>
    [Collection("host")]
    public class ReleaseTests
    {
        readonly HostFixture _host;
        /// <summary>
        /// Fixed timestamp written into every createdAt or creationAt column of the rows seeded by
        /// SQL.
        /// </summary>
        const string Now = "2020-01-01 00:00:00";

        /// <summary>
        /// xUnit builds a new instance per test, so this constructor runs before every test. The
        /// not-exists guards keep the Hour time unit and the Real currency to one row each however
        /// often it runs.
        /// </summary>
        public ReleaseTests(HostFixture host)
        {
            _host = host;
            // The root step's units (the statuses, in lifecycle order, come with the schema).
            _host.Execute("jalnetra.db", @"
insert into timeUnit (title, description, acronym, weight, displayOrder, active, createdBy, createdAt)
 select 'Hour', 'Hour', 'H', 1, 1, 'Y', 'seed', '" + Now + @"' where not exists (select 1 from timeUnit where title = 'Hour');
insert into currency (title, description, acronym, weight, displayOrder, active, createdBy, createdAt)
 select 'Real', 'Real', 'BRL', 1, 1, 'Y', 'seed', '" + Now + @"' where not exists (select 1 from currency where title = 'Real');");
        }

        /// <summary>
        /// Runs a scalar query through the host and converts its single result to an int; every id
        /// lookup in this class goes through here.
        /// </summary>
        int Id(string sql)
        {
            return Convert.ToInt32(_host.Scalar(sql));
        }

        /// <summary>
        /// Finds a status id by title, taking min(id) so a title stored more than once still yields
        /// one stable id. These ids serve project, step, release and issue statuses alike.
        /// </summary>
        int Status(string title)
        {
            return Id("select min(id) from projectStatus where title = '" + title + "'");
        }

        /// <summary>A project (instance, area, users) with a root step and two children, A completed and B not started.</summary>
        class Ctx
        {
            /// <summary>
            /// P is the unique prefix of every name seeded by one test; Creator and Dev are the ids
            /// of the two users, built from it.
            /// </summary>
            public string P, Creator, Dev;
            /// <summary>
            /// Ids of the seeded rows: Root is the project's top step and A and B its children;
            /// Hour is the time unit, High and Low the two criticities, TestStatus the one test
            /// status.
            /// </summary>
            public int Instance, Project, Root, A, B, Hour, High, Low, TestStatus;
        }

        /// <summary>
        /// Writes the rows in dependency order: instance, area, users, criticities and test status
        /// first, then the project that refers to them, then its steps and one step resource. Later
        /// inserts find earlier rows by prefixed name or by max(id) from area, so the area insert
        /// must stay ahead of the user and project inserts.
        /// </summary>
        Ctx Seed()
        {
            // The prefix is a fixed string plus the first eight hex digits of a new GUID, so
            // name-based lookups never hit rows of another test or run.
            var c = new Ctx { P = "J12" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            string p = c.P;
            c.Creator = p + "qa"; c.Dev = p + "dev";
            // Both systemUser inserts take areaId from max(id) of area, which is the area inserted
            // just before them in the same batch.
            _host.Execute("jalnetra.db", "insert into instance (name, ownerId, active, createdBy, createdAt) values ('" + p + "', 'seed', 'Y', 'seed', '" + Now + "');"
                + "insert into area (name, description, active, createdBy, createdAt, averageCostPerHour) values ('" + p + "', 'a', 'Y', 'seed', '" + Now + "', 10);"
                + "insert into systemUser (id, taxId, areaId, name, lastName, pwd, pwdExpiresOn, email, jobTitle, isHeadOfArea, createdBy, createdAt, active, costPerHour) select '" + c.Creator + "', 'tax', max(id), 'Quinn', 'Tester', 'x', '2099-01-01', '" + c.Creator + "@example.com', 'QA', 'N', 'seed', '" + Now + "', 'Y', 1 from area;"
                + "insert into systemUser (id, taxId, areaId, name, lastName, pwd, pwdExpiresOn, email, jobTitle, isHeadOfArea, createdBy, createdAt, active, costPerHour) select '" + c.Dev + "', 'tax', max(id), 'Dana', 'Dev', 'x', '2099-01-01', '" + c.Dev + "@example.com', 'Dev', 'N', 'seed', '" + Now + "', 'Y', 1 from area;"
                + "insert into issueCriticity (title, description, acronym, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor) values ('" + p + "high', 'High', 'HI', 1, 1, 'Y', 'seed', '" + Now + "', '#f00', '#f00'), ('" + p + "low', 'Low', 'LO', 1, 2, 'Y', 'seed', '" + Now + "', '#0f0', '#0f0');"
                + "insert into testStatus (title, description, acronym, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor) values ('" + p + "open', 'Open', 'OPN', 1, 1, 'Y', 'seed', '" + Now + "', '#fff', '#fff');");
            c.Instance = Id("select id from instance where name = '" + p + "'");
            c.Hour = Id("select min(id) from timeUnit where title = 'Hour'");
            c.High = Id("select id from issueCriticity where title = '" + p + "high'");
            c.Low = Id("select id from issueCriticity where title = '" + p + "low'");
            c.TestStatus = Id("select id from testStatus where title = '" + p + "open'");
            // The project is In Progress, managed by the developer user, and also takes its area
            // from max(id).
            _host.Execute("jalnetra.db", "insert into project (instanceId, areaId, projectCriticityId, projectDifficultyId, projectStatusId, projectTypeId, title, description, estimatedEffortInHour, realizedEffortInHour, orderBy, thenBy, projectManagerId, createdBy, createdAt, hoursByDay, pctCompleted, projectCostCalcMethodId)"
                + " select " + c.Instance + ", max(id), 1, 1, " + Status("In Progress") + ", 1, '" + p + " project', 'd', 0, 0, '1', '1', '" + c.Dev + "', 'seed', '" + Now + "', 8, 0, 1 from area");
            c.Project = Id("select id from project where title = '" + p + " project'");
            // Root is In Progress, A Completed and B Not Started; the tests depend on A being the
            // completed one, because only completed steps are checkable as release content.
            c.Root = Step(c, null, p + " project", Status("In Progress"), 0);
            c.A = Step(c, c.Root, p + " Login", Status("Completed"), 1);
            c.B = Step(c, c.Root, p + " Report", Status("Not Started"), 2);
            // Only step A gets a resource, the developer user. This is why issues on A report the
            // developer as step resource and why the new-issue mail reaches the developer.
            _host.Execute("jalnetra.db", "insert into projectStepResource (projectStepId, resourceTypeId, resourceId, isInChargeOfProject, estimatedWork, timeUnitId, estimatedWorkInHour, estimatedCost, currencyId) values ("
                + c.A + ", 1, '" + c.Dev + "', 'N', 1, " + c.Hour + ", 1, 0, 1)");
            return c;
        }

        /// <summary>
        /// Inserts one step with four hours of estimated work and returns its id by name through
        /// max(id). A step without a parent is written with stepType R and a child with S.
        /// </summary>
        int Step(Ctx c, int? parent, string name, int status, int order)
        {
            _host.Execute("jalnetra.db", "insert into projectStep (parentId, projectId, projectStepStatusId, name, publish, testeable, calculatedPctCompleted, resourcePctCompleted, estimatedWork, timeUnitId, estimatedWorkInHour, estimatedCost, currencyId, orderBy, createdBy, creationAt, realizedWorkInHour, realizedCost, stepType, isManualSchedule, projectStepCostCalcMethodId) values ("
                + (parent.HasValue ? parent.ToString() : "null") + ", " + c.Project + ", " + status + ", '" + name + "', 'N', 'Y', 0, 0, 4, " + c.Hour + ", 4, 0, 1, " + order + ", 'seed', '" + Now + "', 0, 0, '" + (parent.HasValue ? "S" : "R") + "', 'N', 1)");
            return Id("select max(id) from projectStep where name = '" + name + "'");
        }

        /// <summary>
        /// Adds a Not Started release through the service and reads its id back by title, so each
        /// title must be unique; the prefix makes it so.
        /// </summary>
        int AddRelease(Ctx c, string title, string tag)
        {
            _host.Channel<IReleaseService>("ReleaseService").Add(new DTORelease { ProjectId = c.Project, ProjectReleaseStatusId = Status("Not Started"), Title = title, ReleaseTag = tag, Description = title + " notes", SendEmail = "N", ReleaseDate = DateTime.Today, CreatedBy = "tester", CreationAt = DateTime.Now });
            return Id("select id from release where title = '" + title + "'");
        }

        /// <summary>
        /// Builds an unsaved issue DTO: Not Started, created by the seeded QA user, two hours of
        /// estimated work, the seeded test status. Callers may change fields before passing it to
        /// Add.
        /// </summary>
        DTOTest Issue(Ctx c, int release, int step, int criticity, string location, string error)
        {
            return new DTOTest { ReleaseId = release, ProjectStepId = step, IssueStatusId = Status("Not Started"), IssueCriticityId = criticity, Location = location, Error = error, SendEmailWhenFixed = "N", CreatedBy = c.Creator, CreatedAt = DateTime.Now, EstimatedWork = 2, TimeUnitId = c.Hour, EstimatedWorkInHour = 2, TestStatusId = c.TestStatus };
        }

        /// <summary>
        /// Builds an attachment DTO for a test; its display name, description and file name all
        /// derive from the given name.
        /// </summary>
        static DTOTestFile File(int test, string name, byte[] bytes)
        {
            return new DTOTestFile { TestId = test, Name = name, Description = name + " shot", FileName = name + ".png", MimeType = "image/png", FileObject = bytes, OrderBy = 1, CreatedBy = "tester", CreatedAt = DateTime.Now };
        }

        /// <summary>
        /// Queries the separate jalnetra_lob.db file in the host's data directory, where stored
        /// file bytes are checked. Enlist=False keeps the connection out of any ambient
        /// transaction.
        /// </summary>
        object LobScalar(string sql)
        {
            using (var connection = new SQLiteConnection("Enlist=False;Data Source=" + Path.Combine(_host.DataDirectory, "jalnetra_lob.db")))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                    return command.ExecuteScalar();
            }
        }

        /// <summary>The headers and decoded body of the one mail in the pickup folder whose subject contains the text.</summary>
        static string Mail(string subjectPart, out string to)
        {
            // The pickup folder comes from the system.net mailSettings section of the test
            // configuration; the tests expect outgoing mail there as .eml files.
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            foreach (var file in Directory.GetFiles(smtp.SpecifiedPickupDirectory.PickupDirectoryLocation, "*.eml"))
            {
                var text = System.IO.File.ReadAllText(file);
                // Headers end at the first blank line. The header block is unfolded by joining
                // continuation lines that start with a space or tab, so a Subject or To split over
                // several lines matches in one piece.
                var split = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                var headers = Regex.Replace(text.Substring(0, split), "\r\n[ \t]+", " ");
                // Files are examined in the order GetFiles returns, and the first whose Subject
                // contains the text wins, so callers pass subject text unique to their own test.
                if (!Regex.Match(headers, "^Subject: (.*)$", RegexOptions.Multiline).Groups[1].Value.Contains(subjectPart))
                    continue;
                to = Regex.Match(headers, "^To: (.*)$", RegexOptions.Multiline).Groups[1].Value.Trim();
                var body = text.Substring(split + 4);
                // A base64 body has all whitespace, line breaks included, removed before it is
                // decoded as UTF-8.
                if (Regex.IsMatch(headers, "Content-Transfer-Encoding: base64", RegexOptions.IgnoreCase))
                    return Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, "\\s", "")));
                // For quoted-printable, soft line breaks are removed and each =XX becomes one
                // byte. The bytes are then decoded as UTF-8, so multibyte characters come back
                // whole; for example =C3=A9 yields a single é.
                if (Regex.IsMatch(headers, "Content-Transfer-Encoding: quoted-printable", RegexOptions.IgnoreCase))
                    return Encoding.UTF8.GetString(Regex.Replace(Regex.Replace(body, "=\r\n", ""), "=([0-9A-F]{2})", m => ((char)Convert.ToByte(m.Groups[1].Value, 16)).ToString()).Select(ch => (byte)ch).ToArray());
                // A body in any other encoding is returned as stored.
                return body;
            }
            // Reaching here means no mail matched; the test fails with the searched subject in its
            // message.
            throw new Xunit.Sdk.XunitException("no mail with subject " + subjectPart);
        }

        /// <summary>
        /// Walks a release through add, list, search, close and delete, checking which statuses the
        /// service allows at each stage.
        /// </summary>
        [Fact]
        public void Releases_are_added_listed_closed_and_deleted()
        {
            var c = Seed();
            var releases = _host.Channel<IReleaseService>("ReleaseService");
            int r1 = AddRelease(c, c.P + " Spring", "v1.0");
            int r2 = AddRelease(c, c.P + " Summer", "v2.0");
            string instance = c.Instance.ToString();

            // GetAll filters by the instance id passed as a string; sorting the ids makes the
            // check independent of the service's order.
            Assert.Equal(new[] { r1, r2 }, releases.GetAll(instance).Select(x => x.Id).OrderBy(x => x));
            var got = releases.Get(r2);
            Assert.Equal(c.P + " project", got.ProjectName);
            Assert.Equal("Not Started", got.ReleaseStatus);
            // The third GetByTerm argument sets the direction: false sorts by Title descending, so
            // Summer comes before Spring. With an empty sort field, the term Spring still finds
            // only r1.
            Assert.Equal(new[] { r2, r1 }, releases.GetByTerm(c.P, "Title", false, instance).Select(x => x.Id));
            Assert.Equal(r1, releases.GetByTerm("Spring", "", true, instance).Single().Id);

            // Moving a release to "Completed" closes it.
            got.ProjectReleaseStatusId = Status("Completed");
            releases.Edit(got);
            // After the edit, r2 is the only closed release under this prefix and r1 the only open
            // one.
            Assert.Equal(r2, releases.GetClosedByTerm(c.P, "", true, instance).Single().Id);
            Assert.Equal(r1, releases.GetOpenedByTerm(c.P, "", true, instance).Single().Id);
            // For the open r1, the check answers false for Completed and Deleted and true for In
            // Progress.
            Assert.False(releases.CheckClosedStatusForRelease(r1, Status("Completed")));
            Assert.True(releases.CheckClosedStatusForRelease(r1, Status("In Progress")));
            Assert.False(releases.CheckClosedStatusForRelease(r1, Status("Deleted")));
            // Id 0 stands for a release not yet saved, which is offered only Not Started; a saved
            // release is not offered Deleted.
            Assert.Equal("Not Started", releases.GetProjectStatusForOpenedRelease(0).Single().Title);
            Assert.DoesNotContain(releases.GetProjectStatusForOpenedRelease(r1), x => x.Title == "Deleted");

            // Delete is a soft delete: the release stays readable, now in Deleted status and
            // recording who removed it.
            releases.Delete(r1, "remover");
            Assert.Equal("Deleted", releases.Get(r1).ReleaseStatus);
            Assert.Equal("remover", releases.Get(r1).DisabledBy);

            // An unknown id is a fault.
            Assert.ThrowsAny<FaultException>(() => releases.Get(-1));
        }

        /// <summary>
        /// Checks that saving a release's content replaces the whole set of attached steps, and how
        /// the content tree marks attached and attachable steps.
        /// </summary>
        [Fact]
        public void Release_content_is_replaced_and_marked_in_the_step_tree()
        {
            var c = Seed();
            int release = AddRelease(c, c.P + " Content", "v3.0");
            var contents = _host.Channel<IReleaseContentService>("ReleaseContentService");
            // B is saved although it is Not Started; the save itself does not enforce the
            // checkable rule that the tree reports.
            contents.SaveReleaseContentByReleaseId(release, new List<DTOReleaseContent> { new DTOReleaseContent { ProjectStepId = c.A, CreatedBy = "tester" }, new DTOReleaseContent { ProjectStepId = c.B, CreatedBy = "tester" } });

            // GetByTerm finds content by the release title and, sorted by ProjectStepId ascending,
            // yields A then B.
            Assert.Equal(new[] { c.A, c.B }, contents.GetByTerm(c.P + " Content", "ProjectStepId", true).Select(x => x.ProjectStepId));
            var tree = contents.GetContentTreeViewByTerm(null, release).ToList();
            // The tree holds the attached steps plus their ancestor Root, which is shown but not
            // itself checked.
            Assert.Equal(new[] { c.Root, c.A, c.B }, tree.Select(x => x.Id.Value).OrderBy(x => x));
            Assert.False(tree.Single(x => x.Id == c.Root).IsCheckedContent);
            Assert.True(tree.Single(x => x.Id == c.B).IsCheckedContent);
            // Only completed steps can be attached.
            Assert.True(tree.Single(x => x.Id == c.A).Checkable);
            Assert.False(tree.Single(x => x.Id == c.B).Checkable);
            // The term search ignores case and matches step names, so LOGIN finds only A.
            Assert.Equal(c.A, contents.GetContentTreeViewByTerm("LOGIN", release).Single().Id);

            // Saving a list with only B removes A, leaving one content row for the release.
            contents.SaveReleaseContentByReleaseId(release, new List<DTOReleaseContent> { new DTOReleaseContent { ProjectStepId = c.B, CreatedBy = "tester" } });
            var kept = contents.GetAll().Single(x => x.ReleaseId == release);
            Assert.Equal(c.B, kept.ProjectStepId);
            // Content is disabled by setting DisabledBy and DisabledAt through Edit, after which
            // GetAllActive no longer returns it.
            kept.DisabledBy = "remover";
            kept.DisabledAt = DateTime.Now;
            contents.Edit(kept);
            Assert.DoesNotContain(contents.GetAllActive(), x => x.ReleaseId == release);

            // An unknown release is a fault and changes nothing.
            Assert.ThrowsAny<FaultException>(() => contents.SaveReleaseContentByReleaseId(-1, new List<DTOReleaseContent>()));
            // The single row left from the earlier save shows that the faulted call removed
            // nothing.
            Assert.Single(contents.GetAll(), x => x.ReleaseId == release);
        }

        /// <summary>
        /// Covers issues logged against a release: which steps may be tested, searching and editing
        /// issues, and how their attachments are stored, listed, archived and deleted.
        /// </summary>
        [Fact]
        public void Tests_of_a_release_are_found_listed_with_files_and_deleted()
        {
            var c = Seed();
            int release = AddRelease(c, c.P + " Tested", "v4.0");
            _host.Channel<IReleaseContentService>("ReleaseContentService").SaveReleaseContentByReleaseId(release, new List<DTOReleaseContent> { new DTOReleaseContent { ProjectStepId = c.A, CreatedBy = "tester" }, new DTOReleaseContent { ProjectStepId = c.B, CreatedBy = "tester" } });
            var tests = _host.Channel<ITestService>("TestService");

            // The testable content is the attached steps and their ancestors.
            Assert.Equal(new[] { c.Root, c.A, c.B }, tests.GetTestableContent(release).Select(x => x.Id));

            // t1 is a low issue on B and t2 a high issue on A; the release listing returns t2
            // before t1.
            int t1 = tests.Add(Issue(c, release, c.B, c.Low, "Report page", "Totals are wrong"));
            int t2 = tests.Add(Issue(c, release, c.A, c.High, "Login page", "Button hidden"));
            Assert.Equal(new[] { t2, t1 }, tests.GetTestReleaseByTerm("", "", true, release).Select(x => x.Id));
            var view = tests.GetTestReleaseByTerm("Login", "", true, release).Single();
            // The node name is the path from the root step to the issue's step, joined by a slash.
            // The resource name is the first and last name of the user assigned to A in Seed.
            Assert.Equal(c.P + " project / " + c.P + " Login", view.ProjectStepNodeName);
            Assert.Equal("Dana Dev", view.ProjectStepResourceName);
            Assert.Equal(c.P + "open", view.TestStatusTitle);
            Assert.Equal(t1, tests.GetByTerm("Totals", "", true, release).Single().Id);
            var edited = tests.Get(t1);
            edited.Answer = "fixed totals";
            tests.Edit(edited);
            Assert.Equal("fixed totals", tests.GetAll(release).Single(x => x.Id == t1).Answer);

            // t2 gets two attachments of three and two bytes. Sorted by Name ascending they come
            // back as after, then before, so files[0] holds two bytes and files[1] three.
            tests.AddFile(File(t2, "before", new byte[] { 1, 2, 3 }));
            tests.AddFile(File(t2, "after", new byte[] { 4, 5 }));
            var files = tests.GetFileByTestId(t2, "Name", true).ToList();
            Assert.Equal(new[] { "after", "before" }, files.Select(x => x.Name));
            // Listings leave FileObject null; the bytes come only from GetFileWithBinary.
            Assert.All(files, x => Assert.Null(x.FileObject));
            Assert.Equal(new byte[] { 1, 2, 3 }, tests.GetFileWithBinary(files[1].Id).FileObject);
            // An edit without new bytes keeps the stored ones.
            var f = tests.GetFile(files[1].Id);
            f.Name = "before fix";
            tests.EditFile(f);
            Assert.Equal(new byte[] { 1, 2, 3 }, tests.GetFileWithBinary(files[1].Id).FileObject);
            Assert.Equal("before fix", tests.GetFile(files[1].Id).Name);

            // A deleted file is archived with its bytes, and deleting the test archives the rest.
            tests.DeleteFile(files[0].Id);
            // Deleting files[0] moves it, bytes included, into closedTestFile in the LOB database,
            // where its length reads 2.
            Assert.Equal(2L, LobScalar("select length(fileObject) from closedTestFile where id = " + files[0].Id));
            // Deleting the test archives its remaining file too, so closedTestFile then holds both
            // files of t2, and t2 leaves the release's test list.
            tests.Delete(t2, "remover");
            Assert.Empty(tests.GetFileByTestId(t2, "", true));
            Assert.Equal(2L, LobScalar("select count(*) from closedTestFile where testId = " + t2));
            Assert.Equal(new[] { t1 }, tests.GetAll(release).Select(x => x.Id));
        }

        /// <summary>
        /// Checks the mail written when an issue is added. Its subject is built from the release
        /// title, the tag and a fixed phrase, and it goes to the step's resources and the issue's
        /// creator.
        /// </summary>
        [Fact]
        public void A_new_issue_is_mailed_to_the_step_resources_and_its_creator()
        {
            var c = Seed();
            int release = AddRelease(c, c.P + " Mailed", "v5.0");
            // The location holds angle brackets so the test can see they are HTML-encoded in the
            // body.
            _host.Channel<ITestService>("TestService").Add(Issue(c, release, c.A, c.High, "Login <form>", "Crash on submit"));

            string to;
            var body = Mail(c.P + " Mailed v5.0 - New Issue Found", out to);
            // Recipients are split on commas and sorted, so the developer's address, ending in
            // dev, comes before the creator's, ending in qa.
            Assert.Equal(new[] { c.Dev + "@example.com", c.Creator + "@example.com" }, to.Split(',').Select(x => x.Trim()).OrderBy(x => x));
            Assert.Contains("Status: " + c.P + "open - Criticity: " + c.P + "high - Location: Login &lt;form&gt;", body);
            Assert.Contains("Issue: Crash on submit", body);
            Assert.Contains("Step: " + c.P + " project / " + c.P + " Login", body);
        }

        /// <summary>
        /// Checks CheckStatusForTest, which answers whether a test may take a given status.
        /// </summary>
        [Fact]
        public void The_status_check_refuses_completed_statuses()
        {
            var c = Seed();
            int release = AddRelease(c, c.P + " Checked", "v6.0");
            var tests = _host.Channel<ITestService>("TestService");
            // The same DTO is added twice with different statuses, giving one In Progress and one
            // Completed test.
            var issue = Issue(c, release, c.B, c.Low, "Menu", "Typo");
            issue.IssueStatusId = Status("In Progress");
            int open = tests.Add(issue);
            issue.IssueStatusId = Status("Completed");
            int done = tests.Add(issue);

            // Id 0 is a test not yet saved: it may start In Progress but not Completed. A
            // Completed test may not go back to In Progress.
            Assert.True(tests.CheckStatusForTest(0, Status("In Progress")));
            Assert.False(tests.CheckStatusForTest(0, Status("Completed")));
            Assert.True(tests.CheckStatusForTest(open, Status("In Progress")));
            Assert.False(tests.CheckStatusForTest(done, Status("In Progress")));
            // An unknown status does not block.
            Assert.True(tests.CheckStatusForTest(open, -1));
            // As with releases, id 0 is offered only Not Started, and a saved test is not offered
            // Deleted.
            Assert.Equal("Not Started", tests.GetProjectStatusForTest(0).Single().Title);
            Assert.DoesNotContain(tests.GetProjectStatusForTest(open), x => x.Title == "Deleted");
        }

        /// <summary>
        /// Uses the TestFileService directly to check that listings omit the bytes while the LOB
        /// database keeps them through edits and soft deletes.
        /// </summary>
        [Fact]
        public void Test_files_keep_their_bytes_and_are_listed_without_them()
        {
            var c = Seed();
            int release = AddRelease(c, c.P + " Files", "v7.0");
            int test = _host.Channel<ITestService>("TestService").Add(Issue(c, release, c.A, c.High, "Files", "Attachments"));
            var files = _host.Channel<ITestFileService>("TestFileService");
            files.Add(File(test, c.P + "one", new byte[] { 9, 8, 7 }));
            files.Add(File(test, c.P + "two", new byte[] { 6 }));

            // Name descending puts two before one, so listed[1] is the three-byte file.
            var listed = files.GetByTerm(c.P, "Name", false).ToList();
            Assert.Equal(new[] { c.P + "two", c.P + "one" }, listed.Select(x => x.Name));
            Assert.All(listed, x => Assert.Null(x.FileObject));
            Assert.Equal(2, files.GetAll().Count(x => x.TestId == test));
            Assert.Equal(3L, LobScalar("select length(fileObject) from testFile where id = " + listed[1].Id));

            var one = files.Get(listed[1].Id);
            Assert.Equal(test, one.TestId);
            one.Description = "renamed";
            files.Edit(one);
            Assert.Equal("renamed", files.Get(one.Id).Description);
            Assert.Equal(3L, LobScalar("select length(fileObject) from testFile where id = " + one.Id));
            // Delete is a soft delete: Get still returns the file, now with DisabledBy set.
            files.Delete(listed[0].Id, "remover");
            Assert.Equal("remover", files.Get(listed[0].Id).DisabledBy);

            // An unknown id is no file.
            Assert.Null(files.Get(-1));
        }

        /// <summary>
        /// Checks the test-status catalogue, which needs no seeded project and uses its own unique
        /// prefix.
        /// </summary>
        [Fact]
        public void Test_statuses_are_kept_listed_and_deactivated()
        {
            var statuses = _host.Channel<ITestStatusService>("TestStatusService");
            string p = "J12" + Guid.NewGuid().ToString("N").Substring(0, 8);
            foreach (var title in new[] { p + "Retest", p + "Approved" })
                statuses.Add(new DTOTestStatus { Title = title, Description = title + " state", Acronym = "RT", Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now, BgColor = "#fff", ChartBgColor = "#fff" });

            // With an empty sort field the term search returns titles ascending, so mine[0] is
            // Approved and mine[1] Retest.
            var mine = statuses.GetByTerm(p, "", true).ToList();
            Assert.Equal(new[] { p + "Approved", p + "Retest" }, mine.Select(x => x.Title));
            var retest = statuses.Get(mine[1].Id);
            retest.Description = "again";
            statuses.Edit(retest);
            Assert.Equal("again", statuses.Get(retest.Id).Description);

            // Delete only deactivates: Active becomes N and the row stays in GetAll.
            statuses.Delete(retest.Id, "remover");
            Assert.Equal("N", statuses.Get(retest.Id).Active);
            Assert.DoesNotContain(statuses.GetAllActive(), x => x.Id == retest.Id);
            // Inactive statuses come after the active ones.
            var all = statuses.GetAll().Select(x => x.Id).ToList();
            Assert.True(all.IndexOf(retest.Id) > all.IndexOf(mine[0].Id));

            // An unknown id is no status.
            Assert.Null(statuses.Get(-1));
        }
    }
}

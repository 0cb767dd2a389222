/*
 * Drives the demand services end to end through a shared host. Each test first seeds its own
 * uniquely named instance, area, users, group and lookup rows with raw SQL through Seed. It then
 * builds meetings with AddMeeting and items with AddItem, and calls the meeting, item, resource,
 * action, system, project, instance, file and questionaire services over service channels. Results
 * are checked against the services' own reads and against direct database queries. Mail assertions
 * read the .eml files written to the SMTP pickup directory, and the estimate mail's link is
 * checked by decrypting its query value with Decrypt.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using JALNETRA.DataTransfer.Prioritization;
using JALNETRA.DataTransfer.PrioritizationItem;
using JALNETRA.DataTransfer.PrioritizationItemAction;
using JALNETRA.DataTransfer.PrioritizationItemFile;
using JALNETRA.DataTransfer.PrioritizationItemProject;
using JALNETRA.DataTransfer.PrioritizationItemResource;
using JALNETRA.DataTransfer.PrioritizationItemSystem;
using JALNETRA.DataTransfer.Questionaire;
using JALNETRA.Services;
using Xunit;

namespace JALNETRA.Tests
{
    /// <summary>
    /// xUnit gives every class in the "host" collection the same HostFixture instance and runs
    /// those classes one after another, so all tests write to one database; the unique prefix from
    /// Seed keeps their rows apart.
    /// </summary>
    [Collection("host")]
    public class DemandTests
    {
        /// <summary>
        /// Runs SQL against the data files and opens typed service channels; every helper and test
        /// goes through it.
        /// </summary>
        readonly HostFixture _host;
        /// <summary>
        /// Static because xUnit builds a new DemandTests for each test, so an instance field would
        /// restart at zero; the counter keeps each Seed prefix distinct within a run.
        /// </summary>
        static int _count;
        /// <summary>
        /// One fixed timestamp for the createdAt of every seeded row and for the closedDate set in
        /// the rejection test, so the seed data never depends on the clock.
        /// </summary>
        const string Now = "2020-01-01 00:00:00";

        /// <summary>
        /// xUnit injects the collection's fixture here, and this is the only place _host is set.
        /// </summary>
        public DemandTests(HostFixture host)
        {
            _host = host;
        }

        /// <summary>
        /// Reads the first column of the first row of the query and converts it to int; every
        /// seeded row's id is found this way by its unique name.
        /// </summary>
        int Id(string sql)
        {
            return Convert.ToInt32(_host.Scalar(sql));
        }

        /// <summary>An instance, an area with its head, a requester in the area's group, a participant and the item lookups.</summary>
        class Ctx
        {
            /// <summary>
            /// P is the per-test prefix that every seeded name starts with; Head, Req and Ann are
            /// the three systemUser ids built from it.
            /// </summary>
            public string P, Head, Req, Ann;
            /// <summary>
            /// Ids of the seeded rows; Crit1 and Crit2 are two criticities of the same area, so the
            /// tests can move items between them.
            /// </summary>
            public int Instance, Area, Crit1, Crit2, Diff, Status, Type;
        }

        /// <summary>
        /// Inserts the context rows in dependency order: the instance and area come first, because
        /// users, the group and the meetings refer to their ids.
        /// </summary>
        Ctx Seed()
        {
            // The prefix joins a run counter with six hex characters of a new GUID, so it stays
            // unique even across runs that reuse the same database file.
            var c = new Ctx { P = "J10x" + (++_count) + Guid.NewGuid().ToString("N").Substring(0, 6) };
            c.Head = c.P + "head"; c.Req = c.P + "req"; c.Ann = c.P + "ann";
            string p = c.P;
            // The instance is read back by name because Execute returns no generated id.
            _host.Execute("jalnetra.db", "INSERT INTO instance (name, ownerId, active, createdBy, createdAt) VALUES ('" + p + "inst', 'seed', 'Y', 'seed', '" + Now + "')");
            c.Instance = Id("select id from instance where name = '" + p + "inst'");
            // The area is the one all meetings and items of this test belong to.
            _host.Execute("jalnetra.db", "INSERT INTO area (name, description, active, createdBy, createdAt, averageCostPerHour) VALUES ('" + p + "area', 'demand area', 'Y', 'seed', '" + Now + "', 10)");
            c.Area = Id("select id from area where name = '" + p + "area'");
            // Each row holds id, first name, last name and isHeadOfArea; only the head gets 'Y'.
            // The mails address people by these names, and all three share the tax id p + "tax"
            // that AddMeeting sends.
            var users = new[] { new[] { c.Head, "Hanna", "Head", "Y" }, new[] { c.Req, "Rui", "Requester", "N" }, new[] { c.Ann, "Ann", "Participant", "N" } };
            foreach (var u in users)
                _host.Execute("jalnetra.db", "INSERT INTO systemUser (id, taxId, areaId, name, lastName, pwd, pwdExpiresOn, email, jobTitle, isHeadOfArea, createdBy, createdAt, active, costPerHour) VALUES ('"
                    + u[0] + "', '" + p + "tax', " + c.Area + ", '" + u[1] + "', '" + u[2] + "', 'x', '2099-01-01 00:00:00', '" + u[0] + "@example.com', 'job', '" + u[3] + "', 'seed', '" + Now + "', 'Y', 1)");
            // One batch links the area to a new group through a profile, and gives only the
            // requester that profile. This makes the requester a member of the area's group while
            // the participant stays outside it, which the listing test relies on. The same batch
            // adds two criticities (display order 1 and 2, acronyms HI and LO) and one difficulty,
            // status and type.
            _host.Execute("jalnetra.db", "INSERT INTO systemGroup (areaId, jalnetraSystemId, instanceId, name, active, createdBy, createdAt) VALUES (" + c.Area + ", 1, " + c.Instance + ", '" + p + "grp', 'Y', 'seed', '" + Now + "');"
                + "INSERT INTO systemProfile (name, active, createdBy, createdAt) VALUES ('" + p + "prof', 'Y', 'seed', '" + Now + "');"
                + "INSERT INTO profileGroup (systemGroupId, systemProfileId) SELECT (SELECT id FROM systemGroup WHERE name = '" + p + "grp'), (SELECT id FROM systemProfile WHERE name = '" + p + "prof');"
                + "INSERT INTO systemUserProfile (systemUserId, systemProfileId) SELECT '" + c.Req + "', id FROM systemProfile WHERE name = '" + p + "prof';"
                + "INSERT INTO projectCriticity (title, description, acronym, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor) VALUES ('" + p + "high', 'High', 'HI', 1, 1, 'Y', 'seed', '" + Now + "', '#f00', '#f00'), ('" + p + "low', 'Low', 'LO', 1, 2, 'Y', 'seed', '" + Now + "', '#0f0', '#0f0');"
                + "INSERT INTO projectDifficulty (title, description, acronym, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor) VALUES ('" + p + "easy', 'Easy', 'EA', 1, 1, 'Y', 'seed', '" + Now + "', '#fff', '#fff');"
                + "INSERT INTO projectStatus (title, description, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor) VALUES ('" + p + "new', 'New', 1, 1, 'Y', 'seed', '" + Now + "', '#fff', '#fff');"
                + "INSERT INTO projectType (title, description, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor) VALUES ('" + p + "type', 'Type', 1, 1, 'Y', 'seed', '" + Now + "', '#fff', '#fff');");
            // Crit1 is the criticity with acronym HI; the committee test expects that acronym back
            // as FinalCriticityName.
            c.Crit1 = Id("select id from projectCriticity where title = '" + p + "high'");
            c.Crit2 = Id("select id from projectCriticity where title = '" + p + "low'");
            c.Diff = Id("select id from projectDifficulty where title = '" + p + "easy'");
            c.Status = Id("select id from projectStatus where title = '" + p + "new'");
            c.Type = Id("select id from projectType where title = '" + p + "type'");
            return c;
        }

        /// <summary>
        /// Creates a meeting through the service, with the participant and the requester as
        /// semicolon-separated participants, and returns its id.
        /// </summary>
        int AddMeeting(Ctx c, string scope, DateTime date)
        {
            // The meeting is created with MeetingStatusId 1. The tests read the id back by scope
            // afterwards, and the rejection test's forced insert shows that a meeting added with
            // status 4 is still stored with status 1.
            _host.Channel<IPrioritizationService>("PrioritizationService").Add(new DTOPrioritization
            {
                AreaId = c.Area, InstanceId = c.Instance, MeetingStatusId = 1, Scope = scope, MeetingDate = date, Location = "Room " + c.P,
                CreatedBy = c.Req, CreatedAt = DateTime.Now, ParticipantsIds = c.Ann + ";" + c.Req, TaxId = c.P + "tax"
            });
            // max(id) for the scope picks the newest meeting with that scope; scopes carry the
            // unique prefix, so this is the row just added.
            return Id("select max(id) from prioritization where scope = '" + scope + "'");
        }

        /// <summary>
        /// Adds an item to the meeting with the given criticity and returns the id that the
        /// service's Add hands back.
        /// </summary>
        int AddItem(Ctx c, int meeting, string title, int criticity)
        {
            // Every item is linked to the seeded instance and area through the itemsInstance and
            // itemsArea string arrays. The first test reads that instance back on the cloned
            // items.
            return _host.Channel<IPrioritizationItemService>("PrioritizationItemService").Add(new DTOPrioritizationItem
            {
                PrioritizationId = meeting, ProjectCriticityId = criticity, ProjectDifficultyId = c.Diff, ProjectStatusId = c.Status, ProjectTypeId = c.Type,
                Title = title, Description = title + " description", Perpetual = "N", EstimatedLossAmount = 100m, CreatedBy = c.Req, CreatedAt = DateTime.Now,
                itemsInstance = new[] { c.Instance.ToString() }, itemsArea = new[] { c.Area.ToString() }
            });
        }

        /// <summary>The body (decoded) of the one mail in the pickup folder whose subject contains the text.</summary>
        static string Mail(string subjectPart, out string to)
        {
            // The pickup folder comes from the application's system.net mailSettings; the host's
            // SMTP client presumably writes each sent mail there as one .eml file.
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            // Scans the files in directory order and returns the first one whose subject matches.
            // The subjects used carry meeting or project ids, so a single file matches.
            foreach (var file in Directory.GetFiles(smtp.SpecifiedPickupDirectory.PickupDirectoryLocation, "*.eml"))
            {
                var text = File.ReadAllText(file);
                // Headers end at the first blank line. The body starts four characters after its
                // index, which skips the CRLF CRLF pair.
                var split = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                // Unfolds folded headers: a CRLF followed by spaces or tabs becomes one space, so
                // a long Subject or To line can be matched as a single line.
                var headers = Regex.Replace(text.Substring(0, split), "\r\n[ \t]+", " ");
                // Multiline mode lets ^ and $ match each header line. Group 1 is empty when there
                // is no Subject header, and the file is then skipped because its subject doesn't
                // contain the text.
                var subject = Regex.Match(headers, "^Subject: (.*)$", RegexOptions.Multiline).Groups[1].Value.Trim();
                if (!subject.Contains(subjectPart))
                    continue;
                // The raw To header, possibly listing several recipients; the tests only check
                // that an address is contained in it.
                to = Regex.Match(headers, "^To: (.*)$", RegexOptions.Multiline).Groups[1].Value.Trim();
                var body = text.Substring(split + 4);
                // A base64 body is decoded after all whitespace, including the line breaks, is
                // stripped, and is read as UTF-8.
                if (Regex.IsMatch(headers, "Content-Transfer-Encoding: base64", RegexOptions.IgnoreCase))
                    return Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, "\\s", "")));
                if (Regex.IsMatch(headers, "Content-Transfer-Encoding: quoted-printable", RegexOptions.IgnoreCase))
                {
                    // Quoted-printable soft line breaks ("=" at the end of a line) join the next
                    // line back on before the escapes are read.
                    body = Regex.Replace(body, "=\r\n", "");
                    var bytes = new List<byte>();
                    for (int i = 0; i < body.Length; i++)
                    {
                        // An "=" followed by two hex digits is one raw byte: "=41" adds 0x41 and
                        // skips both digits. Multi-byte UTF-8 sequences are collected byte by byte
                        // and decoded together at the end.
                        if (body[i] == '=' && i + 2 < body.Length && Uri.IsHexDigit(body[i + 1]) && Uri.IsHexDigit(body[i + 2]))
                        {
                            bytes.Add(Convert.ToByte(body.Substring(i + 1, 2), 16));
                            i += 2;
                        }
                        else
                            bytes.AddRange(Encoding.UTF8.GetBytes(body[i].ToString()));
                    }
                    return Encoding.UTF8.GetString(bytes.ToArray());
                }
                // A body with neither transfer encoding is returned as it stands.
                return body;
            }
            // Failing through an XunitException makes a missing mail a test failure that names the
            // subject searched for.
            throw new Xunit.Sdk.XunitException("no mail with subject " + subjectPart);
        }

        /// <summary>
        /// Walks a meeting through draft, approval request, approval and clone, checking both mails
        /// and the items carried into the clone.
        /// </summary>
        [Fact]
        public void Meeting_with_two_items_is_requested_approved_and_cloned_with_mails()
        {
            var c = Seed();
            var meetings = _host.Channel<IPrioritizationService>("PrioritizationService");
            // The meeting is dated two days back; both items get the same criticity.
            int meeting = AddMeeting(c, c.P + " scope", DateTime.Today.AddDays(-2));
            int first = AddItem(c, meeting, c.P + " first", c.Crit1);
            int second = AddItem(c, meeting, c.P + " second", c.Crit1);

            Assert.Equal("DRAFT", meetings.Get(meeting).MeetingStatusName);
            // Participants come back as a semicolon-joined string in no guaranteed order, so both
            // sides are sorted before comparing.
            Assert.Equal(new[] { c.Ann, c.Req }.OrderBy(x => x), meetings.Get(meeting).ParticipantsIds.Split(';').OrderBy(x => x));
            // A second draft for the same area is refused with the existing draft's id.
            Assert.StartsWith(meeting + " - ", Assert.ThrowsAny<FaultException>(() => AddMeeting(c, c.P + " other", DateTime.Today)).Message);
            // The refused meeting must leave no row behind, so a count of 0 for its scope shows
            // the refusal happened before any insert.
            Assert.Equal(0, Id("select count(*) from prioritization where scope = '" + c.P + " other'"));

            // Requesting approval moves the meeting to status 2 and mails the area's head.
            meetings.RequestApprovalMeeting(meeting, c.Req);
            var pending = meetings.Get(meeting);
            Assert.Equal(2, pending.MeetingStatusId);
            string to;
            // The subject carries the meeting id and the requester's first and last name, so this
            // test's mail is found among those of other tests.
            var request = Mail("Request Approval for Meeting ID: " + meeting + " by Rui Requester", out to);
            Assert.Contains(c.Head + "@example.com", to);
            Assert.Contains("Scope: " + c.P + " scope", request);
            Assert.Contains("Participants: ", request);
            // The greeting puts the head's last name before the first name.
            Assert.Contains("Hi Head, Hanna.", request);

            // Approval sets status 4 and the agreeing user, mails the requester, and returns the
            // id of the new draft clone.
            int clone = meetings.ApproveAndCloneMeeting(meeting, c.Head);
            var approved = meetings.Get(meeting);
            Assert.Equal(4, approved.MeetingStatusId);
            Assert.Equal(c.Head, approved.AgreedBy);
            var approvedMail = Mail("Meeting ID: " + meeting + " Approved by Hanna Head", out to);
            Assert.Contains(c.Req + "@example.com", to);
            Assert.Contains("Meeting Approved: " + c.P + "area", approvedMail);

            // The clone is the next draft of the area, with the participants and the open items.
            Assert.NotEqual(meeting, clone);
            // The clone is a new meeting with status 1, the draft state.
            Assert.Equal(1, meetings.Get(clone).MeetingStatusId);
            Assert.Equal(approved.ParticipantsIds.Split(';').OrderBy(x => x), meetings.Get(clone).ParticipantsIds.Split(';').OrderBy(x => x));
            var items = _host.Channel<IPrioritizationItemService>("PrioritizationItemService");
            // Items are listed here with the instance id and the clone's id as the last two
            // arguments, which yields the items copied into the clone.
            var cloned = items.GetByTerm("", "", false, c.Instance.ToString(), clone.ToString()).ToList();
            // For a first clone, LastPItemId and OriginalPItemId both point back to the source
            // items. Sorting makes the comparison independent of the order the listing returns.
            Assert.Equal(new[] { first, second }, cloned.Select(x => x.LastPItemId.Value).OrderBy(x => x));
            Assert.Equal(new[] { first, second }, cloned.Select(x => x.OriginalPItemId.Value).OrderBy(x => x));
            // Each copy keeps exactly one instance link, the same instance as its source.
            Assert.All(cloned, x => Assert.Equal(c.Instance.ToString(), items.Get(x.Id).itemsInstance.Single()));
        }

        /// <summary>
        /// Rejects a meeting with one open and one closed item, then checks the clone, deletion and
        /// the draft status of a new meeting.
        /// </summary>
        [Fact]
        public void Rejected_meeting_is_cloned_and_a_new_meeting_is_always_a_draft()
        {
            var c = Seed();
            var meetings = _host.Channel<IPrioritizationService>("PrioritizationService");
            int meeting = AddMeeting(c, c.P + " scope", DateTime.Today.AddDays(-1));
            AddItem(c, meeting, c.P + " one", c.Crit1);
            AddItem(c, meeting, c.P + " closed", c.Crit2);
            // Closes the second item directly in the database by setting closedDate; no service
            // call is used for this.
            _host.Execute("jalnetra.db", "update prioritizationItem set closedDate = '" + Now + "' where title = '" + c.P + " closed'");

            meetings.RequestApprovalMeeting(meeting, c.Req);
            // Rejection sets status 3, mails the requester, and still returns the id of a new
            // draft clone.
            int clone = meetings.RejectAndCloneMeeting(meeting, c.Head);
            Assert.Equal(3, meetings.Get(meeting).MeetingStatusId);
            string to;
            Assert.Contains("Meeting Rejected: " + c.P + "area", Mail("Meeting ID: " + meeting + " Rejected by Hanna Head", out to));
            Assert.Contains(c.Req + "@example.com", to);
            // Closed items are not carried into the clone.
            var items = _host.Channel<IPrioritizationItemService>("PrioritizationItemService");
            // Only the open item reaches the clone, so its titles are exactly the one unclosed
            // title.
            Assert.Equal(new[] { c.P + " one" }, items.GetByTerm("", "", false, c.Instance.ToString(), clone.ToString()).Select(x => x.Title));

            // A meeting added as official is stored as a draft; deleting only disables it.
            meetings.Delete(clone, c.Head);
            // Deletion stamps DisabledAt but keeps the row: Get still returns the meeting, while
            // GetAllActive leaves it out.
            Assert.NotNull(meetings.Get(clone).DisabledAt);
            Assert.DoesNotContain(meetings.GetAllActive(), x => x.Id == clone);
            // Added with MeetingStatusId 4, and done after the clone is disabled, so no active
            // draft of the area blocks it.
            meetings.Add(new DTOPrioritization { AreaId = c.Area, InstanceId = c.Instance, MeetingStatusId = 4, Scope = c.P + " forced", MeetingDate = DateTime.Today, Location = "x", CreatedBy = c.Req, CreatedAt = DateTime.Now, ParticipantsIds = c.Ann, TaxId = c.P + "tax" });
            // The stored status is 1, not the 4 that was sent.
            Assert.Equal(1, meetings.GetAll().Single(x => x.Scope == c.P + " forced").MeetingStatusId);
        }

        /// <summary>
        /// Checks the meeting listings: by term, by date window, open drafts, last official
        /// meeting, and visibility by group membership.
        /// </summary>
        [Fact]
        public void Meetings_are_listed_by_term_filter_opened_and_last_official()
        {
            var c = Seed();
            var meetings = _host.Channel<IPrioritizationService>("PrioritizationService");
            // Dated ten days back so the date-window query can pick it out from the clone, which
            // is dated today.
            int old = AddMeeting(c, c.P + " old", DateTime.Today.AddDays(-10));
            meetings.RequestApprovalMeeting(old, c.Req);
            // Approving the old meeting leaves it as status 4 and yields a draft clone, so the
            // area has one meeting of each kind.
            int draft = meetings.ApproveAndCloneMeeting(old, c.Head);
            string inst = c.Instance.ToString();

            // The term is the prefix and the last argument is the viewing user. The expected order
            // lists the clone, then the older meeting.
            Assert.Equal(new[] { draft, old }, meetings.GetByTerm(c.P, "", false, inst, c.Req).Select(x => x.Id));
            // Only members of the area's groups see its meetings.
            Assert.Empty(meetings.GetByTerm(c.P, "", false, inst, c.Ann));
            // A window from 11 to 9 days ago holds only the meeting dated 10 days back.
            Assert.Equal(new[] { old }, meetings.GetByFilter(c.P, "", false, inst, c.Req, DateTime.Today.AddDays(-11), DateTime.Today.AddDays(-9)).Select(x => x.Id));
            // The opened listing returns only the draft clone; the last-official listing returns
            // only the approved meeting.
            Assert.Equal(new[] { draft }, meetings.GetOpenedItemsByTerm(c.P, "", false, inst, c.Req).Select(x => x.Id));
            Assert.Equal(new[] { old }, meetings.GetLastOfficialByTerm(c.P, "", false, inst, c.Req).Select(x => x.Id));
            // The instance argument is parsed as a number, and text that can't be parsed comes
            // back as a fault.
            Assert.ThrowsAny<FaultException>(() => meetings.GetByTerm(c.P, "", false, "not a number", c.Req));
        }

        /// <summary>
        /// Checks item priorities: the automatic area priority, the instance owner's order, the
        /// committee's order, and renumbering by position.
        /// </summary>
        [Fact]
        public void Draft_items_are_scored_by_instance_owner_and_committee_and_reprioritized()
        {
            var c = Seed();
            var items = _host.Channel<IPrioritizationItemService>("PrioritizationItemService");
            int meeting = AddMeeting(c, c.P + " scope", DateTime.Today);
            int a = AddItem(c, meeting, c.P + " a", c.Crit1);
            int b = AddItem(c, meeting, c.P + " b", c.Crit1);
            int low = AddItem(c, meeting, c.P + " low", c.Crit2);
            string inst = c.Instance.ToString();
            // New items are numbered within their criticity in the order added: a and b get 1 and
            // 2 under Crit1, and low gets 1 under Crit2.
            Assert.Equal(new[] { 1, 2, 1 }, new[] { a, b, low }.Select(x => items.Get(x).AreaPriority));
            Assert.True(items.CheckDraftPrioritizationItem(a));

            // The instance owner puts b first: stored as a score, the item keeps its own priority.
            items.ReprioritizeInstanceOwnerItems(new[] { new DTOPrioritizationItem { Id = b, InstanceOwnerOrder = 1, CreatedBy = c.Head }, new DTOPrioritizationItem { Id = a, InstanceOwnerOrder = 2, CreatedBy = c.Head } });
            var drafts = items.GetDraftItemsByInstance(inst).Where(x => x.PrioritizationId == meeting).ToList();
            // The draft list returns a, b, low, carrying the owner's order 2 and 1, and null for
            // low, which was not ranked.
            Assert.Equal(new int?[] { 2, 1, null }, drafts.Select(x => x.InstanceOwnerOrder));
            Assert.Equal(new[] { c.P + " b" }, items.GetDraftItemsByTermAndInstance(inst, c.P + " b").Select(x => x.Title));

            // The committee moves low to the high criticity, after a: numbered 1, 2 within it.
            items.ReprioritizeCommitteeItems(new[] { new DTOPrioritizationItem { Id = a, ProjectCriticityId = c.Crit1, CreatedBy = c.Head }, new DTOPrioritizationItem { Id = low, ProjectCriticityId = c.Crit1, CreatedBy = c.Head }, new DTOPrioritizationItem { Id = b, ProjectCriticityId = c.Crit2, CreatedBy = c.Head } });
            var committee = items.GetDraftItemsByInstanceCommittee(inst).Where(x => x.PrioritizationId == meeting).ToList();
            Assert.Equal(new[] { a, low, b }, committee.Select(x => x.Id));
            Assert.Equal(new[] { 1, 2, 1 }, committee.Select(x => x.FinalPriorityOrder));
            Assert.Equal("HI", committee.Single(x => x.Id == low).FinalCriticityName.Trim());
            // The item itself still has Crit2 after the committee step.
            Assert.Equal(c.Crit2, items.Get(low).ProjectCriticityId);

            // Reprioritizing the items themselves renumbers within each criticity.
            items.ReprioritizeItems(new[] { new DTOPrioritizationItem { Id = b, CreatedBy = c.Head }, new DTOPrioritizationItem { Id = a, CreatedBy = c.Head }, new DTOPrioritizationItem { Id = low, ProjectCriticityId = c.Crit1, IsRowReprioritized = true, CreatedBy = c.Head } });
            Assert.Equal(new[] { 2, 1, 3 }, new[] { a, b, low }.Select(x => items.Get(x).AreaPriority));
            Assert.Equal(c.Crit1, items.Get(low).ProjectCriticityId);

            // Deleting an item records the deleting user in DisabledBy and keeps the row readable.
            items.Delete(b, c.Head);
            Assert.Equal(c.Head, items.Get(b).DisabledBy);
            // An id with no row comes back as a fault.
            Assert.ThrowsAny<FaultException>(() => items.Get(-1));
        }
    
        /// <summary>A time unit "Day" worth 8 of a unit "Hour", and a currency; returns the day's id.</summary>
        int Units(Ctx c, out int currency)
        {
            // Only the title "Hour" is shared between tests, so the hour row is found by its
            // prefixed description and the day by its prefixed title. The conversion row uses
            // calendar type 1 with factor 8, so 2 days count as 16 hours.
            _host.Execute("jalnetra.db", "INSERT INTO timeUnit (title, description, acronym, weight, displayOrder, active, createdBy, createdAt) VALUES ('Hour', '" + c.P + "hour', 'H', 1, 1, 'Y', 'seed', '" + Now + "'), ('" + c.P + "day', 'Day', 'D', 1, 2, 'Y', 'seed', '" + Now + "');"
                + "INSERT INTO timeUnitConversion (fromTimeUnitId, toTimeUnitId, calendarTypeId, factor, createdBy, createdAt) SELECT (SELECT id FROM timeUnit WHERE title = '" + c.P + "day'), (SELECT id FROM timeUnit WHERE description = '" + c.P + "hour'), 1, 8, 'seed', '" + Now + "';"
                + "INSERT INTO currency (title, description, acronym, weight, displayOrder, active, createdBy, createdAt) VALUES ('" + c.P + "cur', 'Currency', 'CUR', 1, 1, 'Y', 'seed', '" + Now + "');");
            currency = Id("select id from currency where title = '" + c.P + "cur'");
            // Returns the day's id; the currency's id goes out through the out parameter.
            return Id("select id from timeUnit where title = '" + c.P + "day'");
        }

        /// <summary>
        /// Reverses the link's URL-safe base64 and AES-decrypts it. The key is derived with
        /// Rfc2898DeriveBytes from the fixed passphrase and salt, the first 16 bytes are the IV,
        /// and the rest is the ciphertext.
        /// </summary>
        static string Decrypt(string urlSafe)
        {
            var b64 = urlSafe.Replace('-', '+').Replace('_', '/');
            // Base64 needs a multiple of four characters, so padding is added back: length 22
            // gives (4 − 22 % 4) % 4 = 2 "=" signs, while length 24 gives (4 − 0) % 4 = 0.
            var data = Convert.FromBase64String(b64.PadRight(b64.Length + (4 - b64.Length % 4) % 4, '='));
            using (var key = new Rfc2898DeriveBytes("JALNETRA-AESCrypt-Key", Encoding.ASCII.GetBytes("JALNETRA.Common.Security")))
            using (var aes = Aes.Create())
            {
                // KeySize is in bits, so dividing by 8 gives the byte count the derived key must
                // have.
                aes.Key = key.GetBytes(aes.KeySize / 8);
                aes.IV = data.Take(16).ToArray();
                using (var decryptor = aes.CreateDecryptor())
                {
                    // TransformFinalBlock decrypts from offset 16 onward, skipping the IV, and
                    // removes the cipher's default padding.
                    var plain = decryptor.TransformFinalBlock(data, 16, data.Length - 16);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        /// <summary>
        /// Turns an item into a project from a template, then checks the project rows, the estimate
        /// mail and its link, and the moved-item and latest-item views.
        /// </summary>
        [Fact]
        public void Item_becomes_a_project_from_a_template_with_the_estimate_mail_and_the_item_views()
        {
            var c = Seed();
            int currency, day = Units(c, out currency);
            var items = _host.Channel<IPrioritizationItemService>("PrioritizationItemService");
            int meeting = AddMeeting(c, c.P + " scope", DateTime.Today);
            int item = AddItem(c, meeting, c.P + " to project", c.Crit1);
            AddItem(c, meeting, c.P + " stays", c.Crit2);
            // Only the item to be converted gets a resource in charge, one day of work, so that
            // person is a mail recipient and shows in the latest-item view.
            _host.Channel<IPrioritizationItemResourceService>("PrioritizationItemResourceService").Add(new DTOPrioritizationItemResource { PrioritizationItemId = item, ResourceTypeId = 1, ResourceId = c.Ann, IsInChargeOfProject = "Y", EstimatedWork = 1, TimeUnitId = day, EstimatedCost = 10, CurrencyId = currency });
            // The template has a root step (type 'R') and one child step (type 'T'). The child's
            // parentId is max(s.id) over the template's steps, which at that point can only be the
            // root just inserted.
            _host.Execute("jalnetra.db", "INSERT INTO projectTemplate (instanceId, projectTypeId, title, hoursByDay, createdBy, creationAt) VALUES (" + c.Instance + ", " + c.Type + ", '" + c.P + "tpl', 6, 'seed', '" + Now + "');"
                + "INSERT INTO projectStepTemplate (projectTemplateId, projectStepStatusId, name, publish, testeable, estimatedWork, timeUnitId, estimatedWorkInHour, estimatedCost, currencyId, orderBy, thenBy, createdBy, creationAt, stepType) SELECT id, 1, 'root', 'N', 'N', 0, " + day + ", 0, 0, " + currency + ", 0, 0, 'seed', '" + Now + "', 'R' FROM projectTemplate WHERE title = '" + c.P + "tpl';"
                + "INSERT INTO projectStepTemplate (parentId, projectTemplateId, projectStepStatusId, name, publish, testeable, estimatedWork, timeUnitId, estimatedWorkInHour, estimatedCost, currencyId, orderBy, thenBy, createdBy, creationAt, stepType) SELECT max(s.id), t.id, 1, '" + c.P + "analysis', 'N', 'N', 2, " + day + ", 16, 0, " + currency + ", 1, 0, 'seed', '" + Now + "', 'T' FROM projectTemplate t JOIN projectStepTemplate s ON s.projectTemplateId = t.id WHERE t.title = '" + c.P + "tpl';");
            int template = Id("select id from projectTemplate where title = '" + c.P + "tpl'");

            // The conversion creates the project, records the link in prioritizationItemProject
            // and sends the estimate mail.
            items.ChangePrioritizationItemToProject(item, template, c.Req);
            int project = Id("select projectId from prioritizationItemProject where prioritizationItemId = " + item);
            // The project takes the item's title, and the template's child step is copied as the
            // project step with a parent.
            Assert.Equal(c.P + " to project", _host.Scalar("select title from project where id = " + project));
            Assert.Equal(c.P + "analysis", _host.Scalar("select name from projectStep where projectId = " + project + " and parentId is not null"));
            // ProjectsName joins the project id and title with " - ".
            Assert.Equal(project + " - " + c.P + " to project", items.Get(item).ProjectsName);

            string to;
            // The subject carries the new project's id and title, which keeps the match unique.
            var mail = Mail("iDemand - " + project + " " + c.P + " to project - New Project Request Estimate", out to);
            // The mail goes to both the resource in charge and the requester, and names the seeded
            // instance.
            Assert.Contains(c.Ann + "@example.com", to);
            Assert.Contains(c.Req + "@example.com", to);
            Assert.Contains(c.P + "inst", mail);
            // The project link's q value is URL-safe base64; Decrypt must turn it back into "id="
            // followed by the project id.
            var q = Regex.Match(mail, @"http://127\.0\.0\.1/project\?q=([A-Za-z0-9_-]+)").Groups[1].Value;
            Assert.Equal("id=" + project, Decrypt(q));

            // The dynamic views return serialized rows as strings, so the tests match on the
            // prefix and on quoted field names followed by a comma.
            var moved = items.GetDynamicMovedPrioritizationItem().Where(x => x.Contains(c.P)).ToList();
            Assert.Contains("\"ProjectId\":" + project + ",", moved.Single());
            Assert.Contains(items.GetDynamicMovedPrioritizationItemDrillDown(), x => x.Contains("\"PrioritizationItemId\":" + item + ","));
            var last = items.GetLastPrioritizationItem().Where(x => x.PrioritizationId == meeting).ToList();
            // The latest-item view returns both items of the meeting, converted or not, and names
            // the resource in charge by full name.
            Assert.Equal(2, last.Count);
            Assert.Equal("Ann Participant", last.Single(x => x.PrioritizationItemId == item).PrioritizationItemResourceName);
            Assert.Equal(2, items.GetDynamicLastPrioritizationItem().Count(x => x.Contains(c.P + " to project") || x.Contains(c.P + " stays")));
            Assert.Contains(items.GetDynamicLastPrioritizationItemDrillDown(), x => x.Contains("Ann Participant") && x.Contains(c.P + " to project"));
            // An unknown item makes no project.
            Assert.ThrowsAny<FaultException>(() => items.ChangePrioritizationItemToProject(-1, template, c.Req));
        }

        /// <summary>
        /// Checks item resources: which fields each resource type keeps, hours derived from the
        /// time unit, joined names, editing and deletion.
        /// </summary>
        [Fact]
        public void Item_resources_are_kept_with_their_hours_and_an_unknown_type_is_refused()
        {
            var c = Seed();
            int currency, day = Units(c, out currency);
            var resources = _host.Channel<IPrioritizationItemResourceService>("PrioritizationItemResourceService");
            int item = AddItem(c, AddMeeting(c, c.P + " scope", DateTime.Today), c.P + " item", c.Crit1);
            _host.Execute("jalnetra.db", "INSERT INTO supplier (taxId, locationId, name, active, createdBy, createdAt) VALUES ('" + c.P + "sup', 1, '" + c.P + " Supplies', 'Y', 'seed', '" + Now + "')");
            // Type 1 is given both a person and a supplier. The read-back shows only the person is
            // kept, and the supplier tax id comes back null.
            resources.Add(new DTOPrioritizationItemResource { PrioritizationItemId = item, ResourceTypeId = 1, ResourceId = c.Ann, SupplierTaxId = c.P + "sup", IsInChargeOfProject = "Y", EstimatedWork = 2, TimeUnitId = day, EstimatedCost = 10, CurrencyId = currency });
            // Type 3 is given both too, and keeps only the supplier: ResourceId comes back null
            // and the resource is named by the supplier.
            resources.Add(new DTOPrioritizationItemResource { PrioritizationItemId = item, ResourceTypeId = 3, ResourceId = c.Ann, SupplierTaxId = c.P + "sup", IsInChargeOfProject = "N", EstimatedWork = 5, TimeUnitId = day + 0, EstimatedCost = 20, CurrencyId = currency });
            // A resource with type 9 is refused with a fault.
            Assert.ThrowsAny<FaultException>(() => resources.Add(new DTOPrioritizationItemResource { PrioritizationItemId = item, ResourceTypeId = 9, IsInChargeOfProject = "N", TimeUnitId = day, CurrencyId = currency }));

            var list = resources.GetByDemandItemsId(item).OrderBy(x => x.ResourceTypeId).ToList();
            Assert.Equal(new[] { "Ann Participant", c.P + " Supplies" }, list.Select(x => x.ResourceName));
            // Hours are work times the conversion factor: 2 days × 8 = 16 and 5 days × 8 = 40.
            Assert.Equal(new[] { 16m, 40m }, list.Select(x => x.EstimatedWorkInHour));
            Assert.Null(list[0].SupplierTaxId);
            Assert.Null(list[1].ResourceId);
            // The item's ResourceNames joins the resource names with "; ", in the order shown.
            Assert.Equal("Ann Participant; " + c.P + " Supplies", _host.Channel<IPrioritizationItemService>("PrioritizationItemService").Get(item).ResourceNames);

            var edited = resources.Get(list[0].Id);
            edited.EstimatedWork = 3;
            resources.Edit(edited);
            // Raising the work to 3 days recomputes the hours on save: 3 × 8 = 24.
            Assert.Equal(24m, resources.Get(list[0].Id).EstimatedWorkInHour);
            // After deletion only the person resource is listed for the item.
            resources.Delete(list[1].Id, c.Head);
            Assert.Single(resources.GetByDemandItemsId(item));
        }

        /// <summary>
        /// Checks item actions: the preset for a new official action, ordering, filters, resource
        /// names, editing and deletion.
        /// </summary>
        [Fact]
        public void Item_actions_keep_their_resources_and_new_actions_are_preset()
        {
            var c = Seed();
            var actions = _host.Channel<IPrioritizationItemActionService>("PrioritizationItemActionService");
            int item = AddItem(c, AddMeeting(c, c.P + " scope", DateTime.Today), c.P + " item", c.Crit1);

            // A new official action is preset with IsOfficial "Y" and the meeting's participants
            // as its resources; the caller fills in the text and author before adding it.
            var official = actions.GetNewAction(item, true);
            Assert.Equal("Y", official.IsOfficial);
            Assert.Equal(new[] { c.Ann, c.Req }.OrderBy(x => x), official.ResourceIds.Split(';').OrderBy(x => x));
            official.Description = c.P + " agreed";
            official.CreatedBy = c.Req;
            official.CreationAt = DateTime.Now;
            actions.Add(official);
            // The follow-up is created one minute later, so the newest-first listing places it
            // before the agreed action.
            actions.Add(new DTOPrioritizationItemAction { PrioritizationItemId = item, Description = c.P + " follow up", IsOfficial = "N", ResourceIds = c.Ann, CreatedBy = c.Req, CreationAt = DateTime.Now.AddMinutes(1) });

            var list = actions.GetByDemandItemsId(item).ToList();
            // Actions are listed newest first, and the agreed action keeps both participants as
            // resources.
            Assert.Equal(new[] { c.P + " follow up", c.P + " agreed" }, list.Select(x => x.Description));
            Assert.Equal(new[] { c.Ann, c.Req }.OrderBy(x => x), list[1].ResourceIds.Split(';').OrderBy(x => x));
            // The official filter returns only the action added with "Y", and the resource query
            // finds it by the requester.
            Assert.Equal(new[] { c.P + " agreed" }, actions.GetByDemandItemsIdAndOfficial(item, "Y").Select(x => x.Description));
            Assert.Contains(actions.GetByResourceId(c.Req), x => x.Description == c.P + " agreed");
            Assert.Equal("Ann Participant", actions.Get(list[0].Id).ResourceNames);

            // Editing replaces the semicolon list of resources with the single requester.
            var edit = actions.Get(list[0].Id);
            edit.ResourceIds = c.Req;
            actions.Edit(edit);
            Assert.Equal(c.Req, actions.Get(list[0].Id).ResourceIds);
            // After deletion only one action of the item remains listed.
            actions.Delete(list[0].Id, c.Req);
            Assert.Single(actions.GetByDemandItemsId(item));
            Assert.ThrowsAny<FaultException>(() => actions.Get(-1));
        }

        /// <summary>
        /// Links items to systems, to a project and to several instances, and reads each link back.
        /// </summary>
        [Fact]
        public void Items_are_linked_to_systems_projects_and_instances()
        {
            var c = Seed();
            var meeting = AddMeeting(c, c.P + " scope", DateTime.Today);
            int a = AddItem(c, meeting, c.P + " a", c.Crit1), b = AddItem(c, meeting, c.P + " b", c.Crit1);
            // The systems use contract 1 and system type 1; a second instance is added for the
            // cross-instance step.
            _host.Execute("jalnetra.db", "INSERT INTO system (contractId, systemTypeId, name, description, active, createdBy, createdAt) VALUES (1, 1, '" + c.P + "erp', 'ERP', 'Y', 'seed', '" + Now + "'), (1, 1, '" + c.P + "crm', 'CRM', 'Y', 'seed', '" + Now + "');"
                + "INSERT INTO instance (name, ownerId, active, createdBy, createdAt) VALUES ('" + c.P + "other', 'seed', 'Y', 'seed', '" + Now + "');");
            int erp = Id("select id from system where name = '" + c.P + "erp'"), crm = Id("select id from system where name = '" + c.P + "crm'");

            var systems = _host.Channel<IPrioritizationItemSystemService>("PrioritizationItemSystemService");
            // Each link is keyed by the pair of item and system; the crm link is marked as vendor
            // backlog with a vendor ticket.
            systems.Add(new DTOPrioritizationItemSystem { PrioritizationItemId = a, SystemId = erp, IsVendorBacklog = "N", CreatedBy = c.Req, CreatedAt = DateTime.Now });
            systems.Add(new DTOPrioritizationItemSystem { PrioritizationItemId = a, SystemId = crm, IsVendorBacklog = "Y", VendorTicketId = "T-1", CreatedBy = c.Req, CreatedAt = DateTime.Now });
            Assert.Equal(new[] { c.P + "crm", c.P + "erp" }, systems.GetByDemandItemsId(a).Select(x => x.SystemEntityName).OrderBy(x => x));
            var link = systems.Get(a, crm);
            link.VendorTicketId = "T-2";
            // Edit changes only the vendor ticket of the link read back by item and system.
            systems.Edit(link);
            Assert.Equal("T-2", systems.Get(a, crm).VendorTicketId);
            // Item b has no crm link, so reading that pair comes back as a fault.
            Assert.ThrowsAny<FaultException>(() => systems.Get(b, crm));

            // The project is inserted directly, since only linking is under test; both items are
            // then linked to it.
            _host.Execute("jalnetra.db", "INSERT INTO project (instanceId, areaId, projectCriticityId, projectDifficultyId, projectStatusId, projectTypeId, title, description, estimatedEffortInHour, realizedEffortInHour, orderBy, thenBy, projectManagerId, createdBy, createdAt, hoursByDay, pctCompleted, projectCostCalcMethodId) VALUES ("
                + c.Instance + ", " + c.Area + ", " + c.Crit1 + ", " + c.Diff + ", " + c.Status + ", " + c.Type + ", '" + c.P + "proj', 'project', 0, 0, '', '', '" + c.Req + "', 'seed', '" + Now + "', 8, 0, 1)");
            int project = Id("select id from project where title = '" + c.P + "proj'");
            var projects = _host.Channel<IPrioritizationItemProjectService>("PrioritizationItemProjectService");
            projects.Add(new DTOPrioritizationItemProject { PrioritizationItemId = a, ProjectId = project, CreatedBy = c.Req, CreatedAt = DateTime.Now });
            projects.Add(new DTOPrioritizationItemProject { PrioritizationItemId = b, ProjectId = project, CreatedBy = c.Req, CreatedAt = DateTime.Now });
            Assert.Equal(c.P + "proj", projects.Get(b, project).ProjectName);
            // The term is the project title and returns both linked items.
            Assert.Equal(new[] { a, b }, projects.GetByTerm(c.P + "proj", "", false).Select(x => x.PrioritizationItemId).OrderBy(x => x));
            Assert.Single(projects.GetByDemandItemsId(a));

            var instances = _host.Channel<IPrioritizationItemInstanceService>("PrioritizationItemInstanceService");
            int other = Id("select id from instance where name = '" + c.P + "other'");
            // Saving links each item to each listed instance: 2 items × 2 instances.
            instances.SavePrioritizationItemWithInstances(new List<int> { a, b }, new List<int> { c.Instance, other }, c.Head);
            var group = instances.GetPrioritizationItemWithInstances(new List<int> { a, b });
            Assert.Equal(2, group.PrioritizationItems.Count);
            Assert.Equal(new[] { c.P + "inst", c.P + "other" }, group.PrioritizationItemInstances.Select(x => x.InstanceName).OrderBy(x => x));
            // Item b has exactly 2 rows for 2 instances, so the seeded instance, linked when the
            // item was added, is not stored a second time.
            Assert.Equal(2, Id("select count(*) from prioritizationItemCrossInstance where prioritizationItemId = " + b));
        }

        /// <summary>
        /// Checks item files: bytes kept apart from metadata, editing, disabling, and removal into
        /// the closed-file table.
        /// </summary>
        [Fact]
        public void Item_files_keep_their_bytes_apart_and_are_edited_disabled_and_closed()
        {
            var c = Seed();
            int item = AddItem(c, AddMeeting(c, c.P + " scope", DateTime.Today), c.P + " item", c.Crit1);
            var files = _host.Channel<IPrioritizationItemFileService>("PrioritizationItemFileService");
            files.AddFile(new DTOPrioritizationItemFile { PrioritizationItemId = item, Name = c.P + " spec", Description = "spec", FileName = "spec.txt", MimeType = "text/plain", FileObject = Encoding.UTF8.GetBytes("spec v1"), OrderBy = 1, CreatedBy = c.Req, CreatedAt = DateTime.Now });
            files.AddFile(new DTOPrioritizationItemFile { PrioritizationItemId = item, Name = c.P + " mock", Description = "mock", FileName = "mock.png", MimeType = "image/png", FileObject = new byte[] { 1, 2, 3 }, OrderBy = 2, CreatedBy = c.Req, CreatedAt = DateTime.Now });

            // Listed by OrderBy with the boolean set, which returns spec (1) then mock (2).
            var list = files.GetFileByPrioritizationItemId(item, "OrderBy", true).ToList();
            Assert.Equal(new[] { c.P + " spec", c.P + " mock" }, list.Select(x => x.Name));
            // Listings leave FileObject null; only GetFileWithBinary returns the bytes.
            Assert.All(list, x => Assert.Null(x.FileObject));
            Assert.Equal("spec v1", Encoding.UTF8.GetString(files.GetFileWithBinary(list[0].Id).FileObject));

            var edit = files.GetFile(list[0].Id);
            edit.Name = c.P + " spec v2";
            edit.FileObject = Encoding.UTF8.GetBytes("spec v2");
            // Editing replaces the stored bytes as well as the name, and the term search then
            // finds the new name.
            files.EditFile(edit);
            Assert.Equal("spec v2", Encoding.UTF8.GetString(files.GetFileWithBinary(list[0].Id).FileObject));
            Assert.Contains(files.GetByTerm(c.P + " spec v2", "", false), x => x.Id == list[0].Id);

            // Delete only disables: the row stays readable with DisabledBy set. DeleteFile removes
            // the file from the item's list.
            files.Delete(list[0].Id, c.Head);
            Assert.Equal(c.Head, files.Get(list[0].Id).DisabledBy);
            files.DeleteFile(list[1].Id);
            // One file remains listed, the disabled spec, so disabling does not hide a file from
            // this listing.
            Assert.Single(files.GetFileByPrioritizationItemId(item, "", false));
            // The removed file's row is read straight from closedPrioritizationItemFile in
            // jalnetra_lob.db under its old id, which shows it was moved there and not simply
            // dropped.
            using (var connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + Path.Combine(_host.DataDirectory, "jalnetra_lob.db")))
            {
                connection.Open();
                Assert.Equal("mock.png", new System.Data.SQLite.SQLiteCommand("select fileName from closedPrioritizationItemFile where id = " + list[1].Id, connection).ExecuteScalar());
            }
            Assert.ThrowsAny<FaultException>(() => files.GetFile(-1));
        }

        /// <summary>
        /// Saves questionaire answers for one item twice and reads them back with their options and
        /// through the latest-item view.
        /// </summary>
        [Fact]
        public void Questionaire_answers_are_saved_per_object_and_read_back()
        {
            var c = Seed();
            int item = AddItem(c, AddMeeting(c, c.P + " scope", DateTime.Today), c.P + " item", c.Crit1);
            // The table row is inserted only when missing, because the database is shared across
            // tests. The questionaire uses min(id) so it resolves to one row even if several
            // exist.
            _host.Execute("jalnetra.db", "INSERT INTO jalnetraTable (jalnetraSchemaId, name, active, nrOrder) SELECT 1, 'demand.prioritizationItem', 'Y', 1 WHERE NOT EXISTS (SELECT 1 FROM jalnetraTable WHERE name = 'demand.prioritizationItem');"
                + "INSERT INTO questionaireItemType (name, active, createdBy, creationAt) VALUES ('" + c.P + "text', 'Y', 'seed', '" + Now + "');"
                + "INSERT INTO questionaire (jalnetraTableId, isUserCustom, name, purpose, active, columns, ownerId, createdBy, creationAt) SELECT min(id), 'N', '" + c.P + " financials', 'Financial indicators', 'Y', 2, 'seed', 'seed', '" + Now + "' FROM jalnetraTable WHERE name = 'demand.prioritizationItem';");
            int questionaire = Id("select id from questionaire where name = '" + c.P + " financials'");
            int table = Id("select jalnetraTableId from questionaire where id = " + questionaire);
            // NPV gets displayOrder 2 and CAPEX displayOrder 1, so the read-back order CAPEX, NPV
            // comes from displayOrder and not from insertion. Only CAPEX gets an option.
            _host.Execute("jalnetra.db", "INSERT INTO questionaireItem (questionaireId, questionaireItemTypeId, name, required, validate, displayOrder, active, createdBy, creationAt) SELECT " + questionaire + ", id, 'NPV', 'N', 'N', 2, 'Y', 'seed', '" + Now + "' FROM questionaireItemType WHERE name = '" + c.P + "text';"
                + "INSERT INTO questionaireItem (questionaireId, questionaireItemTypeId, name, required, validate, displayOrder, active, createdBy, creationAt) SELECT " + questionaire + ", id, 'CAPEX', 'N', 'N', 1, 'Y', 'seed', '" + Now + "' FROM questionaireItemType WHERE name = '" + c.P + "text';"
                + "INSERT INTO questionaireItemOption (questionaireItemId, name, value, displayOrder, active, createdBy, creationAt) SELECT id, 'High', 'H', 1, 'Y', 'seed', '" + Now + "' FROM questionaireItem WHERE questionaireId = " + questionaire + " AND name = 'CAPEX';");
            int capex = Id("select id from questionaireItem where questionaireId = " + questionaire + " and name = 'CAPEX'");
            int npv = Id("select id from questionaireItem where questionaireId = " + questionaire + " and name = 'NPV'");

            var service = _host.Channel<IQuestionaireService>("QuestionaireService");
            Assert.Equal(questionaire, service.GetByName(c.P + " financials").Id);
            // An unknown name comes back as null, not as a fault.
            Assert.Null(service.GetByName(c.P + " missing"));
            Assert.Contains(service.GetByTerm(c.P, "", false), x => x.Id == questionaire);
            Assert.Equal("Financial indicators", service.Get(questionaire).Purpose);
            // Each answer ties an item of the questionaire to an object: the table id together
            // with the item id.
            Func<int, string, DTOQuestionaireItemAnswer> answer = (id, v) => new DTOQuestionaireItemAnswer { QuestionaireItemId = id, JalnetraTableId = table, ObjectId = item, Value = v };
            service.SaveAnswersItemsById(questionaire, new[] { answer(capex, "1000"), answer(npv, "50") }, c.Req);
            // The second save overwrites CAPEX to 1200. The null value for NPV leaves the stored
            // 50 in place.
            service.SaveAnswersItemsById(questionaire, new[] { answer(capex, "1200"), answer(npv, null) }, c.Req);

            var read = service.GetAllItemsById(questionaire, table, item).ToList();
            Assert.Equal(new[] { "CAPEX", "NPV" }, read.Select(x => x.Name));
            Assert.Equal("1200", read[0].Answers.Single().Value);
            Assert.Equal("50", read[1].Answers.Single().Value);
            Assert.Equal("H", read[0].Options.Single().Value);
            // Answers belong to their object id, so an id with no answers reads back empty answer
            // lists.
            Assert.Empty(service.GetAllItemsById(questionaire, table, item + 1000).SelectMany(x => x.Answers));
            // The latest meeting's view reads the answers as the item's financial indicators.
            Assert.Equal("1200", _host.Channel<IPrioritizationItemService>("PrioritizationItemService").GetLastPrioritizationItem().Single(x => x.PrioritizationItemId == item).PrioritizationItemFinancialIndicatorsCapex);
        }
}
}

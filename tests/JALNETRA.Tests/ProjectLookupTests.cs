/*
 * Exercises the services behind five project lookup lists (types, statuses, criticities,
 * difficulties and cost calculation methods) through typed channels on the shared host. Each test
 * tags its rows with a fresh prefix so that rows other tests left in the same database can be
 * filtered out. It adds rows through the service, then checks the term search order, the full
 * lists and the cached list. A row inserted straight into the table stays out of the cached list
 * until a service write (a delete or an edit) reloads it, which is how each test proves the cache
 * is refreshed. An unknown sort column or id must come back as a fault.
 */
using System;
using System.Linq;
using System.ServiceModel;
using JALNETRA.DataTransfer.ProjectCostCalculateMethod;
using JALNETRA.DataTransfer.ProjectCriticity;
using JALNETRA.DataTransfer.ProjectDifficulty;
using JALNETRA.DataTransfer.ProjectStatus;
using JALNETRA.DataTransfer.ProjectType;
using JALNETRA.Services;
using Xunit;

namespace JALNETRA.Tests
{
    /// <summary>
    /// Tests in the "host" collection share one HostFixture, and xUnit does not run tests of one
    /// collection in parallel with each other.
    /// </summary>
    [Collection("host")]
    public class ProjectLookupTests
    {
        /// <summary>
        /// Shared host: Channel opens a client for a named service endpoint, and Execute runs SQL
        /// on a named database.
        /// </summary>
        readonly HostFixture _host;
        /// <summary>
        /// Taken once, when the type is initialised, so every row this class adds carries the same
        /// creation time.
        /// </summary>
        static readonly DateTime Now = DateTime.Now;

        /// <summary>
        /// xUnit injects the collection's fixture.
        /// </summary>
        public ProjectLookupTests(HostFixture host)
        {
            _host = host;
        }

        /// <summary>
        /// Ten characters: a fixed two-character tag plus the first 8 hex digits of a new GUID, so
        /// StartsWith filters keep only this test's rows.
        /// </summary>
        static string NewPrefix()
        {
            return "L9" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>Writes a row behind the service's back, so only a cleared cache shows it.</summary>
        void Hidden(string table, string title, bool acronym)
        {
            // The acronym flag decides both the column name and its value, so the column list and
            // the value list stay aligned. Weight 1, display order 9 and active 'Y' make the row
            // an ordinary active row.
            _host.Execute("jalnetra.db", "insert into " + table + " (title, description, " + (acronym ? "acronym, " : "")
                + "weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor) values ('" + title + "', 'hidden', "
                + (acronym ? "'HID', " : "") + "1, 9, 'Y', 'seed', '2020-01-01 00:00:00', '#000', '#000')");
        }

        [Fact]
        public void Project_types_are_listed_and_the_cached_list_follows_a_deactivation()
        {
            var svc = _host.Channel<IProjectTypeService>("ProjectTypeService");
            var p = NewPrefix();
            // B gets display order 1 and A order 2, the reverse of alphabetical order, so the two
            // sort orders checked below give different sequences.
            svc.Add(new DTOProjectType { Title = p + "B", Description = "b", Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "#111", ChartBgColor = "#111" });
            svc.Add(new DTOProjectType { Title = p + "A", Description = "a", Weight = 2, DisplayOrder = 2, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "#222", ChartBgColor = "#222" });

            // The term search sorts by display order, GetAll by title, and the cached list carries the colours.
            Assert.Equal(new[] { p + "B", p + "A" }, svc.GetByTerm(p, "", true).Select(x => x.Title));
            // Other tests' types may already exist, so the full list is narrowed to this prefix
            // before it is compared.
            Assert.Equal(new[] { p + "A", p + "B" }, svc.GetAll().Where(x => x.Title.StartsWith(p)).Select(x => x.Title));
            Assert.Equal("#111", svc.GetAllProjectTypes().Single(x => x.Title == p + "B").ChartBgColor);

            // This fetch of the cached list above has already filled the cache, so the row written
            // now must be absent from it.
            Hidden("projectType", p + "C", false);
            Assert.DoesNotContain(svc.GetAllProjectTypes(), x => x.Title == p + "C");
            // The full title as the term narrows the search to one row, whose id is used below.
            int b = svc.GetByTerm(p + "B", "", true).Single().Id;
            // Deletion deactivates the row and clears the cache: the row stays readable through
            // Get, with DisabledBy taken from the second argument.
            svc.Delete(b, "remover");
            // After the delete, the reloaded cached list holds the hidden row C and has lost the
            // deactivated B. It is sorted here so the check does not depend on the cache's own
            // order.
            Assert.Equal(new[] { p + "A", p + "C" }, svc.GetAllProjectTypes().Where(x => x.Title.StartsWith(p)).Select(x => x.Title).OrderBy(t => t));
            Assert.Equal("remover", svc.Get(b).DisabledBy);
            Assert.DoesNotContain(svc.GetAllActive(), x => x.Id == b);

            // A sort column the DTO does not have is refused.
            Assert.ThrowsAny<FaultException>(() => svc.GetByTerm(p, "Colour", true));
        }

        [Fact]
        public void Project_statuses_are_listed_and_the_cached_list_follows_an_edit()
        {
            var svc = _host.Channel<IProjectStatusService>("ProjectStatusService");
            var p = NewPrefix();
            // Open has display order 2 and Done has order 1, so display order and title order
            // agree, and only the descending title sort below reverses them.
            svc.Add(new DTOProjectStatus { Title = p + "Open", Description = "o", Weight = 1, DisplayOrder = 2, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "#111", ChartBgColor = "#111" });
            svc.Add(new DTOProjectStatus { Title = p + "Done", Description = "d", Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "#222", ChartBgColor = "#222" });

            // An empty sort column with true sorts by display order, ascending: Done (1), then
            // Open (2).
            Assert.Equal(new[] { p + "Done", p + "Open" }, svc.GetByTerm(p, "", true).Select(x => x.Title));
            Assert.Equal(new[] { p + "Open", p + "Done" }, svc.GetByTerm(p, "Title", false).Select(x => x.Title));
            // Filling the cache here is what makes the hidden row inserted next invisible.
            Assert.Equal(2, svc.GetAllProjectStatus().Count(x => x.Title.StartsWith(p)));

            Hidden("projectStatus", p + "Held", false);
            Assert.DoesNotContain(svc.GetAllProjectStatus(), x => x.Title == p + "Held");
            var open = svc.GetByTerm(p + "Open", "", true).Single();
            open.Title = p + "Running";
            // Edit also reloads the cached list, which afterwards shows both the renamed row and
            // the hidden row.
            svc.Edit(open);
            Assert.Equal(new[] { p + "Done", p + "Held", p + "Running" }, svc.GetAllProjectStatus().Where(x => x.Title.StartsWith(p)).Select(x => x.Title).OrderBy(t => t));
            Assert.Equal(p + "Running", svc.Get(open.Id).Title);

            Assert.ThrowsAny<FaultException>(() => svc.GetByTerm(p, "Colour", true));
        }

        [Fact]
        public void Project_criticities_are_listed_and_the_cached_list_follows_a_deactivation()
        {
            var svc = _host.Channel<IProjectCriticityService>("ProjectCriticityService");
            var p = NewPrefix();
            // High has display order 1 and Low order 2, so High comes first in both lists.
            svc.Add(new DTOProjectCriticity { Title = p + "High", Description = "h", Acronym = "HI", Weight = 3, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "#f00", ChartBgColor = "#f00" });
            svc.Add(new DTOProjectCriticity { Title = p + "Low", Description = "l", Acronym = "LO", Weight = 1, DisplayOrder = 2, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "#0f0", ChartBgColor = "#0f0" });

            Assert.Equal(new[] { p + "High", p + "Low" }, svc.GetByTerm(p, "", true).Select(x => x.Title));
            // The cached list is not re-sorted here, so this check relies on it keeping the same
            // order as the search.
            Assert.Equal(new[] { p + "High", p + "Low" }, svc.GetAllProjectCriticity().Where(x => x.Title.StartsWith(p)).Select(x => x.Title));

            // True adds the acronym column, which the criticity table has.
            Hidden("projectCriticity", p + "Mid", true);
            Assert.DoesNotContain(svc.GetAllProjectCriticity(), x => x.Title == p + "Mid");
            int high = svc.GetByTerm(p + "High", "", true).Single().Id;
            svc.Delete(high, "remover");
            // After the reload the cached list holds Low and Mid in that order, while the
            // deactivated High has gone.
            Assert.Equal(new[] { p + "Low", p + "Mid" }, svc.GetAllProjectCriticity().Where(x => x.Title.StartsWith(p)).Select(x => x.Title));
            Assert.Equal("N", svc.Get(high).Active);
            // Deactivation also stamps DsabledAt, beside setting Active to "N".
            Assert.NotNull(svc.Get(high).DsabledAt);
            // Retired rows sort after the active ones.
            Assert.Equal(p + "High", svc.GetByTerm(p, "", true).Last().Title);

            Assert.ThrowsAny<FaultException>(() => svc.GetByTerm(p, "Colour", true));
        }

        [Fact]
        public void Project_difficulties_are_listed_and_the_cached_list_follows_an_edit()
        {
            var svc = _host.Channel<IProjectDifficultyService>("ProjectDifficultyService");
            var p = NewPrefix();
            // Easy has display order 1 and Hard order 2, so both lists start with Easy.
            svc.Add(new DTOProjectDifficulty { Title = p + "Hard", Description = "h", Acronym = "HA", Weight = 3, DisplayOrder = 2, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "#f00", ChartBgColor = "#f00" });
            svc.Add(new DTOProjectDifficulty { Title = p + "Easy", Description = "e", Acronym = "EA", Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "#0f0", ChartBgColor = "#0f0" });

            Assert.Equal(new[] { p + "Easy", p + "Hard" }, svc.GetByTerm(p, "", true).Select(x => x.Title));
            Assert.Equal(new[] { p + "Easy", p + "Hard" }, svc.GetAllProjectDifficulty().Where(x => x.Title.StartsWith(p)).Select(x => x.Title));

            Hidden("projectDifficulty", p + "Odd", true);
            Assert.DoesNotContain(svc.GetAllProjectDifficulty(), x => x.Title == p + "Odd");
            var hard = svc.GetByTerm(p + "Hard", "", true).Single();
            hard.BgColor = "#00f";
            // The colour edit must reach the cached list, whose entries carry BgColor.
            svc.Edit(hard);
            Assert.Equal("#00f", svc.GetAllProjectDifficulty().Single(x => x.Id == hard.Id).BgColor);
            // The same reload brings in the row that was written behind the service's back.
            Assert.Contains(svc.GetAllProjectDifficulty(), x => x.Title == p + "Odd");

            // Deactivating an unknown id is a fault.
            Assert.ThrowsAny<FaultException>(() => svc.Delete(-1, "remover"));
        }

        [Fact]
        public void Project_cost_methods_are_listed_and_the_cached_list_follows_a_deactivation()
        {
            var svc = _host.Channel<IProjectCostCalculateMethodService>("ProjectCostCalculateMethodService");
            var p = NewPrefix();
            // These rows set no weight or display order, and both lists below expect the titles
            // alphabetically: Fixed, then Per hour.
            svc.Add(new DTOProjectCostCalculateMethod { Title = p + "Per hour", Description = "h", Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "#111", ChartBgColor = "#111" });
            svc.Add(new DTOProjectCostCalculateMethod { Title = p + "Fixed", Description = "f", Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "#222", ChartBgColor = "#222" });

            Assert.Equal(new[] { p + "Fixed", p + "Per hour" }, svc.GetByTerm(p, "", true).Select(x => x.Title));
            Assert.Equal(new[] { p + "Fixed", p + "Per hour" }, svc.GetAllActive().Where(x => x.Title.StartsWith(p)).Select(x => x.Title));
            Assert.Equal(2, svc.GetAllProjectCostCalculateMethod().Count(x => x.Title.StartsWith(p)));

            // Hidden cannot be used here, because its insert names weight and displayOrder
            // columns, so this table gets its own statement.
            _host.Execute("jalnetra.db", "insert into projectCostCalcMethod (title, description, active, createdBy, createdAt, bgColor, chartBgColor) values ('" + p + "Mixed', 'm', 'Y', 'seed', '2020-01-01 00:00:00', '#000', '#000')");
            Assert.DoesNotContain(svc.GetAllProjectCostCalculateMethod(), x => x.Title == p + "Mixed");
            int fixd = svc.GetByTerm(p + "Fixed", "", true).Single().Id;
            svc.Delete(fixd, "remover");
            // Deleting Fixed reloads the cache, which now shows Mixed and Per hour.
            Assert.Equal(new[] { p + "Mixed", p + "Per hour" }, svc.GetAllProjectCostCalculateMethod().Where(x => x.Title.StartsWith(p)).Select(x => x.Title).OrderBy(t => t));
            Assert.Equal("remover", svc.Get(fixd).DisabledBy);

            Assert.ThrowsAny<FaultException>(() => svc.GetByTerm(p, "Colour", true));
        }
    }
}

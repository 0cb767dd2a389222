/*
 * Integration tests that drive the organisation services over real WCF channels against the shared
 * HostFixture. Rows that no service here writes, such as contact types, suppliers, contracts and
 * event types, are inserted with raw SQL, and their ids are read back with max(id). The database
 * is shared by every test and never cleared, so each test tags its names with its own "J7" prefix
 * and filters results by that tag. Helpers build the chains a test needs: a country for each
 * location, and a supplier, contract and system type for each system.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using JALNETRA.DataTransfer.Area;
using JALNETRA.DataTransfer.AreaXSystem;
using JALNETRA.DataTransfer.AuditTrail;
using JALNETRA.DataTransfer.BudgetItem;
using JALNETRA.DataTransfer.BudgetStatus;
using JALNETRA.DataTransfer.Company;
using JALNETRA.DataTransfer.CostCenter;
using JALNETRA.DataTransfer.Country;
using JALNETRA.DataTransfer.Currency;
using JALNETRA.DataTransfer.Holiday;
using JALNETRA.DataTransfer.Instance;
using JALNETRA.DataTransfer.IssueCriticity;
using JALNETRA.DataTransfer.Location;
using JALNETRA.DataTransfer.MeetingStatus;
using JALNETRA.DataTransfer.PropertyEntity;
using JALNETRA.DataTransfer.ResourceAbsence;
using JALNETRA.DataTransfer.ResourceType;
using JALNETRA.DataTransfer.SystemEntity;
using JALNETRA.DataTransfer.SystemType;
using JALNETRA.DataTransfer.TimeUnit;
using JALNETRA.Services;
using Xunit;

namespace JALNETRA.Tests
{
    /// <summary>
    /// xUnit injects the shared fixture through the constructor and runs the tests of one
    /// collection one at a time, which the max(id) lookups depend on.
    /// </summary>
    [Collection("host")]
    public class OrganisationTests
    {
        readonly HostFixture _host;

        public OrganisationTests(HostFixture host)
        {
            _host = host;
        }

        /// <summary>
        /// Every area is built active and created by "tester"; a null parentId makes a root area.
        /// </summary>
        static DTOArea Area(string name, int? parentId)
        {
            return new DTOArea { Name = name, ParentId = parentId, Description = name + " area", Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now, AverageCostPerHour = 10.5m };
        }

        [Fact]
        public void Areas_with_contacts_and_devices_are_kept_listed_and_deactivated()
        {
            var areas = _host.Channel<IAreaService>("AreaService");
            int parent = areas.Add(Area("Operations", null));
            int child = areas.Add(Area("Logistics", parent));
            // Contact types have no service here, so the row is inserted directly and its id is
            // taken as the highest id.
            _host.Execute("jalnetra.db", "insert into contactType (name, description) values ('Phone', 'Phone number')");
            int contactType = Convert.ToInt32(_host.Scalar("select max(id) from contactType"));
            // The contact hangs under the child area, not the parent.
            int contact = areas.AddContact(new DTOAreaContact { AreaId = child, Name = "Ann", JobFunction = "Manager", Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now });
            areas.AddContactDevice(new DTOAreaContactDevice { AreaContactId = contact, ContactTypeId = contactType, Value = "555-0100", Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now });

            Assert.Equal("Logistics", areas.Get(child).Name);
            Assert.Equal(parent, areas.Get(child).ParentId);
            Assert.Equal("Ann", areas.GetContactByAreaId(child, null, false).Single().Name);
            // The first argument passed here is the contact id returned by AddContact.
            Assert.Equal("555-0100", areas.GetContactDeviceByAreaId(contact, null, false).Single().Value);

            // The tree holds every area in the database, so rows are picked out by id.
            var tree = areas.GetAllTreeView().ToList();
            var childRow = tree.Single(x => x.Id == child);
            Assert.Equal(tree.Single(x => x.Id == parent).Level + 1, childRow.Level);
            // HierachizedName carries leading padding: trimmed it is the bare name, and the
            // child's is longer than its parent's.
            Assert.Equal("Logistics", childRow.HierachizedName.Trim());
            Assert.True(childRow.HierachizedName.Length > tree.Single(x => x.Id == parent).HierachizedName.Length);
            // The parent is a group header because it now has a child.
            Assert.True(tree.Single(x => x.Id == parent).IsGroupHeader);

            // Delete is a soft delete: the row stays, with Active "N" and the given user as
            // DisabledBy.
            areas.Delete(child, "remover");
            Assert.Equal("N", areas.Get(child).Active);
            Assert.Equal("remover", areas.Get(child).DisabledBy);
            // GetAllActive leaves the disabled area out, while GetAll still lists it.
            Assert.DoesNotContain(areas.GetAllActive(), x => x.Id == child);
            Assert.Contains(areas.GetAll(), x => x.Id == child);

            // An unknown id is a fault, not an empty area.
            Assert.ThrowsAny<FaultException>(() => areas.Get(-1));
        }
    

        /// <summary>
        /// Set once when the class is first used, so every row these tests create carries the same
        /// creation time.
        /// </summary>
        static readonly DateTime Now = DateTime.Now;

        /// <summary>
        /// Add's result is not used; the id is found again by name, so names must be unique in the
        /// database or Single throws.
        /// </summary>
        int AddCountry(string name)
        {
            var countries = _host.Channel<ICountryService>("CountryService");
            // The abbreviation is the first two characters, so names shorter than two characters
            // would throw.
            countries.Add(new DTOCountry { Name = name, Abbreviation = name.Substring(0, 2), Active = "Y", CreatedBy = "tester", CreatedAt = Now });
            return countries.GetByTerm(name, "", true).Single().Id;
        }

        /// <summary>
        /// Each location gets its own new country, named after the location plus " land".
        /// </summary>
        int AddLocation(string name)
        {
            var locations = _host.Channel<ILocationService>("LocationService");
            locations.Add(new DTOLocation { CountryId = AddCountry(name + " land"), Name = name, Gmt = "-3", State = "J7 state", Active = "Y", CreatedBy = "tester", CreatedAt = Now });
            // Matched on the exact name as well, because the term search also matches other
            // locations and country names.
            return locations.GetByTerm(name, "", true).Single(x => x.Name == name).Id;
        }

        /// <summary>A supplier, a contract and a system type, rows no service of this area writes.</summary>
        int[] ContractAndSystemType(string name)
        {
            // The supplier's taxId is the given name, and the contract below points back to it
            // through supplierTaxId.
            _host.Execute("jalnetra.db", "insert into supplier (taxId, locationId, name, active, createdBy, createdAt) values ('" + name + "', 1, '" + name + " supplier', 'Y', 'tester', '2020-01-01 00:00:00')");
            _host.Execute("jalnetra.db", "insert into contract (supplierTaxId, name, startAt, endsAt, active, createdBy, createdAt, contractStatusId, monthlyInstallment, currencyId, contractTypeId) values ('" + name + "', '" + name + " contract', '2020-01-01 00:00:00', '2030-01-01 00:00:00', 'Y', 'tester', '2020-01-01 00:00:00', 1, 0, 1, 1)");
            _host.Execute("jalnetra.db", "insert into systemType (title, description, active) values ('" + name + " type', 'type', 'Y')");
            // Returns the contract id first and the system type id second; AddSystem reads them in
            // that order.
            return new[] { Convert.ToInt32(_host.Scalar("select max(id) from contract")), Convert.ToInt32(_host.Scalar("select max(id) from systemType")) };
        }

        /// <summary>
        /// Returns the system's tree-view row, found by its unique name, rather than just its id.
        /// </summary>
        DTOSystemEntityTreeView AddSystem(string name, int[] contractAndType, int? parentId)
        {
            var systems = _host.Channel<ISystemEntityService>("SystemEntityService");
            systems.Add(new DTOSystemEntity { ContractId = contractAndType[0], SystemTypeId = contractAndType[1], ParentId = parentId, Name = name, Description = name + " system", Active = "Y", CreatedBy = "tester", CreatedAt = Now });
            return systems.GetAllTreeView().Single(x => x.Name == name);
        }

        [Fact]
        public void Areas_are_linked_to_systems_and_owners_flagged()
        {
            var links = _host.Channel<IAreaXSystemService>("AreaXSystemService");
            int area = _host.Channel<IAreaService>("AreaService").Add(Area("J7 Linked area", null));
            var ct = ContractAndSystemType("J7AXS");
            var owned = AddSystem("J7AXS Billing", ct, null);
            var used = AddSystem("J7AXS Reporting", ct, null);

            // One link marks the area as owner and one as a plain user.
            links.SaveAreaXSystemByAreaId(area, new[] { new DTOAreaXSystem { SystemId = owned.Id, AreaOwnsSystem = "Y" }, new DTOAreaXSystem { SystemId = used.Id, AreaOwnsSystem = "N" } }, "tester");

            // A null owner filter returns both links.
            var forArea = links.GetAllAreaXSystemsBy(area, "J7AXS", null).ToList();
            // The links come back in system-name order, Billing before Reporting.
            Assert.Equal(new[] { "J7AXS Billing", "J7AXS Reporting" }, forArea.Select(x => x.SystemName));
            // Every row returned for the area is flagged as one of its systems.
            Assert.All(forArea, x => Assert.True(x.IsSystemForArea));
            Assert.Equal("Y", forArea[0].AreaOwnsSystem);
            Assert.Equal("N", forArea[1].AreaOwnsSystem);
            // Only systems the area owns pass the owner filter; the others pass when it is false.
            Assert.Equal("J7AXS Billing", links.GetAllAreaXSystemsBy(area, "J7AXS", true).Single().SystemName);
            Assert.Equal("J7AXS Reporting", links.GetAllAreaXSystemsBy(area, "J7AXS", false).Single().SystemName);
            // GetAll lists link rows from every area, so only this area's rows are counted.
            Assert.Equal(2, links.GetAll().Count(x => x.AreaId == area));
            // The lowercase term still finds the area, so the term match ignores case; AreaSystem
            // holds the names of its systems.
            Assert.Contains("J7AXS Billing", links.GetByTerm("j7 linked", "", true).Single().AreaSystem);

            // A save replaces the area's whole set of links.
            links.SaveAreaXSystemByAreaId(area, new[] { new DTOAreaXSystem { SystemId = used.Id, AreaOwnsSystem = "Y" } }, "tester");
            // Only the system in the second save is left, and it is now owned.
            Assert.Equal(new[] { used.Id }, links.GetAll().Where(x => x.AreaId == area).Select(x => x.SystemId));

            // An unknown area stops the save.
            Assert.ThrowsAny<FaultException>(() => links.SaveAreaXSystemByAreaId(-1, new DTOAreaXSystem[0], "tester"));
        }

        [Fact]
        public void Companies_are_kept_searched_and_deleted()
        {
            var companies = _host.Channel<ICompanyService>("CompanyService");
            companies.Add(new DTOCompany { TaxId = "7700001", Name = "J7Co Beta", Address = "Street 1", Active = "Y", CreatedBy = "tester", CreatedAt = Now });
            companies.Add(new DTOCompany { TaxId = "7700002", Name = "J7Co Alpha", Address = "Street 2", Active = "N", CreatedBy = "creator", CreatedAt = Now });

            // Sorting by Name with false gives descending order: Beta comes before Alpha.
            Assert.Equal(new[] { "J7Co Beta", "J7Co Alpha" }, companies.GetByTerm("J7Co", "Name", false).Select(x => x.Name));
            // Created inactive: stamped as disabled by its creator.
            Assert.Equal("creator", companies.Get("7700002").DisabledBy);
            // The inactive company is left out of GetAllActives.
            Assert.Contains(companies.GetAllActives(), x => x.TaxId == "7700001");
            Assert.DoesNotContain(companies.GetAllActives(), x => x.TaxId == "7700002");

            var edited = companies.Get("7700001");
            edited.Contact = "Bob";
            // Edit writes back the whole object read by Get, here with a new contact.
            companies.Edit(edited);
            Assert.Equal("Bob", companies.Get("7700001").Contact);

            // Delete takes the tax id as a number while Get takes it as text; after deletion Get
            // returns null, not a fault.
            companies.Delete(7700002);
            Assert.Null(companies.Get("7700002"));
            // A key that matches no company also returns null.
            Assert.Null(companies.Get("J7 no such company"));
        }

        [Fact]
        public void Countries_are_kept_sorted_and_deactivated()
        {
            var countries = _host.Channel<ICountryService>("CountryService");
            int b = AddCountry("J7Ctry Brazil");
            int a = AddCountry("J7Ctry Argentina");

            // Sorting by Name with true gives ascending order, so Argentina, added second, comes
            // first.
            Assert.Equal(new[] { a, b }, countries.GetByTerm("J7Ctry", "Name", true).Select(x => x.Id));
            var edited = countries.Get(a);
            edited.Abbreviation = "AR";
            countries.Edit(edited);
            Assert.Equal("AR", countries.Get(a).Abbreviation);

            // Deleting only deactivates the country and stamps who disabled it.
            countries.Delete(b, "remover");
            Assert.Equal("N", countries.Get(b).Active);
            Assert.Equal("remover", countries.Get(b).DisabledBy);
            // Default order: active ones first.
            Assert.Equal(new[] { a, b }, countries.GetByTerm("J7Ctry", "", true).Select(x => x.Id));
            // An unknown id gives null here, unlike an area's Get, which faults.
            Assert.Null(countries.Get(-1));
        }

        [Fact]
        public void Currencies_are_kept_found_by_acronym_and_deactivated()
        {
            var currencies = _host.Channel<ICurrencyService>("CurrencyService");
            currencies.Add(new DTOCurrency { Title = "J7Cur Peso", Description = "J7 peso", Acronym = "J7P", Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = Now });
            currencies.Add(new DTOCurrency { Title = "J7Cur Euro", Description = "J7 euro", Acronym = "J7E", Weight = 2, DisplayOrder = 2, Active = "Y", CreatedBy = "tester", CreatedAt = Now });

            // GetByAcronym finds the currency by its exact acronym.
            var peso = currencies.GetByAcronym("J7P");
            Assert.Equal("J7Cur Peso", peso.Title);
            // With no sort column, Euro, added second, is listed before Peso.
            Assert.Equal(new[] { "J7Cur Euro", "J7Cur Peso" }, currencies.GetByTerm("J7Cur", "", true).Select(x => x.Title));

            currencies.Delete(peso.Id, "remover");
            Assert.Equal("N", currencies.Get(peso.Id).Active);
            // Delete stamps DsabledAt as well as Active "N".
            Assert.NotNull(currencies.Get(peso.Id).DsabledAt);
            Assert.DoesNotContain(currencies.GetAllActive(), x => x.Id == peso.Id);
            // An acronym that no currency has returns null.
            Assert.Null(currencies.GetByAcronym("J7X"));
        }

        [Fact]
        public void Cost_centers_form_a_hierarchy_and_are_deactivated()
        {
            var centers = _host.Channel<ICostCenterService>("CostCenterService");
            // Cost center ids are strings chosen by the caller, and ParentId refers to another
            // center's id.
            centers.Add(new DTOCostCenter { Id = "J7CC1", Name = "J7CC Root", Purpose = "root", Active = "Y", CreatedBy = "tester", CreatedAt = Now });
            centers.Add(new DTOCostCenter { Id = "J7CC2", ParentId = "J7CC1", Name = "J7CC Child", Purpose = "child", Active = "Y", CreatedBy = "tester", CreatedAt = Now });
            centers.Add(new DTOCostCenter { Id = "J7CC3", ParentId = "J7CC2", Name = "J7CC Grandchild", Purpose = "grandchild", Active = "Y", CreatedBy = "tester", CreatedAt = Now });

            // Get returns the stored parent id.
            Assert.Equal("J7CC1", centers.Get("J7CC2").ParentId);
            // The entry and all its descendants are left out as parent choices.
            Assert.Empty(centers.GetAllExcept("J7CC1").Where(x => x.Id.StartsWith("J7CC")));
            // Sorting by Id ascending puts the chain in creation order.
            Assert.Equal(new[] { "J7CC1", "J7CC2", "J7CC3" }, centers.GetByTerm("J7CC", "Id", true).Select(x => x.Id));

            // Only the leaf is deactivated; its parents stay active.
            centers.Delete("J7CC3", "remover");
            Assert.Equal("N", centers.Get("J7CC3").Active);
            Assert.DoesNotContain(centers.GetAllActive(), x => x.Id == "J7CC3");
            // An unknown id returns null.
            Assert.Null(centers.Get("J7CC none"));
        }

        [Fact]
        public void Locations_are_kept_with_their_country_and_deactivated()
        {
            var locations = _host.Channel<ILocationService>("LocationService");
            int first = AddLocation("J7Loc Rosario");
            int second = AddLocation("J7Loc Cordoba");

            // Get fills the location's Country with the country made for it.
            Assert.Equal("J7Loc Rosario land", locations.Get(first).Country.Name);
            // The term also matches the country's name.
            Assert.Equal(first, locations.GetByTerm("J7Loc Rosario land", "", true).Single().Id);
            // Sorting by Name ascending gives Cordoba before Rosario.
            Assert.Equal(new[] { second, first }, locations.GetByTerm("J7Loc", "Name", true).Select(x => x.Id));

            var edited = locations.Get(second);
            edited.State = "J7 other state";
            // The country is cleared before the edit; the state is still stored, as the next check
            // shows.
            edited.Country = null;
            locations.Edit(edited);
            Assert.Equal("J7 other state", locations.Get(second).State);

            // Locations are soft-deleted: Get still finds the row, with Active "N".
            locations.Delete(second, "remover");
            Assert.Equal("N", locations.Get(second).Active);
            Assert.Null(locations.Get(-1));
        }

        [Fact]
        public void Holidays_are_kept_listed_and_deleted_and_the_template_offered()
        {
            var holidays = _host.Channel<IHolidayService>("HolidayService");
            int location = AddLocation("J7Hol Town");
            // Add stores one holiday; AddList below takes an array.
            holidays.Add(new DTOHoliday { LocationId = location, Name = "J7Hol New year", Date = new DateTime(2031, 1, 1), FlCountry = "Y", FixedHoliday = "Y" });
            holidays.AddList(new[] { new DTOHoliday { LocationId = location, Name = "J7Hol Carnival", Date = new DateTime(2031, 2, 24), FlCountry = "Y", FixedHoliday = "N" } });

            // Sorting by Date with false gives descending order, so Carnival, the later date,
            // comes first.
            var found = holidays.GetByTerm("J7Hol", "Date", false).ToList();
            Assert.Equal(new[] { "J7Hol Carnival", "J7Hol New year" }, found.Select(x => x.Name));
            // The term also matches the location's name.
            Assert.Equal(2, holidays.GetByTerm("J7Hol Town", "", true).Count());

            // found[0] is therefore Carnival.
            var carnival = holidays.Get(found[0].Id);
            carnival.Name = "J7Hol Carnival Monday";
            // The location is cleared before the edit, as with locations; the new name is still
            // stored.
            carnival.Location = null;
            holidays.Edit(carnival);
            Assert.Equal("J7Hol Carnival Monday", holidays.Get(carnival.Id).Name);

            // Holidays are deleted outright, so Get then returns null.
            holidays.Delete(carnival.Id);
            Assert.Null(holidays.Get(carnival.Id));

            // The template header names the import columns plus Status and Message; Trim drops the
            // trailing newline.
            Assert.Equal("LocationId;Name;Date (mm/dd/yyyy);National Holiday? (Y or N);Fixed Holiday? (Y or N);Status;Message", holidays.CSVDownload().Trim());

            // A list as long as one batch (100) is stored, and the service's own save still works.
            holidays.AddList(Enumerable.Range(0, 100).Select(d => new DTOHoliday { LocationId = location, Name = "J7Blk day", Date = new DateTime(2032, 1, 1).AddDays(d), FlCountry = "N", FixedHoliday = "N" }).ToArray());
            // All 100 rows are found by the shared name, so none of them were lost.
            Assert.Equal(100, holidays.GetByTerm("J7Blk", "", true).Count());
        }

        /// <summary>
        /// The five import columns, semicolon-separated; each row that follows lists location id,
        /// name, date as month/day/year, and the two Y or N flags.
        /// </summary>
        const string CsvHeader = "LocationId;Name;Date (mm/dd/yyyy);National Holiday? (Y or N);Fixed Holiday? (Y or N)\n";

        [Fact]
        public void Holiday_CSV_import_stores_good_rows()
        {
            var holidays = _host.Channel<IHolidayService>("HolidayService");
            int location = AddLocation("J7Csv Village");
            // Two valid rows for the same location on different dates.
            string csv = CsvHeader + location + ";J7Csv Labour day;05/01/2031;Y;Y\n" + location + ";J7Csv Fair;09/15/2031;N;N\n";

            // An empty string back means every row was stored and there is no result file.
            Assert.Equal("", holidays.CSVImport(Encoding.UTF8.GetBytes(csv)));

            var stored = holidays.GetByTerm("J7Csv", "Date", true).ToList();
            // Sorting by Date ascending puts Labour day before the Fair.
            Assert.Equal(new[] { "J7Csv Labour day", "J7Csv Fair" }, stored.Select(x => x.Name));
            // "05/01/2031" is read as month/day/year, so it becomes the first of May.
            Assert.Equal(new DateTime(2031, 5, 1), stored[0].Date);
        }

        [Fact]
        public void Holiday_CSV_import_rejects_bad_rows_and_reports_each_row()
        {
            var holidays = _host.Channel<IHolidayService>("HolidayService");
            int location = AddLocation("J7Bad City");
            // This stored holiday makes the "Twice" row a duplicate of an existing date.
            holidays.Add(new DTOHoliday { LocationId = location, Name = "J7Bad Existing", Date = new DateTime(2031, 7, 9), FlCountry = "Y", FixedHoliday = "Y" });
            // Five rows: one good, then an unknown location, a day and month swapped, a duplicate
            // date, and two bad flag letters.
            string csv = CsvHeader
                + location + ";J7Bad Good;08/17/2031;Y;Y\n"
                + "-1;J7Bad Nowhere;08/18/2031;Y;Y\n"
                + location + ";J7Bad Wrong date;31/12/2031;Y;Y\n"
                + location + ";J7Bad Twice;07/09/2031;Y;Y\n"
                + location + ";J7Bad Letters;08/19/2031;y;X\n";

            // When any row fails, the import returns the name of a result file instead of an empty
            // string.
            string file = holidays.CSVImport(Encoding.UTF8.GetBytes(csv));

            Assert.StartsWith("HolidayResult_", file);
            // One bad row keeps every row out.
            Assert.DoesNotContain(holidays.GetAll(), x => x.Name == "J7Bad Good");
            // The result file starts with a byte-order mark, which is trimmed; the header line is
            // skipped, leaving one line per input row in input order.
            var lines = Encoding.UTF8.GetString(holidays.CSVDownloadError(file)).Trim('\uFEFF').Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToList();
            Assert.Equal(5, lines.Count);
            // The good row is reported as OK with an empty message; TrimEnd copes with CRLF line
            // ends.
            Assert.EndsWith(";OK;", lines[0].TrimEnd('\r'));
            Assert.Contains(";ERROR;Invalid Location ID.", lines[1]);
            // "31/12/2031" fails because 31 is not a valid month; the message's quotes are
            // doubled, as CSV escapes them.
            Assert.Contains("31/12/2031\"\" is invalid Date Format", lines[2]);
            Assert.Contains("Holiday existing for that location and date.", lines[3]);
            // Both bad letters go into one message, and lowercase "y" is rejected too, so the flag
            // check is case-sensitive.
            Assert.Contains("Invalid letter \"\"X\"\"", lines[4]);
            Assert.Contains("Invalid letter \"\"y\"\"", lines[4]);
            // The result file is written under csv-import in the application's base folder.
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "csv-import", file)));

            // Only a bare file name is served.
            Assert.ThrowsAny<FaultException>(() => holidays.CSVDownloadError("../" + file));
        }

        [Fact]
        public void Instances_form_a_tree_with_levels_and_order()
        {
            var instances = _host.Channel<IInstanceService>("InstanceService");
            // Adds an instance and finds its id again by exact name, because the term search may
            // also match other instances.
            Func<string, int?, int> add = (name, parent) =>
            {
                instances.Add(new DTOInstance { Name = name, Purpose = name + " purpose", OwnerId = "j7owner", ParentId = parent, Active = "Y", CreatedBy = "tester", CreatedAt = Now });
                return instances.GetByTerm(name, "", true).Single(x => x.Name == name).Id;
            };
            int root = add("J7Ins Root", null);
            int b = add("J7Ins B", root);
            int a = add("J7Ins A", root);
            int leaf = add("J7Ins Leaf", b);

            // The tree holds every instance in the database, so only this test's are kept.
            var tree = instances.GetAllTreeView().Where(x => x.Name.StartsWith("J7Ins")).ToList();
            // Ordering by Thread gives root, A, B, Leaf: A comes before B though added after it,
            // and Leaf follows its parent B.
            Assert.Equal(new[] { root, a, b, leaf }, tree.OrderBy(x => x.Thread).Select(x => x.Id.Value));
            // Levels are taken relative to the root, so root is 1, A and B are 2 and Leaf is 3,
            // whatever the root's absolute level.
            Assert.Equal(new[] { 1, 2, 2, 3 }, tree.OrderBy(x => x.Thread).Select(x => x.Level.Value - tree.Single(t => t.Id == root).Level.Value + 1));
            // Cutting the root's padding off Leaf's name leaves eight spaces, which is two levels
            // of four spaces below the root.
            Assert.Equal("        J7Ins Leaf", tree.Single(x => x.Id == leaf).HierachizedName.Substring(tree.Single(x => x.Id == root).HierachizedName.Length - "J7Ins Root".Length));
            // B has Leaf under it, so it is a group header; A has no children and is not.
            Assert.True(tree.Single(x => x.Id == b).IsGroupHeader);
            Assert.False(tree.Single(x => x.Id == a).IsGroupHeader);
            // The instance and all its descendants go.
            Assert.Empty(instances.GetAllTreeViewExcept(root).Where(x => x.Name.StartsWith("J7Ins")));
            // The lowercase term matches only "J7Ins A", so the match ignores case.
            Assert.Equal(new[] { a }, instances.GetTreeViewByTerm("j7ins a").Select(x => x.Id.Value));

            // Deleting A deactivates it, and it drops out of both the active tree and the active
            // list.
            instances.Delete(a, "remover");
            Assert.Equal("N", instances.Get(a).Active);
            Assert.DoesNotContain(instances.GetAllTreeViewActive(), x => x.Id == a);
            Assert.DoesNotContain(instances.GetAllActive(), x => x.Id == a);
            // An unknown id returns null.
            Assert.Null(instances.Get(-1));
        }

        [Fact]
        public void Systems_form_a_tree_and_deactivation_reaches_descendants()
        {
            var systems = _host.Channel<ISystemEntityService>("SystemEntityService");
            var ct = ContractAndSystemType("J7Sys");
            var root = AddSystem("J7Sys Root", ct, null);
            var child = AddSystem("J7Sys Child", ct, root.Id);
            var leaf = AddSystem("J7Sys Leaf", ct, child.Id);
            // The rows AddSystem returned for root and child were taken before their children
            // existed, so they are read again from a fresh tree; the leaf's row is already
            // current.
            var tree = systems.GetAllTreeView().ToList();
            root = tree.Single(x => x.Id == root.Id);
            child = tree.Single(x => x.Id == child.Id);

            Assert.Equal(root.Level + 1, child.Level);
            Assert.Equal(child.Level + 1, leaf.Level);
            // Thread orders each parent before its children.
            Assert.True(root.Thread < child.Thread && child.Thread < leaf.Thread);
            // The tree row carries the contract, supplier and system type names from the rows
            // ContractAndSystemType inserted.
            Assert.Equal("J7Sys contract", leaf.ContractName);
            Assert.Equal("J7Sys supplier", leaf.SupplierName);
            Assert.Equal("J7Sys type", leaf.SystemTypeTitle);
            Assert.True(root.IsGroupHeader);

            var read = systems.Get(child.Id);
            // Get fills the Contract with its Supplier, and the SystemType.
            Assert.Equal("J7Sys supplier", read.Contract.Supplier.Name);
            Assert.Equal("J7Sys type", read.SystemType.Title);
            // The names are sorted on the client, so this checks only which systems match, not the
            // service's order.
            Assert.Equal(new[] { "J7Sys Child", "J7Sys Leaf", "J7Sys Root" }, systems.GetByTerm("J7Sys", "Name", true).Select(x => x.Name).OrderBy(x => x));
            // GetAllExcept leaves out the system's descendants as well as the system itself.
            Assert.DoesNotContain(systems.GetAllExcept(root.Id), x => x.Id == child.Id);
            Assert.DoesNotContain(systems.GetAllExcept(root.Id), x => x.Id == leaf.Id);

            // Deleting the root deactivates the whole chain with the same DisabledBy.
            systems.Delete(root.Id, "remover");
            var after = systems.GetAll().Where(x => x.Name.StartsWith("J7Sys")).ToList();
            Assert.All(after, x => Assert.Equal("N", x.Active));
            Assert.All(after, x => Assert.Equal("remover", x.DisabledBy));
            Assert.DoesNotContain(systems.GetAllTreeViewActive(), x => x.Name.StartsWith("J7Sys"));
        }

        [Fact]
        public void System_types_are_kept_sorted_and_deleted()
        {
            var types = _host.Channel<ISystemTypeService>("SystemTypeService");
            types.Add(new DTOSystemType { Title = "J7Typ Web", Description = "web", Active = "Y", CreatedBy = "tester", CreatedAt = Now });
            types.Add(new DTOSystemType { Title = "J7Typ Batch", Description = "batch", Active = "N", CreatedBy = "tester", CreatedAt = Now });

            // Sorting by Title with false gives descending order: Web before Batch.
            var found = types.GetByTerm("J7Typ", "Title", false).ToList();
            Assert.Equal(new[] { "J7Typ Web", "J7Typ Batch" }, found.Select(x => x.Title));
            // The inactive type is left out of GetAllActives.
            Assert.DoesNotContain(types.GetAllActives(), x => x.Title == "J7Typ Batch");

            var web = types.Get(found[0].Id);
            web.Description = "web apps";
            types.Edit(web);
            Assert.Equal("web apps", types.Get(web.Id).Description);

            // Deleting removes the row.
            types.Delete(found[1].Id);
            Assert.DoesNotContain(types.GetAll(), x => x.Title == "J7Typ Batch");
            // Get on a deleted id faults rather than returning null.
            Assert.ThrowsAny<FaultException>(() => types.Get(found[1].Id));
        }

        [Fact]
        public void Properties_are_served_through_the_system_cache()
        {
            var properties = _host.Channel<IPropertyEntityService>("PropertyEntityService");
            properties.Add(new DTOPropertyEntity { PropKey = "j7.prop.color", PropValue = "blue" });
            properties.Add(new DTOPropertyEntity { PropKey = "j7.prop.size", PropValue = "large" });

            Assert.Equal("blue", properties.GetPropertyValue("j7.prop.color"));
            // The row is kept for its Id, which Edit and Delete below need.
            var size = properties.GetAllProperties().Single(x => x.PropKey == "j7.prop.size");
            // Sorting by PropKey ascending puts color before size.
            Assert.Equal(new[] { "j7.prop.color", "j7.prop.size" }, properties.GetByTerm("j7.prop", "PropKey", true).Select(x => x.PropKey));

            // A write drops the cached list, so the next read sees it.
            Assert.Equal("large", properties.GetPropertyValue("j7.prop.size"));
            // This read happens before the edit, so any cached list still holds the old value.
            size.PropValue = "small";
            properties.Edit(size);
            Assert.Equal("small", properties.GetAllProperties().Single(x => x.PropKey == "j7.prop.size").PropValue);
            // GetPropertyValue also returns the edited value, not the one read before the edit.
            Assert.Equal("small", properties.GetPropertyValue("j7.prop.size"));
            properties.Delete(size.Id);
            // Delete removes the row outright.
            Assert.DoesNotContain(properties.GetAllProperties(), x => x.PropKey == "j7.prop.size");
            // A key that no property has faults instead of returning null.
            Assert.ThrowsAny<FaultException>(() => properties.GetPropertyValue("j7.prop.none"));
        }

        [Fact]
        public void Yes_no_options_come_in_the_users_language()
        {
            // The language, static data and values have no service here, so they are inserted
            // directly.
            _host.Execute("jalnetra.db", "insert into jalnetraLanguage (name, active) values ('en-US', 'Y')");
            int language = Convert.ToInt32(_host.Scalar("select max(id) from jalnetraLanguage"));
            _host.Execute("jalnetra.db", "insert into staticData (name, purpose, active) values ('Yes/No combobox', 'yes or no', 'Y')");
            int data = Convert.ToInt32(_host.Scalar("select max(id) from staticData"));
            // Two values of the same static data: "Si" stored as Y and "No" stored as N.
            _host.Execute("jalnetra.db", "insert into staticDataValue (staticDataId, name, value, defaultVal, active, displayOrder) values (" + data + ", 'Si', 'Y', 'Y', 'Y', 1), (" + data + ", 'No', 'N', 'N', 'Y', 2)");
            // Only the Y value gets a translation, "Yes", in the inserted language.
            _host.Execute("jalnetra.db", "insert into staticDataValueTranslation (staticDataValueId, jalnetraLanguageId, name) values ((select id from staticDataValue where staticDataId = " + data + " and value = 'Y'), " + language + ", 'Yes')");

            // Options are sorted by value on the client, so N comes first.
            var options = _host.Channel<IStaticDataService>("StaticDataService").GetOptionsYesNoByUserId("J7Co", "j7user").OrderBy(x => x.Value).ToList();

            // "No" has no translation and keeps its own name.
            Assert.Equal(new[] { "No", "Yes" }, options.Select(x => x.Text));
            // Values stay the stored Y and N whatever text is shown.
            Assert.Equal(new[] { "N", "Y" }, options.Select(x => x.Value));
        }

        [Fact]
        public void Time_units_are_kept_sorted_and_deactivated()
        {
            var units = _host.Channel<ITimeUnitService>("TimeUnitService");
            units.Add(new DTOTimeUnit { Title = "J7Tu Hour", Description = "hour", Acronym = "J7H", Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = Now });
            units.Add(new DTOTimeUnit { Title = "J7Tu Day", Description = "day", Acronym = "J7D", Weight = 8, DisplayOrder = 2, Active = "Y", CreatedBy = "tester", CreatedAt = Now });

            // Sorting by Weight with false gives descending order: Day, weight 8, before Hour,
            // weight 1.
            var found = units.GetByTerm("J7Tu", "Weight", false).ToList();
            Assert.Equal(new[] { "J7Tu Day", "J7Tu Hour" }, found.Select(x => x.Title));
            // found[1] is Hour.
            units.Delete(found[1].Id, "remover");
            Assert.Equal("remover", units.Get(found[1].Id).DisabledBy);
            Assert.DoesNotContain(units.GetAllActive(), x => x.Id == found[1].Id);
            // GetAll still lists the deactivated Hour, after Day.
            Assert.Equal(new[] { "J7Tu Day", "J7Tu Hour" }, units.GetAll().Where(x => x.Title.StartsWith("J7Tu")).Select(x => x.Title));
            // An unknown id returns null.
            Assert.Null(units.Get(-1));
        }

        [Fact]
        public void Resource_types_are_kept_edited_and_deactivated()
        {
            var types = _host.Channel<IResourceTypeService>("ResourceTypeService");
            types.Add(new DTOResourceType { Title = "J7Rt Developer", Description = "dev", Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = Now });
            types.Add(new DTOResourceType { Title = "J7Rt Analyst", Description = "analyst", Weight = 2, DisplayOrder = 2, Active = "Y", CreatedBy = "tester", CreatedAt = Now });

            // With no sort column, Analyst, added second, comes before Developer.
            var found = types.GetByTerm("J7Rt", "", true).ToList();
            Assert.Equal(new[] { "J7Rt Analyst", "J7Rt Developer" }, found.Select(x => x.Title));
            found[0].Description = "business analyst";
            types.Edit(found[0]);
            Assert.Equal("business analyst", types.Get(found[0].Id).Description);
            // found[1] is Developer.
            types.Delete(found[1].Id, "remover");
            Assert.DoesNotContain(types.GetAllActive(), x => x.Id == found[1].Id);
            // The deactivated Developer is still found by the term search, in the same order.
            Assert.Equal(new[] { "J7Rt Analyst", "J7Rt Developer" }, types.GetByTerm("J7Rt", "", true).Select(x => x.Title));
            // Deleting an unknown id raises a FaultException of exactly that type.
            Assert.Throws<FaultException>(() => types.Delete(-1, "remover"));
        }

        [Fact]
        public void Resource_absences_are_kept_checked_for_overlap_and_viewed()
        {
            var absences = _host.Channel<IResourceAbsenceService>("ResourceAbsenceService");
            // Builds a period of days within the same month for the resource "j7res".
            Func<int, int, DTOResourceAbsence> period = (from, to) => new DTOResourceAbsence { ResourceId = "j7res", StartDate = new DateTime(2031, 3, from), EndDate = new DateTime(2031, 3, to), Note = "J7 leave", CreatedBy = "tester", CreationAt = Now };
            // The stored period runs from day 10 to day 15.
            absences.Add(period(10, 15));

            // A shared boundary day or a period that holds the stored one overlaps.
            Assert.False(absences.CheckResourcePeriodDates(period(15, 20)));
            Assert.False(absences.CheckResourcePeriodDates(period(5, 20)));
            // Starting the day after the stored period ends does not overlap, so it is accepted.
            Assert.True(absences.CheckResourcePeriodDates(period(16, 20)));
            absences.Add(period(16, 20));

            // An empty term with the resource id lists that resource's periods, the one starting
            // on day 16 first.
            var found = absences.GetByTerm("", "", true, "j7res").ToList();
            Assert.Equal(new[] { 16, 10 }, found.Select(x => x.StartDate.Day));
            // The view returns text rows, counted here by those that name the resource.
            Assert.Equal(2, absences.GetResourceAbsenceView().Count(x => x.Contains("j7res")));

            // found[0] is the period starting on day 16.
            absences.Delete(found[0].Id, "remover");
            Assert.Equal("remover", absences.Get(found[0].Id).DisabledBy);
            // Only the period from day 10 to day 15 is still active.
            Assert.Equal(new[] { found[1].Id }, absences.GetAllActive().Where(x => x.ResourceId == "j7res").Select(x => x.Id));
            Assert.Single(absences.GetResourceAbsenceView(), x => x.Contains("j7res"));
            // A resource with no periods gives an empty list.
            Assert.Empty(absences.GetByTerm("", "", true, "j7 nobody"));
        }

        [Fact]
        public void Issue_criticities_are_kept_sorted_and_deactivated()
        {
            var criticities = _host.Channel<IIssueCriticityService>("IssueCriticityService");
            criticities.Add(new DTOIssueCriticity { Title = "J7Ic High", Description = "high", Acronym = "J7H", Weight = 3, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "red", ChartBgColor = "red" });
            criticities.Add(new DTOIssueCriticity { Title = "J7Ic Low", Description = "low", Acronym = "J7L", Weight = 1, DisplayOrder = 2, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "green", ChartBgColor = "green" });

            // Sorting by DisplayOrder with false gives descending order: Low, order 2, before
            // High, order 1.
            var found = criticities.GetByTerm("J7Ic", "DisplayOrder", false).ToList();
            Assert.Equal(new[] { "J7Ic Low", "J7Ic High" }, found.Select(x => x.Title));
            // found[0] is Low.
            criticities.Delete(found[0].Id, "remover");
            Assert.Equal("N", criticities.Get(found[0].Id).Active);
            Assert.DoesNotContain(criticities.GetAllActive(), x => x.Id == found[0].Id);
            // GetAll still lists the deactivated Low, after High.
            Assert.Equal(new[] { "J7Ic High", "J7Ic Low" }, criticities.GetAll().Where(x => x.Title.StartsWith("J7Ic")).Select(x => x.Title));
            // An unknown id returns null.
            Assert.Null(criticities.Get(-1));
        }

        [Fact]
        public void Meeting_statuses_are_kept_ordered_and_deactivated()
        {
            var statuses = _host.Channel<IMeetingStatusService>("MeetingStatusService");
            statuses.Add(new DTOMeetingStatus { Title = "J7Ms Held", Description = "held", Weight = 1, DisplayOrder = 2, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "green", ChartBgColor = "green" });
            statuses.Add(new DTOMeetingStatus { Title = "J7Ms Planned", Description = "planned", Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "blue", ChartBgColor = "blue" });

            // With no sort column, Planned, display order 1, comes before Held, display order 2.
            var found = statuses.GetByTerm("J7Ms", "", true).ToList();
            Assert.Equal(new[] { "J7Ms Planned", "J7Ms Held" }, found.Select(x => x.Title));
            found[1].BgColor = "olive";
            // The edit changes only Held's background color.
            statuses.Edit(found[1]);
            Assert.Equal("olive", statuses.Get(found[1].Id).BgColor);
            statuses.Delete(found[0].Id, "remover");
            Assert.DoesNotContain(statuses.GetAllActive(), x => x.Id == found[0].Id);
            // Once Planned is deactivated, it is listed after Held.
            Assert.Equal(new[] { "J7Ms Held", "J7Ms Planned" }, statuses.GetByTerm("J7Ms", "", true).Select(x => x.Title));
            // An unknown id faults here rather than returning null.
            Assert.ThrowsAny<FaultException>(() => statuses.Get(-1));
        }

        [Fact]
        public void Budget_statuses_are_kept_ordered_and_deactivated()
        {
            var statuses = _host.Channel<IBudgetStatusService>("BudgetStatusService");
            statuses.Add(new DTOBudgetStatus { Title = "J7Bs Approved", Description = "approved", Weight = 1, DisplayOrder = 2, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "green", ChartBgColor = "green" });
            statuses.Add(new DTOBudgetStatus { Title = "J7Bs Draft", Description = "draft", Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = Now, BgColor = "grey", ChartBgColor = "grey" });

            // Draft, display order 1, comes first while both statuses are active.
            var found = statuses.GetByTerm("J7Bs", "", true).ToList();
            Assert.Equal(new[] { "J7Bs Draft", "J7Bs Approved" }, found.Select(x => x.Title));
            statuses.Delete(found[0].Id, "remover");
            var draft = statuses.Get(found[0].Id);
            Assert.Equal("N", draft.Active);
            // Deleting stamps DisabledAt as well as Active "N".
            Assert.NotNull(draft.DisabledAt);
            // After Draft is deactivated it is listed after Approved, with the default order and
            // when sorting by Title.
            Assert.Equal(new[] { "J7Bs Approved", "J7Bs Draft" }, statuses.GetByTerm("J7Bs", "", true).Select(x => x.Title));
            Assert.Equal(new[] { "J7Bs Approved", "J7Bs Draft" }, statuses.GetByTerm("J7Bs", "Title", true).Select(x => x.Title));
            // A sort column the service does not know faults instead of falling back to the
            // default order.
            Assert.ThrowsAny<FaultException>(() => statuses.GetByTerm("J7Bs", "NoSuchColumn", true).ToList());
        }

        [Fact]
        public void Budget_items_are_kept_searched_and_deactivated()
        {
            var items = _host.Channel<IBudgetItemService>("BudgetItemService");
            // Both items use the same fixed references and differ only in name and reason.
            Func<string, string, DTOBudgetItem> item = (name, reason) => new DTOBudgetItem { BudgetId = 1, InstanceId = 1, BudgetItemTypeId = 1, CostCenterId = "J7BI", RequestedBy = "tester", InBehalfOfAreaId = 1, Name = name, Reason = reason, IsAsset = "N", Active = "Y", CreatedBy = "tester", CreatedAt = Now };
            items.Add(item("J7Bi Laptops", "new staff"));
            items.Add(item("J7Bi Licences", "J7Bi renewal"));

            var found = items.GetByTerm("J7Bi", "", true).ToList();
            Assert.Equal(new[] { "J7Bi Laptops", "J7Bi Licences" }, found.Select(x => x.Name));
            // "renewal" appears only in the Licences reason, so the term search also looks at the
            // reason.
            Assert.Equal("J7Bi Licences", items.GetByTerm("renewal", "", true).Single().Name);
            found[0].Comments = "ten laptops";
            // The edit sends the row read by GetByTerm back, with new comments.
            items.Edit(found[0]);
            Assert.Equal("ten laptops", items.Get(found[0].Id).Comments);
            // found[0] is Laptops; after it is deactivated, GetAll lists it after Licences.
            items.Delete(found[0].Id, "remover");
            Assert.DoesNotContain(items.GetAllActive(), x => x.Id == found[0].Id);
            Assert.Equal(new[] { "J7Bi Licences", "J7Bi Laptops" }, items.GetAll().Where(x => x.Name.StartsWith("J7Bi")).Select(x => x.Name));
            // An unknown id returns null.
            Assert.Null(items.Get(-1));
        }

        [Fact]
        public void Audit_trail_entries_are_written_with_their_event_type()
        {
            var audit = _host.Channel<IAuditTrailService>("AuditTrailService");
            // Event types have no service here, so both are inserted directly.
            _host.Execute("jalnetra.db", "insert into eventType (name, description) values ('J7Login', 'user logged in'), ('J7Logout', 'user logged out')");

            // The partial name "J7Logi" finds J7Login, so the lookup does not need the full name.
            var login = audit.GetEventType("J7Logi");
            Assert.Equal("J7Login", login.Name);
            Assert.Equal("user logged out", audit.GetEventType("J7Logout").Description);
            // A name that matches no event type returns null.
            Assert.Null(audit.GetEventType("J7 no such event"));

            // Both entries are given an event time years before the '2001' bound in the count
            // below.
            audit.Add(new DTOAuditTrail { EventType = login.Id, SystemUser = "j7user", SystemUserIp = "127.0.0.1", EventDescription = "J7 audit login", EventTime = new DateTime(2000, 1, 1) });
            audit.Add(new DTOAuditTrail { EventType = login.Id, SystemUser = "j7user", SystemUserIp = "127.0.0.1", EventDescription = "J7 audit again", EventTime = new DateTime(2000, 1, 1) });
            // count(*) comes back as a 64-bit integer, hence 2L; both rows count only if the
            // stored event time is later than the one passed in.
            Assert.Equal(2L, _host.Scalar("select count(*) from auditTrail where systemUser = 'j7user' and eventType = " + login.Id + " and eventTime > '2001'"));
        }
    }
}

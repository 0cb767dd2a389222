/*
 * Drives the contract services end to end through the shared host fixture, using xUnit. Each test
 * makes its own rows, either with raw SQL against jalnetra.db or through service channels, and
 * then checks adding, listing, sorting, editing, deactivating and error handling. Every generated
 * name carries the run prefix Tag and a growing counter, so a test can pick out its own rows from
 * everything else in the database by searching for Tag or for an exact name. The helpers build on
 * each other: Contract needs Supplier, ContractStatus and ContractType, and Template needs a Not
 * Started status. Service errors reach the client as FaultException, but a few Get methods return
 * null instead.
 */
using System;
using System.Linq;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.DataTransfer.ContractStatus;
using JALNETRA.DataTransfer.Supplier;
using JALNETRA.Services;
using Xunit;

namespace JALNETRA.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another and hands each of them the
    /// collection's HostFixture. So within this collection, the static counter below and the
    /// max(id) reads in Insert are never interleaved.
    /// </summary>
    [Collection("host")]
    public class ContractTests
    {
        /// <summary>
        /// Reached by every helper: it opens the service channels and runs SQL directly against the
        /// database file.
        /// </summary>
        readonly HostFixture _host;
        /// <summary>
        /// The prefix for every generated name is the text j11 plus the first six hex digits of a
        /// fresh GUID, for example j113f9a0c. Each run gets a new prefix, and a search on it picks
        /// out rows made in that run.
        /// </summary>
        static readonly string Tag = "j11" + Guid.NewGuid().ToString("N").Substring(0, 6);
        /// <summary>
        /// Shared by all test instances of the class and only ever incremented, so no two calls to
        /// U in one run return the same name.
        /// </summary>
        static int _seq;

        public ContractTests(HostFixture host)
        {
            _host = host;
        }

        /// <summary>
        /// Joins the prefix, the given word and the next counter value. With _seq at 4, U("Acme")
        /// gives "j113f9a0c Acme 5". Helpers that need an id without spaces strip them afterwards.
        /// </summary>
        static string U(string name)
        {
            return Tag + " " + name + " " + (++_seq);
        }

        /// <summary>
        /// Runs the insert, then takes the largest id in the table as the id of the new row. This
        /// holds only if no other row reaches that table between the two calls, which the
        /// one-at-a-time running of the collection supports.
        /// </summary>
        int Insert(string table, string sql)
        {
            _host.Execute("jalnetra.db", sql);
            return Convert.ToInt32(_host.Scalar("select max(id) from " + table));
        }

        int Area(string name)
        {
            // Each area gets a unique name from U, so later searches on Tag plus a word find it.
            // The cost and audit columns are fixed values that no test reads back.
            return Insert("area", "insert into area (name, description, active, createdBy, createdAt, averageCostPerHour) values ('" + U(name) + "', 'd', 'Y', 'tester', '2020-01-01 00:00:00', 1)");
        }

        int Instance(string name)
        {
            // The instance name starts with Tag, which is why joined names such as InstanceName
            // are checked with StartsWith(Tag + " Prod").
            return Insert("instance", "insert into instance (name, ownerId, active, createdBy, createdAt) values ('" + U(name) + "', 'tester', 'Y', 'tester', '2020-01-01 00:00:00')");
        }

        string User(string name)
        {
            // The login id is the unique name with its spaces removed, for example j113f9a0cAnn7.
            // That keeps ids distinct, and in sorts they differ first at the given word.
            string id = U(name).Replace(" ", "");
            // Only the id is unique. The first name is stored as the plain word and the last name
            // is always Smith, which is why joined resource texts read "Ann Smith, Bob Smith".
            _host.Execute("jalnetra.db", "insert into systemUser (id, taxId, areaId, name, lastName, pwd, pwdExpiresOn, email, jobTitle, isHeadOfArea, createdBy, createdAt, active, costPerHour) values ('"
                + id + "', '1', 1, '" + name + "', 'Smith', 'x', '2030-01-01 00:00:00', 'a@b.c', 'Dev', 'N', 'tester', '2020-01-01 00:00:00', 'Y', 1)");
            return id;
        }

        string Supplier(string name)
        {
            // Every supplier gets its own location, whose name starts with Tag followed by City.
            // The supplier test checks LocationName against that.
            int location = Insert("location", "insert into location (countryId, name, active, createdBy, createdAt) values (1, '" + U("City") + "', 'Y', 'tester', '2020-01-01 00:00:00')");
            // The tax id is a space-free unique name, and every caller uses the value Add returns
            // as the supplier's tax id. The last argument is false; the hiring test shows that
            // true also creates a master contract. With false the supplier starts with no
            // contracts, so Contract can use Single on GetBySupplier.
            return _host.Channel<ISupplierService>("SupplierService").Add(new DTOSupplier { TaxId = U("T").Replace(" ", ""), LocationId = location, Name = U(name), Address = "Main St", ZipCode = "1000", Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now }, false);
        }

        int StepStatus(string title)
        {
            var statuses = _host.Channel<IContractEventStepStatusService>("ContractEventStepStatusService");
            string full = U(title);
            statuses.Add(new DTOContractEventStepStatus { Title = full, Description = title, Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now, BgColor = "#fff", ChartBgColor = "#000" });
            // The search uses the full unique title, so it finds exactly this status. Single both
            // returns the id and fails the test if the add did not happen.
            return statuses.GetByTerm(full, "", false).Single().Id;
        }

        int ContractStatus(string title)
        {
            var statuses = _host.Channel<IContractStatusService>("ContractStatusService");
            // Unlike the other helpers, this one keeps the title exact, because contract tests
            // compare ContractStatusName with plain words such as Active and Archived. The prefix
            // goes into the description instead.
            statuses.Add(new DTOContractStatus { Title = title, Description = Tag, Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now, BgColor = "#fff", ChartBgColor = "#000" });
            // The term Tag can only match through the description. Among this run's statuses with
            // the wanted title, Max takes the newest id, which is the one just added even when an
            // earlier test already made an Active status.
            return statuses.GetByTerm(Tag, "", false).Where(x => x.Title == title).Max(x => x.Id);
        }

        /// <summary>
        /// Follows the same pattern as StepStatus: add with a unique title, then use Single on a
        /// search for that title to get the id.
        /// </summary>
        int ContractType(string title)
        {
            var types = _host.Channel<IContractTypeService>("ContractTypeService");
            string full = U(title);
            types.Add(new DTOContractType { Title = full, Description = "d", Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now, BgColor = "#fff", ChartBgColor = "#000" });
            return types.GetByTerm(full, "", false).Single().Id;
        }

        DTOContract NewContract(string supplier, string name, int status, int type)
        {
            // Only builds the object; nothing is stored until a service Add receives it. Currency
            // 1 is a row no test here creates. itemsArea and itemsInstance are left for tests to
            // fill.
            return new DTOContract { SupplierTaxId = supplier, Name = name, StartAt = new DateTime(2020, 1, 1), EndsAt = new DateTime(2022, 1, 1), Comments = "c", Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now, ContractStatusId = status, ContractTypeId = type, CurrencyId = 1, MonthlyInstallment = 12, Amount = 100m };
        }

        int Contract(string name)
        {
            // A fresh supplier per contract means GetBySupplier sees only this contract, so Single
            // returns its id.
            string supplier = Supplier("Acme");
            var contracts = _host.Channel<IContractService>("ContractService");
            contracts.Add(NewContract(supplier, U(name), ContractStatus("Active"), ContractType("Lease")));
            return contracts.GetBySupplier(supplier).Single().Id;
        }

        int Event(int contract, DateTime date)
        {
            var events = _host.Channel<IContractEventService>("ContractEventService");
            // Template, trigger and status 1 are rows no test here creates. The comment goes
            // through U so events stay distinct. Callers use the value Add returns as the event
            // id.
            return events.Add(new DTOContractEvent { ContractId = contract, EventTemplateId = 1, EventTriggerId = 1, EventStatusId = 1, EventDate = date, Comments = U("event"), CreatedBy = "tester", CreatedAt = DateTime.Now });
        }

        DTOContractEventStep Step(int contractEvent, int? parent, string name, int order, int status)
        {
            // A null parent makes the step a root of its event's tree. The order is the wanted
            // position among siblings, and the service renumbers siblings around it, as the tree
            // tests show.
            return new DTOContractEventStep { ContractEventId = contractEvent, ParentId = parent, Name = name, StepOrder = order, EventStepStatusId = status, Note = "n", CreatedBy = "tester", CreatedAt = DateTime.Now };
        }

        DTOEventStepTemplate TemplateStep(int template, int? parent, string name, int order, int status)
        {
            // Same shape as Step, but for template steps. DaysToFinish is always 3, and the
            // template tree test reads that value back.
            return new DTOEventStepTemplate { EventTemplateId = template, ParentId = parent, Name = name, StepOrder = order, EventStepStatusId = status, DaysToFinish = 3, Note = "n", CreatedBy = "tester", CreatedAt = DateTime.Now };
        }

        [Fact]
        public void Contract_types_are_kept_listed_and_deactivated()
        {
            var types = _host.Channel<IContractTypeService>("ContractTypeService");
            int lease = ContractType("Lease");
            int service = ContractType("Service");
            var edited = types.Get(service);
            // Display order 0 puts Service ahead of Lease, which keeps order 1.
            edited.DisplayOrder = 0;
            types.Edit(edited);
            // Delete takes the id and the user name stored as DisabledBy. The row stays and is
            // only marked inactive.
            types.Delete(lease, "remover");

            var mine = types.GetByTerm(Tag, "", false).Where(x => x.Id == lease || x.Id == service).ToList();
            // Both rows are still listed after the delete, in display order: Service (0) before
            // Lease (1).
            Assert.Equal(new[] { service, lease }, mine.Select(x => x.Id));
            Assert.Equal("N", types.Get(lease).Active);
            Assert.Equal("remover", types.Get(lease).DisabledBy);
            Assert.Equal(0, types.Get(service).DisplayOrder);
            // An unknown id reaches the client as a FaultException, not as null.
            Assert.ThrowsAny<FaultException>(() => types.Get(-1));
        }

        [Fact]
        public void Contract_statuses_are_kept_listed_and_deactivated()
        {
            var statuses = _host.Channel<IContractStatusService>("ContractStatusService");
            // These titles go through U, so each status is unique. The Description set to Tag is
            // still what lets the Tag search at the end find them.
            int draft = ContractStatus(U("Draft"));
            int signed = ContractStatus(U("Signed"));
            var edited = statuses.Get(signed);
            edited.BgColor = "#0f0";
            statuses.Edit(edited);
            statuses.Delete(draft, "remover");

            Assert.Equal("#0f0", statuses.Get(signed).BgColor);
            var all = statuses.GetAll().ToList();
            // Both statuses have display order 1. Once Draft is deactivated, GetAll must still
            // list Signed ahead of it.
            Assert.True(all.FindIndex(x => x.Id == signed) < all.FindIndex(x => x.Id == draft));
            Assert.Equal("N", statuses.Get(draft).Active);
            // Sorting on Id with true lists ascending, and Draft was added first, so its id is
            // smaller. The file tests show that false on the same kind of call sorts descending.
            Assert.Equal(new[] { draft, signed }, statuses.GetByTerm(Tag, "Id", true).Where(x => x.Id == draft || x.Id == signed).Select(x => x.Id));
            Assert.ThrowsAny<FaultException>(() => statuses.Get(-1));
        }

        [Fact]
        public void Event_step_statuses_are_kept_listed_and_deactivated()
        {
            var statuses = _host.Channel<IContractEventStepStatusService>("ContractEventStepStatusService");
            int open = StepStatus("Open");
            int done = StepStatus("Done");
            var edited = statuses.Get(done);
            // A fractional weight must survive the round trip: 2.5 is read back as 2.5m.
            edited.Weight = 2.5m;
            statuses.Edit(edited);
            statuses.Delete(open, "remover");

            Assert.Equal(2.5m, statuses.Get(done).Weight);
            Assert.Equal("N", statuses.Get(open).Active);
            // The deactivated status still appears in GetAll.
            Assert.Contains(statuses.GetAll(), x => x.Id == open);
            Assert.ThrowsAny<FaultException>(() => statuses.Get(-1));
        }

        [Fact]
        public void Event_triggers_are_kept_listed_and_deactivated()
        {
            var triggers = _host.Channel<IEventTriggerService>("EventTriggerService");
            string renewal = U("Renewal"), expiry = U("Expiry");
            // Renewal is added first but has display order 2, while Expiry, added second, has
            // order 1.
            triggers.Add(new DTOEventTrigger { Title = renewal, Description = "d", Weight = 1, DisplayOrder = 2, Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now, BgColor = "#fff", ChartBgColor = "#000" });
            triggers.Add(new DTOEventTrigger { Title = expiry, Description = "d", Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now, BgColor = "#fff", ChartBgColor = "#000" });
            var mine = triggers.GetByTerm(Tag, "", false).Where(x => x.Title == renewal || x.Title == expiry).ToList();
            // The default listing follows display order, so mine[0] is Expiry and mine[1] is
            // Renewal in the steps below.
            Assert.Equal(new[] { expiry, renewal }, mine.Select(x => x.Title));

            var edited = triggers.Get(mine[1].Id);
            edited.Description = "changed";
            triggers.Edit(edited);
            // This deactivates Expiry, the row that sorted first.
            triggers.Delete(mine[0].Id, "remover");

            Assert.Equal("changed", triggers.Get(mine[1].Id).Description);
            Assert.Equal("N", triggers.Get(mine[0].Id).Active);
            // Expiry sorted first while it was active. Once deactivated, GetAll must list it after
            // Renewal.
            Assert.Equal(mine[0].Id, triggers.GetAll().Last(x => x.Title == renewal || x.Title == expiry).Id);
            Assert.ThrowsAny<FaultException>(() => triggers.Get(-1));
        }

        [Fact]
        public void Text_is_searched_and_compared_ignoring_case_as_on_SQL_Server()
        {
            var triggers = _host.Channel<IEventTriggerService>("EventTriggerService");
            string renewal = U("Renewal");
            triggers.Add(new DTOEventTrigger { Title = renewal, Description = "d", Weight = 1, DisplayOrder = 1, Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now, BgColor = "#fff", ChartBgColor = "#000" });
            // The term is the whole title upper-cased: j113f9a0c Renewal 5 becomes J113F9A0C
            // RENEWAL 5, and it must still find the mixed-case row.
            Assert.Equal(new[] { renewal }, triggers.GetByTerm(renewal.ToUpperInvariant(), "", false).Select(x => x.Title));

            string supplier = Supplier("Acme");
            var contracts = _host.Channel<IContractService>("ContractService");
            contracts.Add(NewContract(supplier, U("Deal"), ContractStatus("Active"), ContractType("Lease")));
            // The supplier lookup must ignore case as well: a tax id such as j113f9a0cT6 is
            // searched as J113F9A0CT6.
            Assert.Single(contracts.GetBySupplier(supplier.ToUpperInvariant()));
        }

        [Fact]
        public void Suppliers_with_contacts_and_devices_are_kept_searched_and_deactivated()
        {
            var suppliers = _host.Channel<ISupplierService>("SupplierService");
            string acme = Supplier("Acme");
            string globex = Supplier("Globex");
            // No service call adds contact types here, so one is written with SQL and its id read
            // back the way Insert does. Its name, Phone, is what appears in the device summaries
            // below.
            _host.Execute("jalnetra.db", "insert into contactType (name, description) values ('Phone', 'Phone number')");
            int phone = Convert.ToInt32(_host.Scalar("select max(id) from contactType"));
            int ann = suppliers.AddContact(new DTOSupplierContact { SupplierTaxId = acme, Name = "Ann", JobFunction = "Sales", Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now });
            suppliers.AddContactDevice(new DTOSupplierContactDevice { SupplierContactId = ann, ContactTypeId = phone, Value = "555-0100", Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now });
            suppliers.AddContactDevice(new DTOSupplierContactDevice { SupplierContactId = ann, ContactTypeId = phone, Value = "555-0199", Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now });

            // The first argument is the contact id ann. Sorting by Value descending puts 555-0199
            // ahead of 555-0100, so devices[0] is the 0199 device that is removed later.
            var devices = suppliers.GetContactDeviceBySupplierId(ann, "Value", false).ToList();
            Assert.Equal(new[] { "555-0199", "555-0100" }, devices.Select(x => x.Value));
            // Each device appears as type name, colon, value and a trailing " | ". Two devices
            // therefore give the text checked here, ending in a separator.
            Assert.Equal("Phone: 555-0100 | Phone: 555-0199 | ", suppliers.GetContactBySupplierId(acme, "", false).Single().SupplierContactDevices);
            // Every supplier is listed with its location's name, also rows other tests made on location 1.
            _host.Execute("jalnetra.db", "insert or ignore into location (id, countryId, name, active, createdBy, createdAt) values (1, 1, 'Default', 'Y', 'tester', '2020-01-01 00:00:00')");
            var found = suppliers.GetByTerm("", "Name", true).Single(x => x.TaxId == acme);
            // The search row nests that summary: contact name, " - ", job function, the device
            // summary in parentheses, then "; ".
            Assert.Equal("Ann - Sales (Phone: 555-0100 | Phone: 555-0199 | ); ", found.SupplierContact);
            // LocationName comes from the location Supplier created, whose name starts with Tag
            // and City.
            Assert.StartsWith(Tag + " City", suppliers.Get(acme).LocationName);
            Assert.Contains(suppliers.GetContactTypes(), x => x.Id == phone);
            // Address and zip code are optional: a supplier without them does not stop a search.
            var bare = suppliers.Get(globex);
            bare.Address = null;
            bare.ZipCode = null;
            suppliers.Edit(bare);
            Assert.Contains(suppliers.GetByTerm(acme, "", true), x => x.TaxId == acme);

            suppliers.DeleteContactDevice(devices[0].Id, "remover");
            var contact = suppliers.GetContact(ann);
            contact.JobFunction = "Buyer";
            suppliers.EditContact(contact);
            // Deleting the supplier also deactivates its contacts, as the check on Ann's Active
            // below requires. The job function edit made just before is kept.
            suppliers.Delete(acme, "remover");

            // Only the 0100 device is still listed, so a deleted device drops out of this list. A
            // null sort column is accepted.
            Assert.Single(suppliers.GetContactDeviceBySupplierId(ann, null, false));
            Assert.Equal("N", suppliers.GetContact(ann).Active);
            Assert.Equal("Buyer", suppliers.GetContact(ann).JobFunction);
            // GetAllActives leaves out the deactivated supplier but keeps Globex, which lost its
            // address and zip code earlier.
            Assert.DoesNotContain(suppliers.GetAllActives(), x => x.TaxId == acme);
            Assert.Contains(suppliers.GetAllActives(), x => x.TaxId == globex);
            // An unknown tax id is no supplier.
            Assert.Null(suppliers.Get("no such tax id"));
        }

        [Fact]
        public void A_supplier_hired_with_a_contract_gets_one_master_contract()
        {
            var suppliers = _host.Channel<ISupplierService>("SupplierService");
            // This location name is not made unique, because nothing looks it up by name.
            int location = Insert("location", "insert into location (countryId, name, active, createdBy, createdAt) values (1, 'Town', 'Y', 'tester', '2020-01-01 00:00:00')");
            string taxId = U("H").Replace(" ", "");
            // The last argument is true here, which makes the service also create a master
            // contract for the new supplier.
            suppliers.Add(new DTOSupplier { TaxId = taxId, LocationId = location, Name = "Hired " + Tag, Address = "Side St", ZipCode = "2000", Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now }, true);

            var master = _host.Channel<IContractService>("ContractService").GetBySupplier(taxId).Single();
            // The master contract is named "Contract Master " followed by the supplier name, and
            // it gets status id 1.
            Assert.Equal("Contract Master Hired " + Tag, master.Name);
            Assert.Equal(1, master.ContractStatusId);
        }

        [Fact]
        public void Contracts_keep_their_areas_and_instances_in_one_transaction()
        {
            var contracts = _host.Channel<IContractService>("ContractService");
            string supplier = Supplier("Initech");
            int status = ContractStatus("Active"), type = ContractType("Lease");
            // Areas and the instance exist before the contract, and their ids go into the DTO as
            // strings.
            int north = Area("North"), south = Area("South"), prod = Instance("Prod");
            string name = U("Lease");
            var dto = NewContract(supplier, name, status, type);
            // The empty entry in the middle is skipped, so only North and South are stored, as the
            // check below shows.
            dto.itemsArea = new[] { north.ToString(), "", south.ToString() };
            dto.itemsInstance = new[] { prod.ToString() };
            contracts.Add(dto);
            // A second contract for the same supplier, with no links, so GetBySupplier must return
            // two.
            contracts.Add(NewContract(supplier, U("Support"), status, type));

            var all = contracts.GetBySupplier(supplier).ToList();
            Assert.Equal(2, all.Count);
            var stored = contracts.Get(all.Single(x => x.Name == name).Id);
            // A new contract points at itself as its original contract.
            Assert.Equal(stored.Id, stored.OriginalContractId);
            // The returned area ids are sorted numerically first, so the check does not depend on
            // the order they come back in.
            Assert.Equal(new[] { north.ToString(), south.ToString() }, stored.itemsArea.OrderBy(x => int.Parse(x)));
            Assert.Equal(new[] { prod.ToString() }, stored.itemsInstance);

            // Edit replaces the links: only South stays. A null instance list removes Prod, and
            // reading back gives an empty list rather than null.
            stored.itemsArea = new[] { south.ToString() };
            stored.itemsInstance = null;
            stored.Comments = "renewed";
            contracts.Edit(stored);
            var edited = contracts.Get(stored.Id);
            Assert.Equal(new[] { south.ToString() }, edited.itemsArea);
            Assert.Empty(edited.itemsInstance);
            Assert.Equal("renewed", edited.Comments);

            // The search row carries the supplier's tax id and name and the contract type's name.
            // The names start with Tag because the helpers made them.
            var row = contracts.GetByTerm(name, "", false, "tester").Single();
            Assert.Equal(supplier, row.SupplierTaxId);
            Assert.StartsWith(Tag + " Initech", row.SupplierName);
            Assert.StartsWith(Tag + " Lease", row.ContractTypeName);

            // A non-numeric instance id aborts the whole add: nothing is stored.
            var wrong = NewContract(supplier, U("Broken"), status, type);
            wrong.itemsInstance = new[] { "abc" };
            Assert.ThrowsAny<FaultException>(() => contracts.Add(wrong));
            // The supplier still has two contracts, so the failed add left no contract row behind.
            Assert.Equal(2, contracts.GetBySupplier(supplier).Count());

            contracts.Delete(stored.Id, "remover");
            // Delete only marks the contract inactive; Get still returns it.
            Assert.Equal("N", contracts.Get(stored.Id).Active);
        }

        [Fact]
        public void A_contract_whose_links_cannot_be_written_is_rolled_back_whole()
        {
            var contracts = _host.Channel<IContractService>("ContractService");
            string supplier = Supplier("Hooli");
            int area = Area("Central");
            var dto = NewContract(supplier, U("Clash"), ContractStatus("Active"), ContractType("Lease"));
            // The contract row is written first; then a link that is no number breaks the add,
            // after the link to the area has been queued.
            dto.itemsArea = new[] { area.ToString(), "abc" };

            Assert.ThrowsAny<FaultException>(() => contracts.Add(dto));
            Assert.Empty(contracts.GetBySupplier(supplier));
            // The area is new in this test, so any contractCrossArea row for it could only come
            // from the failed add. The count is compared as a long, hence 0L.
            Assert.Equal(0L, _host.Scalar("select count(*) from contractCrossArea where areaId = " + area));
        }

        [Fact]
        public void Contracts_with_a_closed_status_are_listed_apart_from_open_ones()
        {
            var contracts = _host.Channel<IContractService>("ContractService");
            string supplier = Supplier("Umbrella");
            int type = ContractType("Lease");
            string open = U("Open"), archived = U("Archived");
            contracts.Add(NewContract(supplier, open, ContractStatus("Active"), type));
            contracts.Add(NewContract(supplier, archived, ContractStatus("Archived"), type));

            // The opened search returns only the Active contract and the closed search only the
            // Archived one, both limited to this test's supplier.
            Assert.Equal(new[] { open }, contracts.GetOpenedByTerm(Tag, "", false, "tester").Where(x => x.SupplierTaxId == supplier).Select(x => x.Name));
            Assert.Equal(new[] { archived }, contracts.GetClosedByTerm(Tag, "", false, "tester").Where(x => x.SupplierTaxId == supplier).Select(x => x.Name));
            // Sorted by status name ascending, Active comes before Archived. The checks rely on
            // these exact titles, which is why ContractStatus keeps the prefix out of titles.
            Assert.Equal(new[] { "Active", "Archived" }, contracts.GetByTerm(Tag, "ContractStatusName", true, "tester").Where(x => x.SupplierTaxId == supplier).Select(x => x.ContractStatusName));
        }

        [Fact]
        public void Contract_area_links_are_kept_listed_and_edited()
        {
            var links = _host.Channel<IContractCrossAreaService>("ContractCrossAreaService");
            int contract = Contract("Lease");
            int east = Area("East"), west = Area("West");
            // West is linked first, then East.
            links.Add(new DTOContractCrossArea { ContractId = contract, AreaId = west, IsOwner = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now });
            links.Add(new DTOContractCrossArea { ContractId = contract, AreaId = east, IsOwner = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now });
            // Edit finds the link by its contract and area pair and sets IsOwner to N on West; the
            // audit fields are not part of the match.
            links.Edit(new DTOContractCrossArea { ContractId = contract, AreaId = west, IsOwner = "N", CreatedBy = "tester", CreatedAt = DateTime.Now });

            var mine = links.GetByTerm(Tag, "AreaId", true).Where(x => x.ContractId == contract).ToList();
            // East was created before West, so it has the smaller id and comes first when sorted
            // by AreaId ascending.
            Assert.Equal(new[] { east, west }, mine.Select(x => x.AreaId));
            // The term is matched against area names, for example j113f9a0c East 12, so only the
            // East link is found.
            Assert.Equal(new[] { east }, links.GetByTerm(Tag + " East", "", false).Where(x => x.ContractId == contract).Select(x => x.AreaId));
            Assert.Equal("N", mine[1].IsOwner);
            Assert.Equal(2, links.GetAll().Count(x => x.ContractId == contract));
            // The same pair twice breaks the key.
            Assert.ThrowsAny<FaultException>(() => links.Add(new DTOContractCrossArea { ContractId = contract, AreaId = east, IsOwner = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now }));
        }

        [Fact]
        public void Contract_instance_links_are_kept_listed_and_edited()
        {
            var links = _host.Channel<IContractCrossInstanceService>("ContractCrossInstanceService");
            int contract = Contract("Lease");
            int prod = Instance("Prod"), test = Instance("Test");
            links.Add(new DTOContractCrossInstance { ContractId = contract, InstanceId = test, IsOwner = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now });
            links.Add(new DTOContractCrossInstance { ContractId = contract, InstanceId = prod, IsOwner = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now });
            links.Edit(new DTOContractCrossInstance { ContractId = contract, InstanceId = test, IsOwner = "N", CreatedBy = "tester", CreatedAt = DateTime.Now });

            var mine = links.GetByTerm(null, "InstanceId", false).Where(x => x.ContractId == contract).ToList();
            // Prod was created before Test. Sorting by InstanceId with false is descending, so
            // Test comes first. A null term lists every link.
            Assert.Equal(new[] { test, prod }, mine.Select(x => x.InstanceId));
            // mine[0] is Test, the link the Edit above set to N.
            Assert.Equal("N", mine[0].IsOwner);
            Assert.Equal(2, links.GetAll().Count(x => x.ContractId == contract));
            Assert.ThrowsAny<FaultException>(() => links.Add(new DTOContractCrossInstance { ContractId = contract, InstanceId = prod, IsOwner = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now }));
        }

        [Fact]
        public void Contract_events_are_kept_listed_newest_first_and_disabled()
        {
            var events = _host.Channel<IContractEventService>("ContractEventService");
            int contract = Contract("Lease");
            int older = Event(contract, new DateTime(2021, 1, 1));
            int newer = Event(contract, new DateTime(2021, 6, 1));

            // Events are listed newest first by event date, so the June event comes before the
            // January one even though it was added second.
            Assert.Equal(new[] { newer, older }, events.GetContractEventByContractId(contract).Select(x => x.Id));
            var edited = events.Get(older);
            edited.Comments = Tag + " renewal notice";
            events.Edit(edited);
            // The edited comment is the only one containing Tag followed by " renewal"; the
            // generated comments read Tag, event and a number.
            Assert.Equal(older, events.GetByTerm(Tag + " renewal", "", false).Single().Id);

            events.Delete(newer, "remover");
            Assert.Equal("remover", events.Get(newer).DisabledBy);
            // The disabled event is still listed for its contract.
            Assert.Equal(2, events.GetContractEventByContractId(contract).Count());
            Assert.ThrowsAny<FaultException>(() => events.Get(-1));
        }

        [Fact]
        public void Contract_event_steps_form_an_ordered_tree_and_are_renumbered()
        {
            var steps = _host.Channel<IContractEventStepService>("ContractEventStepService");
            int status = StepStatus("Not Started");
            // Made before any delete so that a status with this title exists; its id is not kept.
            StepStatus("Deleted");
            int ev = Event(Contract("Lease"), DateTime.Today);
            // The root of the event's tree, at order 10; the next three steps share it as their
            // parent.
            int root = steps.Add(Step(ev, null, "Root", 10, status));
            int review = steps.Add(Step(ev, root, "Review", 10, status));
            int sign = steps.Add(Step(ev, root, "Sign", 20, status));
            // Placed first: the others move down.
            int draft = steps.Add(Step(ev, root, "Draft", 10, status));
            // Detail hangs one level deeper, under Review.
            int detail = steps.Add(Step(ev, review, "Detail", 10, status));

            var tree = steps.GetTreeViewByTerm(null, ev).ToList();
            // The tree is depth first: each step is followed by its children in step order, so
            // Detail comes right after Review.
            Assert.Equal(new[] { root, draft, review, detail, sign }, tree.Select(x => x.Id.Value));
            // Levels count from 1 at the root.
            Assert.Equal(new int?[] { 1, 2, 2, 3, 2 }, tree.Select(x => x.Level));
            // Draft took order 10, which pushed Review from 10 to 20 and Sign from 20 to 30.
            // Detail is the only child of Review and keeps 10.
            Assert.Equal(new[] { 10, 10, 20, 10, 30 }, tree.Select(x => x.StepOrder));
            // The root has children, and it is flagged as a group header.
            Assert.True(tree[0].IsGroupHeader);
            // Detail is at level 3, and its display name is indented by eight spaces.
            Assert.Equal("        Detail", tree[3].HierachizedName);
            // The upper-cased term DETAIL still matches, and only the matching step is returned.
            Assert.Equal(new[] { "detail" }, steps.GetTreeViewByTerm("DETAIL", ev).Select(x => x.Name.ToLower()));
            // With 0 as the first argument, the siblings under the root are listed as order and
            // name, followed by a New Item entry 10 past the last order, here 40.
            Assert.Equal(new[] { "10 - Draft", "20 - Review", "30 - Sign", "40 - New Item" }, steps.GetWithOrdersByParent(0, ev, root).Select(x => x.Name));
            // Leaving out Review also leaves out its child Detail; only root, Draft and Sign
            // remain.
            Assert.Equal(new[] { root, draft, sign }, steps.GetTreeViewExceptBy(review, ev).Select(x => x.Id.Value));
            // The root cannot be moved under another step.
            Assert.Empty(steps.GetTreeViewExceptBy(root, ev));

            var moved = steps.Get(sign);
            // Giving Sign order 10 moves it to the front, and the others shift down.
            moved.StepOrder = 10;
            steps.Edit(moved);
            // With a step id as the first argument no New Item entry is added. The siblings read
            // Sign 10, Draft 20, Review 30.
            Assert.Equal(new[] { "10 - Sign", "20 - Draft", "30 - Review" }, steps.GetWithOrdersByParent(sign, ev, root).Select(x => x.Name));

            steps.Delete(draft, "remover");
            // After Draft is deleted, the remaining siblings are renumbered without a gap: Review
            // goes from 30 to 20.
            Assert.Equal(new[] { "10 - Sign", "20 - Review" }, steps.GetWithOrdersByParent(sign, ev, root).Select(x => x.Name));
            Assert.Equal("remover", steps.Get(draft).DisabledBy);
            // The step node list leaves out the disabled step, although Get above still returns
            // it.
            Assert.DoesNotContain(steps.GetStepNodeByEventId(ev), x => x.Id == draft);
        }

        [Fact]
        public void Deleting_a_step_disables_its_whole_subtree()
        {
            var steps = _host.Channel<IContractEventStepService>("ContractEventStepService");
            int status = StepStatus("Not Started");
            StepStatus("Deleted");
            int ev = Event(Contract("Lease"), DateTime.Today);
            int root = steps.Add(Step(ev, null, "Root", 10, status));
            int phase = steps.Add(Step(ev, root, "Phase", 10, status));
            int task = steps.Add(Step(ev, phase, "Task", 10, status));
            int subtask = steps.Add(Step(ev, task, "Subtask", 10, status));

            // Only Phase is deleted; Task and Subtask below it must be disabled along with it.
            steps.Delete(phase, "remover");

            // Disabled steps drop out of the tree, leaving only the root.
            Assert.Equal(new[] { root }, steps.GetTreeViewByTerm("", ev).Select(x => x.Id.Value));
            Assert.Equal("remover", steps.Get(subtask).DisabledBy);
            // The subtask ends with the same status as the deleted Phase, and that status is not
            // the Not Started status it was created with.
            Assert.Equal(steps.Get(phase).EventStepStatusId, steps.Get(subtask).EventStepStatusId);
            Assert.NotEqual(status, steps.Get(subtask).EventStepStatusId);
        }

        [Fact]
        public void Event_step_actions_are_kept_official_first_and_disabled()
        {
            var actions = _host.Channel<IContractEventStepActionService>("ContractEventStepActionService");
            var steps = _host.Channel<IContractEventStepService>("ContractEventStepService");
            int ev = Event(Contract("Lease"), DateTime.Today);
            int step = steps.Add(Step(ev, null, "Root", 10, StepStatus("Not Started")));
            // The informal call is added first and the official letter second. This DTO uses
            // CreationAt rather than CreatedAt.
            int call = actions.Add(new DTOContractEventStepAction { ContractEventStepId = step, Description = U("call"), IsOfficial = "N", CreatedBy = "tester", CreationAt = DateTime.Now });
            int letter = actions.Add(new DTOContractEventStepAction { ContractEventStepId = step, Description = U("letter"), Outstanding = "reply", IsOfficial = "Y", CreatedBy = "tester", CreationAt = DateTime.Now });

            // The official action is listed first even though it was added later.
            Assert.Equal(new[] { letter, call }, actions.GetByTerm(Tag, "", false).Where(x => x.ContractEventStepId == step).Select(x => x.Id));
            var edited = actions.Get(call);
            edited.Outstanding = "call back";
            actions.Edit(edited);
            actions.Delete(letter, "remover");

            Assert.Equal("call back", actions.Get(call).Outstanding);
            Assert.Equal("remover", actions.Get(letter).DisabledBy);
            // Both actions are still listed for the step after the delete.
            Assert.Equal(2, actions.GetByEventStepId(step).Count());
            Assert.ThrowsAny<FaultException>(() => actions.Get(-1));
        }

        [Fact]
        public void Contract_event_files_keep_their_bytes()
        {
            var files = _host.Channel<IContractEventFileService>("ContractEventFileService");
            string name = U("invoice");
            // Event 1 is not made by these tests. Both files share one unique name, so the search
            // below returns just these two.
            files.Add(new DTOContractEventFile { ContractEventId = 1, Name = name, Description = "first", FileName = "a.pdf", FileObject = new byte[] { 1, 2, 3 }, MimeType = "application/pdf", CreatedBy = "tester", CreatedAt = DateTime.Now });
            files.Add(new DTOContractEventFile { ContractEventId = 1, Name = name, Description = "second", FileName = "b.pdf", FileObject = new byte[] { 4, 5 }, MimeType = "application/pdf", CreatedBy = "tester", CreatedAt = DateTime.Now });

            var mine = files.GetByTerm(name, "FileName", false).ToList();
            // Sorted by file name descending, b.pdf comes before a.pdf, so mine[1] is the first
            // file.
            Assert.Equal(new[] { "b.pdf", "a.pdf" }, mine.Select(x => x.FileName));
            var first = files.Get(mine[1].Id);
            // The bytes come back exactly as sent.
            Assert.Equal(new byte[] { 1, 2, 3 }, first.FileObject);
            first.FileObject = new byte[] { 9 };
            files.Edit(first);
            files.Delete(mine[0].Id, "remover");

            Assert.Equal(new byte[] { 9 }, files.Get(first.Id).FileObject);
            Assert.Equal("remover", files.Get(mine[0].Id).DisabledBy);
            // Unlike most services here, this one returns null for an unknown id rather than
            // raising a fault.
            Assert.Null(files.Get(-1));
        }

        [Fact]
        public void Closed_contract_event_files_keep_their_bytes()
        {
            var files = _host.Channel<IClosedContractEventFileService>("ClosedContractEventFileService");
            string name = U("closed invoice");
            // The caller supplies the key. Next(800000) gives 0 to 799999, so ids run from 100000
            // to 899999 and id + 1 is at most 900000.
            int id = 100000 + new Random().Next(800000);
            files.Add(new DTOClosedContractEventFile { Id = id, ContractEventId = 1, Name = name, FileName = "a.pdf", FileObject = new byte[] { 1, 2, 3 }, MimeType = "application/pdf", CreatedBy = "tester", CreatedAt = DateTime.Now });
            files.Add(new DTOClosedContractEventFile { Id = id + 1, ContractEventId = 1, Name = name, FileName = "b.pdf", FileObject = new byte[] { 4 }, MimeType = "application/pdf", CreatedBy = "tester", CreatedAt = DateTime.Now });

            // The ids are sorted on the client, so the check does not rely on the service's
            // default order.
            Assert.Equal(new[] { id, id + 1 }, files.GetByTerm(name, "", false).Select(x => x.Id).OrderBy(x => x));
            var first = files.Get(id);
            Assert.Equal(new byte[] { 1, 2, 3 }, first.FileObject);
            first.Description = "archived";
            files.Edit(first);
            files.Delete(id + 1, "remover");

            Assert.Equal("archived", files.Get(id).Description);
            Assert.Equal("remover", files.Get(id + 1).DisabledBy);
            // The key is given by the caller: the same id twice is refused.
            Assert.ThrowsAny<FaultException>(() => files.Add(new DTOClosedContractEventFile { Id = id, ContractEventId = 1, Name = name, FileName = "c.pdf", FileObject = new byte[] { 5 }, MimeType = "application/pdf", CreatedBy = "tester", CreatedAt = DateTime.Now }));
        }

        [Fact]
        public void Contract_event_step_files_keep_their_bytes()
        {
            var files = _host.Channel<IContractEventStepFileService>("ContractEventStepFileService");
            string name = U("step scan");
            files.Add(new DTOContractEventStepFile { ContractEventStepId = 1, Name = name, Description = "first", FileName = "a.png", FileObject = new byte[] { 1, 2, 3 }, MimeType = "image/png", CreatedBy = "tester", CreatedAt = DateTime.Now });
            files.Add(new DTOContractEventStepFile { ContractEventStepId = 1, Name = name, Description = "second", FileName = "b.png", FileObject = new byte[] { 4, 5 }, MimeType = "image/png", CreatedBy = "tester", CreatedAt = DateTime.Now });

            // Sorted by file name ascending: a.png, then b.png.
            var mine = files.GetByTerm(name, "FileName", true).ToList();
            Assert.Equal(new[] { "a.png", "b.png" }, mine.Select(x => x.FileName));
            Assert.Equal(new byte[] { 4, 5 }, files.Get(mine[1].Id).FileObject);
            var first = files.Get(mine[0].Id);
            first.Name = name + " edited";
            files.Edit(first);
            files.Delete(mine[1].Id, "remover");

            Assert.Equal(name + " edited", files.Get(first.Id).Name);
            Assert.Equal("remover", files.Get(mine[1].Id).DisabledBy);
            // An unknown id gives null here too.
            Assert.Null(files.Get(-1));
        }

        [Fact]
        public void Closed_contract_event_step_files_keep_their_bytes()
        {
            var files = _host.Channel<IClosedContractEventStepFileService>("ClosedContractEventStepFileService");
            string name = U("closed scan");
            int id = 100000 + new Random().Next(800000);
            files.Add(new DTOClosedContractEventStepFile { Id = id, ContractEventStepId = 1, Name = name, FileName = "a.png", FileObject = new byte[] { 7, 8 }, MimeType = "image/png", CreatedBy = "tester", CreatedAt = DateTime.Now });
            files.Add(new DTOClosedContractEventStepFile { Id = id + 1, ContractEventStepId = 1, Name = name, FileName = "b.png", FileObject = new byte[] { 9 }, MimeType = "image/png", CreatedBy = "tester", CreatedAt = DateTime.Now });

            Assert.Equal(2, files.GetByTerm(name, "", false).Count());
            var first = files.Get(id);
            Assert.Equal(new byte[] { 7, 8 }, first.FileObject);
            // OrderBy is a plain number field of the file record; it is set to 5 and read back
            // after the edit.
            first.OrderBy = 5;
            files.Edit(first);
            files.Delete(id + 1, "remover");

            Assert.Equal(5, files.Get(id).OrderBy);
            Assert.Equal("remover", files.Get(id + 1).DisabledBy);
            // A second add with an existing id is refused, as for closed event files.
            Assert.ThrowsAny<FaultException>(() => files.Add(new DTOClosedContractEventStepFile { Id = id, ContractEventStepId = 1, Name = name, FileName = "c.png", FileObject = new byte[] { 1 }, MimeType = "image/png", CreatedBy = "tester", CreatedAt = DateTime.Now }));
        }

        [Fact]
        public void Event_templates_start_with_a_root_step_and_are_disabled()
        {
            var templates = _host.Channel<IEventTemplateService>("EventTemplateService");
            // Made first because the checks below expect the new root step's status title to
            // contain Not Started.
            StepStatus("Not Started");
            int type = ContractType("Lease"), instance = Instance("Prod");
            string renewal = U("Renewal"), audit = U("Audit");
            int first = templates.Add(new DTOEventTemplate { Title = renewal, Description = "yearly", InstanceId = instance, ContractTypeId = type, Active = "Y", CreatedBy = "tester", CreationAt = DateTime.Now });
            int second = templates.Add(new DTOEventTemplate { Title = audit, Description = "quarterly", InstanceId = instance, ContractTypeId = type, Active = "Y", CreatedBy = "tester", CreationAt = DateTime.Now });

            // Adding a template creates exactly one root step. It takes the template's title as
            // its name, the description as its note, and order 10.
            var root = _host.Channel<IEventStepTemplateService>("EventStepTemplateService").GetTreeViewByTerm(null, first).Single();
            Assert.Equal(renewal, root.Name);
            Assert.Equal("yearly", root.Note);
            Assert.Equal(10, root.StepOrder);
            Assert.Contains("Not Started", root.EventStepStatusTitle);

            var stored = templates.Get(second);
            // Get adds the instance and contract type names, and both start with Tag.
            Assert.StartsWith(Tag + " Prod", stored.InstanceName);
            Assert.StartsWith(Tag + " Lease", stored.ContractTypeTitle);
            stored.Description = "monthly";
            templates.Edit(stored);
            templates.Delete(first, "remover");

            // The deleted template drops out of the search, while Get below still returns it with
            // DisabledBy set.
            Assert.Equal(new[] { audit }, templates.GetByTerm(Tag, "Title", false).Where(x => x.Id == first || x.Id == second).Select(x => x.Title));
            Assert.Equal("monthly", templates.Get(second).Description);
            Assert.Equal("remover", templates.Get(first).DisabledBy);
            Assert.ThrowsAny<FaultException>(() => templates.Get(-1));
        }

        /// <summary>
        /// Makes a template with a fresh instance and contract type, after making the Not Started
        /// status its root step needs. Returns the template id.
        /// </summary>
        int Template()
        {
            StepStatus("Not Started");
            return _host.Channel<IEventTemplateService>("EventTemplateService").Add(new DTOEventTemplate { Title = U("Template"), Description = "d", InstanceId = Instance("Prod"), ContractTypeId = ContractType("Lease"), Active = "Y", CreatedBy = "tester", CreationAt = DateTime.Now });
        }

        [Fact]
        public void Event_step_templates_form_an_ordered_tree_and_are_renumbered()
        {
            var steps = _host.Channel<IEventStepTemplateService>("EventStepTemplateService");
            int template = Template();
            int status = StepStatus("Not Started");
            StepStatus("Deleted");
            // The root step the template got when it was added.
            int root = steps.GetStepNodeByEventTemplateId(template).Single().Id.Value;
            int plan = steps.Add(TemplateStep(template, root, "Plan", 10, status));
            int close = steps.Add(TemplateStep(template, root, "Close", 20, status));
            // Placed between the two: Close moves down.
            int run = steps.Add(TemplateStep(template, root, "Run", 20, status));
            // Check hangs under Run.
            int check = steps.Add(TemplateStep(template, run, "Check", 10, status));

            var tree = steps.GetTreeViewByTerm("", template).ToList();
            // The tree is depth first again: Check follows Run, its parent.
            Assert.Equal(new[] { root, plan, run, check, close }, tree.Select(x => x.Id.Value));
            Assert.Equal(new int?[] { 1, 2, 2, 3, 2 }, tree.Select(x => x.Level));
            // Run took order 20, which moved Close from 20 to 30. Check is the only child of Run
            // and keeps 10.
            Assert.Equal(new[] { 10, 10, 20, 10, 30 }, tree.Select(x => x.StepOrder));
            // The value 3 comes from TemplateStep.
            Assert.Equal(3, tree[1].DaysToFinish);
            // Run, which has a child, is a group header; Plan, which has none, is not.
            Assert.True(tree[2].IsGroupHeader);
            Assert.False(tree[1].IsGroupHeader);
            Assert.Equal(new[] { "10 - Plan", "20 - Run", "30 - Close", "40 - New Item" }, steps.GetWithOrdersByParent(0, template, root).Select(x => x.Name));
            Assert.Empty(steps.GetTreeViewExceptBy(root, template));

            var moved = steps.Get(plan);
            moved.StepOrder = 30;
            steps.Edit(moved);
            // Plan, moved to 30, goes to the end, and Run and Close move up to 10 and 20.
            Assert.Equal(new[] { "10 - Run", "20 - Close", "30 - Plan" }, steps.GetWithOrdersByParent(plan, template, root).Select(x => x.Name));

            steps.Delete(run, "remover");
            // Deleting Run also removes its child Check from the tree.
            Assert.Equal(new[] { root, close, plan }, steps.GetTreeViewByTerm(null, template).Select(x => x.Id.Value));
            // The two steps left under the root are renumbered 10 and 20, and the root keeps 10.
            Assert.Equal(new[] { 10, 10, 20 }, steps.GetTreeViewByTerm(null, template).Select(x => x.StepOrder));
            Assert.Equal("remover", steps.Get(check).DisabledBy);
        }

        [Fact]
        public void Event_step_template_predecessors_are_kept_and_shown_in_the_tree()
        {
            var predecessors = _host.Channel<IEventStepTemplatePredecessorService>("EventStepTemplatePredecessorService");
            var steps = _host.Channel<IEventStepTemplateService>("EventStepTemplateService");
            int template = Template();
            int status = StepStatus("Not Started");
            int root = steps.GetStepNodeByEventTemplateId(template).Single().Id.Value;
            int plan = steps.Add(TemplateStep(template, root, "Plan", 10, status));
            int run = steps.Add(TemplateStep(template, root, "Run", 20, status));
            int close = steps.Add(TemplateStep(template, root, "Close", 30, status));
            predecessors.AddPredecessor(new DTOEventStepTemplatePredecessor { EventStepTemplateId = close, EventStepTemplatePredecessorId = plan, Rationale = "first", CreatedBy = "tester", CreatedAt = DateTime.Now });
            // Close gets two predecessors, Plan and then Run.
            predecessors.AddPredecessor(new DTOEventStepTemplatePredecessor { EventStepTemplateId = close, EventStepTemplatePredecessorId = run, Rationale = "second", CreatedBy = "tester", CreatedAt = DateTime.Now });

            var list = predecessors.GetPredecessorByEventStepTemplateId(close, "", false).OrderBy(x => x.Id).ToList();
            // In this list, EventStepTemplateName holds the predecessor's name.
            Assert.Equal(new[] { "Plan", "Run" }, list.Select(x => x.EventStepTemplateName));
            // In the tree, PredecessorStepId lists the predecessor ids joined by commas, for
            // example "41,42".
            Assert.Equal(plan + "," + run, steps.GetTreeViewByTerm(null, template).Single(x => x.Id == close).PredecessorStepId);

            var edited = predecessors.GetPredecessor(list[0].Id);
            edited.Rationale = "changed";
            predecessors.EditPredecessor(edited);
            // DeletePredecessor takes only the row id, with no user name, and the row is no longer
            // listed afterwards.
            predecessors.DeletePredecessor(list[1].Id);

            Assert.Equal("changed", predecessors.GetPredecessorByEventStepTemplateId(close, "", false).Single().Rationale);
            // With Run's link gone, only Plan's id remains in the tree field.
            Assert.Equal(plan.ToString(), steps.GetTreeViewByTerm(null, template).Single(x => x.Id == close).PredecessorStepId);
            Assert.ThrowsAny<FaultException>(() => predecessors.GetPredecessor(-1));
        }

        [Fact]
        public void Event_step_template_resources_and_warnings_name_their_users()
        {
            var resources = _host.Channel<IEventStepTemplateResourceService>("EventStepTemplateResourceService");
            var warnings = _host.Channel<IEventStepTemplateWarnWhenDelayedService>("EventStepTemplateWarnWhenDelayedService");
            var steps = _host.Channel<IEventStepTemplateService>("EventStepTemplateService");
            int template = Template();
            int step = steps.GetStepNodeByEventTemplateId(template).Single().Id.Value;
            // The ids are unique, but the stored first names are just Ann and Bob.
            string ann = User("Ann"), bob = User("Bob");
            resources.AddResource(new DTOEventStepTemplateResource { EventStepTemplateId = step, ResourceId = ann, CreatedBy = "tester", CreatedAt = DateTime.Now });
            resources.AddResource(new DTOEventStepTemplateResource { EventStepTemplateId = step, ResourceId = bob, CreatedBy = "tester", CreatedAt = DateTime.Now });
            warnings.AddWarnWhenDelayed(new DTOEventStepTemplateWarnWhenDelayed { EventStepTemplateId = step, ResourceId = bob, CreatedBy = "tester", CreatedAt = DateTime.Now });
            warnings.AddWarnWhenDelayed(new DTOEventStepTemplateWarnWhenDelayed { EventStepTemplateId = step, ResourceId = ann, CreatedBy = "tester", CreatedAt = DateTime.Now });

            // Sorted by ResourceName descending: Bob before Ann.
            Assert.Equal(new[] { "Bob", "Ann" }, resources.GetResourceByEventStepTemplateId(step, "ResourceName", false).Select(x => x.ResourceName));
            // The tree's Resource field joins first and last names. The only step here is the
            // root, so the term "bob smith" can only match through that field, despite the
            // difference in case.
            Assert.Equal("Ann Smith, Bob Smith", steps.GetTreeViewByTerm("bob smith", template).Single().Resource);
            var warned = warnings.GetWarnWhenDelayedByEventStepTemplateId(step, "ResourceName", true).ToList();
            // Sorted ascending, Ann comes first, so warned[0] is Ann's warning.
            Assert.Equal(new[] { "Ann", "Bob" }, warned.Select(x => x.ResourceName));

            var resource = resources.GetResourceByEventStepTemplateId(step, null, false).First();
            resources.DeleteResource(resource.Id);
            warnings.DeleteWarnWhenDelayed(warned[0].Id);
            Assert.Single(resources.GetResourceByEventStepTemplateId(step, null, false));
            // Ann's warning was removed, and Bob's remains.
            Assert.Equal("Bob", warnings.GetWarnWhenDelayedByEventStepTemplateId(step, null, false).Single().ResourceName);
            Assert.Equal("Bob", warnings.GetWarnWhenDelayed(warned[1].Id).ResourceName);
            Assert.ThrowsAny<FaultException>(() => warnings.GetWarnWhenDelayed(-1));
        }

        [Fact]
        public void Event_step_predecessors_are_kept_edited_and_removed()
        {
            var predecessors = _host.Channel<IEventStepPredecessorService>("EventStepPredecessorService");
            var steps = _host.Channel<IContractEventStepService>("ContractEventStepService");
            int status = StepStatus("Not Started");
            int ev = Event(Contract("Lease"), DateTime.Today);
            int root = steps.Add(Step(ev, null, "Root", 10, status));
            int review = steps.Add(Step(ev, root, "Review", 10, status));
            int sign = steps.Add(Step(ev, root, "Sign", 20, status));
            predecessors.AddPredecessor(new DTOEventStepPredecessor { EventStepId = sign, EventStepPredecessorId = review, Rationale = "first", CreatedBy = "tester", CreatedAt = DateTime.Now });
            // Sign depends on Review and on the root.
            predecessors.AddPredecessor(new DTOEventStepPredecessor { EventStepId = sign, EventStepPredecessorId = root, Rationale = "second", CreatedBy = "tester", CreatedAt = DateTime.Now });

            var list = predecessors.GetPredecessorByEventStepId(sign, "", false).OrderBy(x => x.Id).ToList();
            // Ordered by row id, the predecessor ids follow the order they were added.
            Assert.Equal(new[] { review, root }, list.Select(x => x.EventStepPredecessorId));
            // EventStepName is the name of Sign itself, the step that has the predecessors.
            Assert.Equal("Sign", list[0].EventStepName);
            var edited = predecessors.GetPredecessor(list[1].Id);
            edited.Rationale = "changed";
            predecessors.EditPredecessor(edited);
            predecessors.DeletePredecessor(list[0].Id);

            Assert.Equal("changed", predecessors.GetPredecessorByEventStepId(sign, "", false).Single().Rationale);
            Assert.ThrowsAny<FaultException>(() => predecessors.GetPredecessor(-1));
        }

        [Fact]
        public void Event_step_resources_and_warnings_are_kept_and_removed()
        {
            var resources = _host.Channel<IEventStepResourceService>("EventStepResourceService");
            var warnings = _host.Channel<IEventStepWarnWhenDelayedService>("EventStepWarnWhenDelayedService");
            var steps = _host.Channel<IContractEventStepService>("ContractEventStepService");
            int ev = Event(Contract("Lease"), DateTime.Today);
            int step = steps.Add(Step(ev, null, "Root", 10, StepStatus("Not Started")));
            string ann = User("Ann"), bob = User("Bob");
            resources.AddResource(new DTOEventStepResource { EventStepId = step, ResourceId = ann, CreatedBy = "tester", CreatedAt = DateTime.Now });
            resources.AddResource(new DTOEventStepResource { EventStepId = step, ResourceId = bob, CreatedBy = "tester", CreatedAt = DateTime.Now });
            warnings.AddWarnWhenDelayed(new DTOEventStepWarnWhenDelayed { EventStepId = step, ResourceId = ann, CreatedBy = "tester", CreatedAt = DateTime.Now });
            warnings.AddWarnWhenDelayed(new DTOEventStepWarnWhenDelayed { EventStepId = step, ResourceId = bob, CreatedBy = "tester", CreatedAt = DateTime.Now });

            // Sorted by ResourceId descending. The ids share the prefix and first differ at the
            // name, as in j113f9a0cBob9 against j113f9a0cAnn8, so Bob comes first.
            Assert.Equal(new[] { bob, ann }, resources.GetResourceByEventStepId(step, "ResourceId", false).Select(x => x.ResourceId));
            // The event step tree joins full names the same way the template tree does.
            Assert.Equal("Ann Smith, Bob Smith", steps.GetTreeViewByTerm(null, ev).Single().Resource);
            var warned = warnings.GetWarnWhenDelayedByEventStepId(step, "ResourceId", true).ToList();
            Assert.Equal(new[] { ann, bob }, warned.Select(x => x.ResourceId));

            var resource = resources.GetResource(resources.GetResourceByEventStepId(step, null, false).First().Id);
            resource.ResourceId = bob;
            // The first resource, whichever it is, now points at Bob, so both rows name Bob. The
            // same person twice on one step is accepted.
            resources.EditResource(resource);
            warnings.DeleteWarnWhenDelayed(warned[0].Id);
            Assert.Equal(new[] { bob, bob }, resources.GetResourceByEventStepId(step, null, false).Select(x => x.ResourceId));
            // Ann's warning, first in ascending order, is gone, while Bob's can still be fetched
            // by its id.
            Assert.Equal(bob, warnings.GetWarnWhenDelayed(warned[1].Id).ResourceId);
            Assert.ThrowsAny<FaultException>(() => resources.GetResource(-1));
        }
    }
}

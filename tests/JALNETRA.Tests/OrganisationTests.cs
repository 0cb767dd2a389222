using System;
using System.Linq;
using System.ServiceModel;
using JALNETRA.DataTransfer.Area;
using JALNETRA.Services;
using Xunit;

namespace JALNETRA.Tests
{
    [Collection("host")]
    public class OrganisationTests
    {
        readonly HostFixture _host;

        public OrganisationTests(HostFixture host)
        {
            _host = host;
        }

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
            _host.Execute("jalnetra.db", "insert into contactType (name, description) values ('Phone', 'Phone number')");
            int contactType = Convert.ToInt32(_host.Scalar("select max(id) from contactType"));
            int contact = areas.AddContact(new DTOAreaContact { AreaId = child, Name = "Ann", JobFunction = "Manager", Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now });
            areas.AddContactDevice(new DTOAreaContactDevice { AreaContactId = contact, ContactTypeId = contactType, Value = "555-0100", Active = "Y", CreatedBy = "tester", CreatedAt = DateTime.Now });

            Assert.Equal("Logistics", areas.Get(child).Name);
            Assert.Equal(parent, areas.Get(child).ParentId);
            Assert.Equal("Ann", areas.GetContactByAreaId(child, null, false).Single().Name);
            Assert.Equal("555-0100", areas.GetContactDeviceByAreaId(contact, null, false).Single().Value);

            var tree = areas.GetAllTreeView().ToList();
            var childRow = tree.Single(x => x.Id == child);
            Assert.Equal(tree.Single(x => x.Id == parent).Level + 1, childRow.Level);
            Assert.Equal("Logistics", childRow.HierachizedName.Trim());
            Assert.True(childRow.HierachizedName.Length > tree.Single(x => x.Id == parent).HierachizedName.Length);
            Assert.True(tree.Single(x => x.Id == parent).IsGroupHeader);

            areas.Delete(child, "remover");
            Assert.Equal("N", areas.Get(child).Active);
            Assert.Equal("remover", areas.Get(child).DisabledBy);
            Assert.DoesNotContain(areas.GetAllActive(), x => x.Id == child);
            Assert.Contains(areas.GetAll(), x => x.Id == child);

            // An unknown id is a fault, not an empty area.
            Assert.ThrowsAny<FaultException>(() => areas.Get(-1));
        }
    }
}

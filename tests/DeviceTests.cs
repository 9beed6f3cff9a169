using System.Linq;
using System.Threading.Tasks;
using RenmeRen.bean;
using RenmeRen.Model;
using Xunit;

namespace RenmeRen.Tests
{
    public class DeviceTests
    {
        // The groups come with devices and hardware, and the models compute their texts
        [Fact]
        public async Task LoadDataGivesGroupsWithDevicesAndHardware()
        {
            var user = await StandIn.NewUser();
            var gid = await StandIn.NewGroup(user.uid, "家");
            await StandIn.NewGroup(user.uid, "办公室");
            var gateway = await StandIn.NewDevice(user.uid, gid);
            var camera = await StandIn.NewDevice(user.uid, gid, DeviceType.TYPE_EZVIZ_IPC);
            await StandIn.NewHardware(gateway, "灯", HardwareType.RELAY, HardwareType.SUB_TYPE_RELAY_TRIGGER);
            await StandIn.NewHardware(gateway, "温度", HardwareType.DIGITAL_VALUE, 0);
            var rep = await UserDataApi.LoadData(user.uid);
            Assert.True(rep.isSuccessful());
            // LoadData stores the very list it returns in the static UserDataApi.GroupList; it is
            // the same object, not a copy.
            Assert.Same(rep.data, UserDataApi.GroupList);
            // Both groups are owned by the user, so load returns both, including the empty "办公室"
            // group.
            Assert.Equal(2, UserDataApi.GroupList.Count);
            var group = UserDataApi.GroupList.Single(g => g.gid == gid);
            // The owner of a group always gets auth 0xFFFF from load, even without a member row.
            Assert.Equal(0xFFFF, group.auth);
            Assert.Equal(new[] { gateway, camera }, group.deviceList.Select(d => d.id));
            // Of the two devices, only the one added as TYPE_EZVIZ_IPC shows up in
            // EzvizDeviceList.
            Assert.Equal(new[] { camera }, group.EzvizDeviceList.Select(d => d.devId));
            // Neither hardware has an "order" field, so load sorts both as 0 and the stable
            // OrderBy keeps insertion order. The digital value has no subtype text, so its third
            // item is null.
            Assert.Equal(new[] { ("灯", "继电器", "点动继电器"), ("温度", "模拟量", null) }, group.hwList.Select(h => (h.name, h.type1, h.subType1)));
            // Load writes the owning device's mac and name onto each hardware row.
            Assert.Equal(group.deviceList[0].mac, group.hwList[0].mac);
            Assert.Equal("网关", group.hwList[0].devname);
        }

        [Fact]
        public async Task DevicesAreAddedUpdatedAndDeleted()
        {
            var user = await StandIn.NewUser();
            var gid = await StandIn.NewGroup(user.uid);
            // The gid is new for every run, so this mac is unique. That makes the second add with
            // the same mac the only duplicate.
            var first = await DeviceApi.AddDeviceAsync(new AddDevice { uid = user.uid, gid = gid, type = 1, mac = "AA:01:" + gid, name = "一号" });
            var second = await StandIn.NewDevice(user.uid, gid);
            var again = await DeviceApi.AddDeviceAsync(new AddDevice { uid = user.uid, gid = gid, type = 1, mac = "AA:01:" + gid, name = "重复" });
            // The cloud refuses a mac that is already present, so the duplicate gets result -1.
            Assert.Equal(-1, again.result);
            // Update merges only the given fields into the stored row, so the type and mac of the
            // second device stay as they were.
            Assert.True((await DeviceApi.UpdateDeviceAsync(new UpdateDevice { id = second, gid = gid, name = "二号", model = "X2" })).isSuccessful());
            Assert.True((await DeviceApi.DeleteDeviceAsync(new { id = StandIn.Id(first.data) })).isSuccessful());
            var device = (await UserDataApi.LoadData(user.uid)).data.Single().deviceList.Single();
            Assert.Equal((second, "二号", "X2"), (device.id, device.name, device.model));
        }

        // HwSortAsync sets the order that load gives
        [Fact]
        public async Task HardwareIsAddedUpdatedDeletedAndOrdered()
        {
            var user = await StandIn.NewUser();
            var gid = await StandIn.NewGroup(user.uid);
            var devId = await StandIn.NewDevice(user.uid, gid);
            var a = await StandIn.NewHardware(devId, "A");
            var b = await StandIn.NewHardware(devId, "B");
            var c = await StandIn.NewHardware(devId, "C");
            Assert.True((await HardwareApi.UpdateHardwareAsync(new UpdateHardware { id = b, name = "B2", type = 1, subType = 1 })).isSuccessful());
            Assert.True((await HardwareApi.DeleteHardwareAsync(new { id = a })).isSuccessful());
            // order_hardware sets each listed id's order to its list position, so C gets 0 and B
            // gets 1. Load then lists C before B2. A was deleted, so it is absent.
            Assert.True((await HardwareApi.HwSortAsync(new HwSortModel { gid = gid, orderList = new() { c, b } })).isSuccessful());
            var hwList = (await UserDataApi.LoadData(user.uid)).data.Single().hwList;
            Assert.Equal(new[] { "C", "B2" }, hwList.Select(h => h.name));
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using RenmeRen.bean;
using RenmeRen.bean.request;
using RenmeRen.Model;
using Xunit;

namespace RenmeRen.Tests
{
    public class CommandTests
    {
        /// <summary>
        /// Single works on both lists because a new user owns exactly one group with one hardware.
        /// The hardware comes from the load call because load copies the device's mac and name onto
        /// each hardware row.
        /// </summary>
        static async Task<(User user, Hardware hw)> UserWithHardware()
        {
            var user = await StandIn.NewUser();
            var devId = await StandIn.NewDevice(user.uid, await StandIn.NewGroup(user.uid));
            await StandIn.NewHardware(devId, "水泵");
            return (user, (await UserDataApi.LoadData(user.uid)).data.Single().hwList.Single());
        }

        // The three ways to command hardware reach the cloud and are kept in the control history
        [Fact]
        public async Task CommandsAreSentAndKept()
        {
            var (user, hw) = await UserWithHardware();
            Assert.True((await DeviceApi.SendCommand(new SendCmdParams(user.uid, hw, 1))).isSuccessful());
            Assert.True((await DeviceApi.SendCommand(new { user.uid, hwId = hw.id, value = 0 })).isSuccessful());
            Assert.True((await DeviceApi.Control(new ControlParams(user.uid, hw.id, ControlParams.ActionType.STOP))).isSuccessful());
            // No hardware has this id, so the cloud's Command answers with result -1 and writes no
            // control row. That is why the history below has three rows, not four.
            Assert.Equal(-1, (await DeviceApi.SendCommand(new { user.uid, hwId = hw.id + 1000, value = 1 })).result);
            var rows = (await HistoryApi.GetControlHistoryAsync(new { hwId = hw.id })).data;
            // Rows are numbered from 1 in the order they were stored. Each action is the command's
            // value, so value 1 gives 1 and value 0 gives 0, and the STOP control arrives as 2.
            Assert.Equal(new[] { (1, 1), (2, 0), (3, 2) }, rows.Select(r => (r.index, r.action)));
            // "网关" is the device name StandIn.NewDevice always gives, and "水泵" is the hardware
            // name set above.
            Assert.All(rows, r => Assert.Equal((user.name, user.tel, "水泵", "网关", hw.mac), (r.userName, r.tel, r.hwName, r.devName, r.mac)));
        }

        [Fact]
        public async Task RawDataIsEchoed()
        {
            var (_, hw) = await UserWithHardware();
            var rep = await SendRawApi.SendRawAsync(new { hw.devId, data = "AA0102FF" });
            Assert.True(rep.isSuccessful());
            Assert.Equal("AA0102FF", rep.data);
            Assert.Equal(-1, (await SendRawApi.SendRawAsync(new { devId = hw.devId + 1000, data = "00" })).result);
        }

        // A value that meets a trigger's condition fires it, one that does not fires none
        [Fact]
        public async Task HistoryKeepsTriggersFiredAndDataReported()
        {
            var (user, hw) = await UserWithHardware();
            var trigger = await TriggerApi.AddTirggerAsync(new AddTrigger { hwId = hw.id, title = "过热", condition = ">=", value = 30, alertEnabled = 1 });
            // The trigger's condition is >= 30, so 35 fires it and 20 does not. Exactly one fired
            // row results, which is why Single is used.
            await DeviceApi.SendCommand(new { user.uid, hwId = hw.id, value = 35 });
            await DeviceApi.SendCommand(new { user.uid, hwId = hw.id, value = 20 });
            var fired = (await HistoryApi.GetTriggerHistoryAsync(new { hwId = hw.id })).data.Single();
            // The cloud stores hwValue and triggerValue as parsed doubles, so the expected values
            // are 35.0 and 30.0.
            Assert.Equal((StandIn.Id(trigger.data), "过热", 35.0, 30.0), (fired.triggerId, fired.title, fired.hwValue, fired.triggerValue));
            var data = ((JArray)(await HistoryApi.GetdataHistoryAsync(new { hwId = hw.id })).data).ToObject<List<DataHistory>>();
            // Every command adds a data row, fired or not, and keeps the value as a string, in the
            // order the commands were sent.
            Assert.Equal(new[] { "35", "20" }, data.Select(d => d.value));
        }
    }
}

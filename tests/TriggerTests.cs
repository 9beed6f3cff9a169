using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenmeRen.bean;
using RenmeRen.Model;
using Xunit;

namespace RenmeRen.Tests
{
    public class TriggerTests
    {
        // A task's cron, added as AddTask.cron, lists with its text
        [Fact]
        public async Task TasksAreListedAddedUpdatedAndDeleted()
        {
            var user = await StandIn.NewUser();
            var gid = await StandIn.NewGroup(user.uid);
            var morning = StandIn.Id((await TimeApi.AddTaskAsync(new AddTask { enabled = 1, gid = gid, title = "开灯", cron = "0 30 8 ? * 2,4" })).data);
            var evening = StandIn.Id((await TimeApi.AddTaskAsync(new AddTask { enabled = 1, gid = gid, title = "关灯", cron = "0 0 22 * * ?" })).data);
            // This cron has five fields, and the cloud refuses any cron that does not have exactly
            // six, so the add returns -1.
            Assert.Equal(-1, (await TimeApi.AddTaskAsync(new AddTask { gid = gid, title = "坏", cron = "0 0 22 * *" })).result);
            Assert.True((await TimeApi.UpdateTaskAsync(new UpdateTask { id = evening, enabled = 0, gid = gid, title = "关灯", cron = "0 0 23 * * ?" })).isSuccessful());
            var tasks = (await TimeApi.GetTimeAsync(gid)).data;
            // Tasks come back in the order they were added. The first one's cron matches the one
            // in ModelTests, so it gives the same text.
            Assert.Equal(new[] { ("开灯", "每月 周1周3 8时 30分 0秒 ", "已启用"), ("关灯", "每月 每日 23时 0分 0秒 ", "未启用") },
                tasks.Select(t => (t.title, t.TimeValue, t.TextEnabled)));
            Assert.True((await TimeApi.DeleteTaskAsync(new { id = morning })).isSuccessful());
            Assert.Equal(new[] { evening }, (await TimeApi.GetTimeAsync(gid)).data.Select(t => t.id));
        }

        [Fact]
        public async Task TriggersAreListedByDevicesAddedUpdatedAndDeleted()
        {
            var user = await StandIn.NewUser();
            var gid = await StandIn.NewGroup(user.uid);
            var first = await StandIn.NewDevice(user.uid, gid);
            var second = await StandIn.NewDevice(user.uid, gid);
            var heat = await StandIn.NewHardware(first, "温度", HardwareType.DIGITAL_VALUE, 0);
            var door = await StandIn.NewHardware(second, "门磁", HardwareType.RELAY_STATE, 0);
            var hot = StandIn.Id((await TriggerApi.AddTirggerAsync(new AddTrigger { hwId = heat, title = "过热", condition = ">", value = 30, alertEnabled = 1 })).data);
            var open = StandIn.Id((await TriggerApi.AddTirggerAsync(new AddTrigger { hwId = door, title = "门开", condition = "=", value = 1 })).data);
            Assert.True((await TriggerApi.UpdateTirggerAsync(new UpdateTrigger { id = hot, hwId = heat, title = "过热", condition = ">", value = 35, alertEnabled = 0 })).isSuccessful());
            // The cloud takes the body as a list of device ids and keeps each trigger whose
            // hardware belongs to one of them.
            var triggers = (await TriggerApi.GetTriggerAsync(new List<int> { first, second })).data;
            // The trigger value arrives as a string and is parsed with the invariant culture.
            // Updating hot to 35 replaced its stored 30.
            Assert.Equal(new[] { (hot, "温度", first, 35f, "未启用"), (open, "门磁", second, 1f, "未启用") },
                triggers.Select(t => (t.id, t.hwName, t.devId, float.Parse(t.value, System.Globalization.CultureInfo.InvariantCulture), t.TextEnabled)));
            Assert.All(triggers, t => Assert.Equal("网关", t.devName));
            Assert.True((await TriggerApi.DeleteTirggerAsync(new { id = open })).isSuccessful());
            // After the delete, the second device has no triggers left.
            Assert.Empty((await TriggerApi.GetTriggerAsync(new List<int> { second })).data);
        }

        [Fact]
        public async Task ActionsAreListedAddedUpdatedAndDeleted()
        {
            var user = await StandIn.NewUser();
            var devId = await StandIn.NewDevice(user.uid, await StandIn.NewGroup(user.uid));
            var fan = await StandIn.NewHardware(devId, "风扇");
            var light = await StandIn.NewHardware(devId, "灯", HardwareType.RELAY, HardwareType.SUB_TYPE_RELAY_DELAY);
            var trigger = StandIn.Id((await TriggerApi.AddTirggerAsync(new AddTrigger { hwId = fan, title = "过热", condition = ">", value = 30 })).data);
            var on = StandIn.Id((await TriggerApi.AddActionAsync(new { triggerId = trigger, hwId = fan, action = 1, enabled = 1, mode = 0 })).data);
            var off = StandIn.Id((await TriggerApi.AddActionAsync(new { triggerId = trigger, hwId = light, action = 1, enabled = 1, mode = 1 })).data);
            // An action must name existing hardware, so this hwId fails with -1.
            Assert.Equal(-1, (await TriggerApi.AddActionAsync(new { triggerId = trigger, hwId = light + 1000, action = 1 })).result);
            // Update merges only id, action and enabled, so hwId, triggerId and mode stay as they
            // were added.
            Assert.True((await TriggerApi.UpdateActionAsync(new { id = off, action = 0, enabled = 0 })).isSuccessful());
            var actions = (await TriggerApi.GetActionAsync(new { triggerId = trigger })).data;
            Assert.Equal(new[] { (on, "风扇", "打开", "已启用", "满足条件即执行"), (off, "灯", "关闭", "未启用", "仅条件变为满足时执行") },
                actions.Select(a => (a.id, a.hwName, a.TextAction, a.TextEnable, a.TextMode)));
            // subType, devId and devName are not stored on the action. The cloud fills them from
            // its hardware and device each time the action is listed.
            Assert.Equal((HardwareType.SUB_TYPE_RELAY_DELAY, devId, "网关"), (actions[1].subType, actions[1].devId, actions[1].devName));
            Assert.True((await TriggerApi.DeleteActionAsync(new { id = on })).isSuccessful());
            Assert.Single((await TriggerApi.GetActionAsync(new { triggerId = trigger })).data);
        }
    }
}

// Signs up, adds a group with a device and two pieces of hardware, then loads and prints them.
// Run it against the stand-in: IOT_BASE_URL=http://127.0.0.1:5080 dotnet run --project example
using System;
using RenmeRen;
using RenmeRen.bean;
using RenmeRen.Model;
using Newtonsoft.Json.Linq;

// Passes ids from call to call: the uid from login, the gid from the group reply and the device id
// from the device reply, while Check ends the run at the first failed reply. At 14:03:27.45 the
// number is 13914032745, eleven digits.
var tel = "139" + DateTime.Now.ToString("HHmmssff");
var code = (string)(await UserApi.GetSmsCode(tel)).data;
Check(await UserApi.SignUp(tel, "secret", code, "示例用户"));
var login = await UserApi.LoginAsync(tel, "secret");
Check(login);
var uid = login.data.uid;

var group = await GroupApi.AddGroupAsync(new AddGroup { uid = uid, name = "我的家" });
Check(group);
// The gid is read from the untyped group reply, and the mac reuses the phone number so it changes
// with each run.
var device = await DeviceApi.AddDeviceAsync(new AddDevice { uid = uid, gid = (int)((JObject)group.data)["gid"], type = DeviceType.TYPE_WIFI, mac = "EX:" + tel, name = "客厅网关" });
Check(device);
var devId = (int)((JObject)device.data)["id"];
Check(await HardwareApi.AddHardwareAsync(new AddHardware { devId = devId, name = "吊灯", type = HardwareType.RELAY, subType = HardwareType.SUB_TYPE_RELAY_COMMON, addr = "1" }));
Check(await HardwareApi.AddHardwareAsync(new AddHardware { devId = devId, name = "温度", type = HardwareType.DIGITAL_VALUE, addr = "2", unit = "℃" }));

// LoadData fills the static UserDataApi.GroupList that the loop below reads, so it must run first.
Check(await UserDataApi.LoadData(uid));
foreach (var g in UserDataApi.GroupList)
{
    Console.WriteLine($"分组 {g.gid} {g.name}");
    foreach (var d in g.deviceList)
        Console.WriteLine($"  设备 {d.id} {d.name} {d.mac}");
    foreach (var h in g.hwList)
        Console.WriteLine($"  硬件 {h.id} {h.name} {h.type1} ({h.devname})");
}

// Throws with the server's message when a reply reports failure.
static void Check<T>(ApiResponse<T> rep)
{
    if (!rep.isSuccessful())
        throw new Exception("调用失败: " + rep.message);
}

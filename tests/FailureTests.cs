using System.Threading.Tasks;
using Flurl.Http.Testing;
using RenmeRen.bean;
using RenmeRen.Model;
using Xunit;

namespace RenmeRen.Tests
{
    public class FailureTests
    {
        /// <summary>
        /// A failed response must carry result -1, a non-empty message and the caught exception.
        /// </summary>
        static void Failed(int result, string message, System.Exception e)
        {
            Assert.Equal(-1, result);
            Assert.False(string.IsNullOrEmpty(message));
            Assert.NotNull(e);
        }

        // Every API class's catch turns a failed call into result -1 with message and e
        [Fact]
        public async Task FailedCallsComeBackAsMinusOne()
        {
            using (var http = new HttpTest())
            {
                // One response setting is enough: HttpTest repeats the last queued response for
                // every later request.
                http.RespondWith("down", 500);
                var login = await UserApi.LoginAsync("13800000000", "pw");
                Failed(login.result, login.message, login.e);
                var load = await UserDataApi.LoadData(1);
                Failed(load.result, load.message, load.e);
                var group = await GroupApi.GetGroupAuthAsync(1);
                Failed(group.result, group.message, group.e);
                var device = await DeviceApi.DeleteDeviceAsync(new { id = 1 });
                Failed(device.result, device.message, device.e);
                var hardware = await HardwareApi.HwSortAsync(new HwSortModel());
                Failed(hardware.result, hardware.message, hardware.e);
                var raw = await SendRawApi.SendRawAsync(new { devId = 1 });
                Failed(raw.result, raw.message, raw.e);
                var history = await HistoryApi.GetdataHistoryAsync(new { });
                Failed(history.result, history.message, history.e);
                var time = await TimeApi.GetTimeAsync(1);
                Failed(time.result, time.message, time.e);
                // The argument values do not matter here, since every request fails before any
                // server sees it.
                var trigger = await TriggerApi.GetTriggerAsync(new System.Collections.Generic.List<int> { 1 });
                Failed(trigger.result, trigger.message, trigger.e);
                var version = await AppManageApi.GetLatestVersion("p");
                Failed(version.result, version.message, version.e);
                var accounts = await EzvizApi.GetEzvizAppcountAsync(1);
                Failed(accounts.result, accounts.message, accounts.e);
                var token = await EzvizApi.GetEzvizTokenAsync(new { appKey = "k" });
                // The Ezviz token response names its fields code and msg instead of result and
                // message, so those are passed here.
                Failed(token.code, token.msg, token.e);
            }
        }
    }
}

using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using RenmeRen.bean;
using RenmeRen.Model;
using Xunit;

// UserDataApi.GroupList is one static list for the whole program, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenmeRen.Tests
{
    /// <summary>Starts stubs/IotCloud in this process and points the library at it before any test runs.</summary>
    static class StandIn
    {
        [ModuleInitializer]
        internal static void Start()
        {
            // Port 0 lets the system pick a free port. The listener is stopped at once so that the
            // cloud can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var root = "http://127.0.0.1:" + port;
            // Both base URLs must be set before the library's API classes first read them, which
            // is why this runs as a module initializer.
            Environment.SetEnvironmentVariable("IOT_BASE_URL", root);
            Environment.SetEnvironmentVariable("EZVIZ_BASE_URL", root);
            var cloud = Assembly.Load("IotCloud").EntryPoint;
            new Thread(() => cloud.Invoke(null, new object[] { new[] { "--urls", root } })) { IsBackground = true }.Start();
            // The loop polls until the cloud accepts a connection, 100 ms apart. After 300 failed
            // tries the SocketException is no longer caught and start-up fails.
            for (var tries = 0; ; tries++)
            {
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) when (tries < 300) { Thread.Sleep(100); }
            }
        }

        /// <summary>
        /// This counter is shared by all tests in the run and is only changed through Interlocked.
        /// </summary>
        static int count;

        /// <summary>A tel that no other test uses.</summary>
        public static string NewTel() => "138" + Interlocked.Increment(ref count).ToString("D8");

        /// <summary>Signs up a new user through UserApi and logs in.</summary>
        public static async Task<User> NewUser(string password = "secret")
        {
            var tel = NewTel();
            var code = (string)(await UserApi.GetSmsCode(tel)).data;
            Assert.True((await UserApi.SignUp(tel, password, code, "用户" + tel)).isSuccessful());
            return (await UserApi.LoginAsync(tel, password)).data;
        }

        public static async Task<int> NewGroup(int uid, string name = "家")
            => Id((await GroupApi.AddGroupAsync(new AddGroup { uid = uid, name = name })).data, "gid");

        public static async Task<int> NewDevice(int uid, int gid, int type = 1)
            => Id((await DeviceApi.AddDeviceAsync(new AddDevice { uid = uid, gid = gid, type = type, mac = Guid.NewGuid().ToString("N"), name = "网关" })).data);

        public static async Task<int> NewHardware(int devId, string name, int type = HardwareType.RELAY, int subType = HardwareType.SUB_TYPE_RELAY_COMMON)
            => Id((await HardwareApi.AddHardwareAsync(new AddHardware { devId = devId, name = name, type = type, subType = subType, addr = "1" })).data);

        /// <summary>
        /// Add answers come back as JObject data. Groups are keyed by "gid" and all other rows by
        /// "id".
        /// </summary>
        public static int Id(object data, string key = "id") => (int)((JObject)data)[key];
    }
}

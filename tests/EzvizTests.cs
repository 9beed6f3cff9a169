using System;
using System.Linq;
using System.Threading.Tasks;
using RenmeRen.Model;
using Xunit;

namespace RenmeRen.Tests
{
    public class EzvizTests
    {
        [Fact]
        public async Task LatestVersionOfKnownProduct()
        {
            var rep = await AppManageApi.GetLatestVersion("iotcloud");
            Assert.True(rep.isSuccessful());
            Assert.Equal((12, "1.2.0"), (rep.data.VersionCode, rep.data.VersionName));
            Assert.Equal(-1, (await AppManageApi.GetLatestVersion("nosuchapp")).result);
        }

        [Fact]
        public async Task AccountsAreListedPerGroupAddedAndDeleted()
        {
            var user = await StandIn.NewUser();
            var gid = await StandIn.NewGroup(user.uid);
            var other = await StandIn.NewGroup(user.uid);
            var first = await EzvizApi.AddEzvizAccountAsync(new AddEzviz { gid = gid, platform = "ezviz", appid = "app1", secret = "s1", alias = "前门" });
            await EzvizApi.AddEzvizAccountAsync(new AddEzviz { gid = gid, platform = "ezviz", appid = "app2", secret = "s2", alias = "后门" });
            await EzvizApi.AddEzvizAccountAsync(new AddEzviz { gid = other, platform = "ezviz", appid = "app3", secret = "s3" });
            // Listing filters by gid, so the account added to the other group is left out, and the
            // rest keep their insertion order.
            Assert.Equal(new[] { "app1", "app2" }, (await EzvizApi.GetEzvizAppcountAsync(gid)).data.Select(a => a.appid));
            Assert.True((await EzvizApi.DeleteEzvizAccountAsync(new { id = StandIn.Id(first.data) })).isSuccessful());
            Assert.Equal(new[] { "后门" }, (await EzvizApi.GetEzvizAppcountAsync(gid)).data.Select(a => a.alias));
        }

        // The Ezviz platform's token (its key and secret sent as a form) and the cloud's
        [Fact]
        public async Task TokensFromEzvizAndTheCloud()
        {
            var ezviz = await EzvizApi.GetEzvizTokenAsync(new { appKey = "key", appSecret = "secret" });
            Assert.True(ezviz.isSuccessful());
            Assert.False(string.IsNullOrEmpty(ezviz.data.accessToken));
            var refused = await EzvizApi.GetEzvizTokenAsync(new { appKey = "", appSecret = "secret" });
            Assert.False(refused.isSuccessful());
            Assert.False(string.IsNullOrEmpty(refused.msg));
            var cloud = await DeviceApi.GetEzvizAccessToken();
            Assert.True(cloud.isSuccessful());
            Assert.False(string.IsNullOrEmpty(cloud.data.accessToken));
            // The cloud's token expires seven days ahead, in Unix milliseconds, so a six-day bound
            // leaves a day of slack.
            Assert.True(cloud.data.expireTime > DateTimeOffset.UtcNow.AddDays(6).ToUnixTimeMilliseconds());
        }
    }
}

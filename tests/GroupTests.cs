using System.Linq;
using System.Threading.Tasks;
using RenmeRen.Model;
using Xunit;

namespace RenmeRen.Tests
{
    public class GroupTests
    {
        [Fact]
        public async Task GroupsAreAddedRenamedAndDeleted()
        {
            var user = await StandIn.NewUser();
            var home = await StandIn.NewGroup(user.uid, "家");
            var office = await StandIn.NewGroup(user.uid, "办公室");
            Assert.True((await GroupApi.UpdateGroupAsync(new UpdateGroup { uid = user.uid, gid = office, name = "工厂" })).isSuccessful());
            // DeleteDeviceAsync, given a gid, deletes the group. That is why only the renamed
            // office group is left below.
            Assert.True((await GroupApi.DeleteDeviceAsync(new { gid = home })).isSuccessful());
            var groups = (await UserDataApi.LoadData(user.uid)).data;
            Assert.Equal(new[] { "工厂" }, groups.Select(g => g.name));
            // The group is already gone, so a second delete finds no row and gets -1.
            Assert.Equal(-1, (await GroupApi.DeleteDeviceAsync(new { gid = home })).result);
        }

        [Fact]
        public async Task MembersAreListedAddedRemovedAndMadeOwner()
        {
            var owner = await StandIn.NewUser();
            var member = await StandIn.NewUser();
            var gid = await StandIn.NewGroup(owner.uid);
            // The cloud only adds members whose phone belongs to a registered user, and a new tel
            // has none.
            Assert.Equal(-1, (await GroupApi.GroupAddAuth(new { gid, phone = StandIn.NewTel(), auth = 1 })).result);
            Assert.True((await GroupApi.GroupAddAuth(new { gid, phone = member.tel, auth = 1 })).isSuccessful());
            var list = (await GroupApi.GetGroupAuthAsync(gid)).data;
            // The owner always comes first with auth 0xFFFF, built from the group itself. Member
            // rows follow with their stored auth.
            Assert.Equal(new[] { (owner.uid, 0xFFFF, owner.tel), (member.uid, 1, member.tel) }, list.Select(a => (a.uid, a.auth, a.phone)));
            Assert.True((await GroupApi.GroupDeleteAuth(new { gid, member.uid })).isSuccessful());
            Assert.Single((await GroupApi.GetGroupAuthAsync(gid)).data);
            Assert.True((await GroupApi.GroupAddOwner(new { gid, member.uid })).isSuccessful());
            // Changing the owner removes the new owner's member row, and the old owner is not
            // added back as a member, so only one row is left.
            var now = (await GroupApi.GetGroupAuthAsync(gid)).data.Single();
            Assert.Equal((member.uid, 0xFFFF), (now.uid, now.auth));
        }
    }
}

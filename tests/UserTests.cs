/*
 * Runs the user API end to end as async xUnit facts: requesting an SMS code, signing up with it,
 * logging in, and resetting a password. Each test starts from a fresh phone number or user, so no
 * test depends on another's data. A result of -1 is the failure value the assertions expect for a
 * wrong code or password.
 */
using System.Threading.Tasks;
using Xunit;

namespace RenmeRen.Tests
{
    public class UserTests
    {
        [Fact]
        public async Task SmsCodeIsSixDigits()
        {
            var rep = await UserApi.GetSmsCode(StandIn.NewTel());
            Assert.True(rep.isSuccessful());
            Assert.Matches("^[0-9]{6}$", (string)rep.data);
        }

        [Fact]
        public async Task SignUpNeedsTheCodeSent()
        {
            var tel = StandIn.NewTel();
            var code = (string)(await UserApi.GetSmsCode(tel)).data;
            // Picks a code that cannot match the one sent. If the real code is 111111, 222222 is
            // used; otherwise 111111 is used.
            var wrong = await UserApi.SignUp(tel, "pw", code == "111111" ? "222222" : "111111", "张三");
            Assert.Equal(-1, wrong.result);
            Assert.False(string.IsNullOrEmpty(wrong.message));
            // The correct code must still work after one failed attempt on the same number.
            Assert.True((await UserApi.SignUp(tel, "pw", code, "张三")).isSuccessful());
        }

        [Fact]
        public async Task LoginGivesUserAndToken()
        {
            var user = await StandIn.NewUser("right");
            Assert.Equal(-1, (await UserApi.LoginAsync(user.tel, "wrong")).result);
            var rep = await UserApi.LoginAsync(user.tel, "right");
            Assert.True(rep.isSuccessful());
            Assert.Equal(user.uid, rep.data.uid);
            // The expected name is the fixed prefix followed by the phone number.
            Assert.Equal("用户" + user.tel, rep.data.name);
            Assert.False(string.IsNullOrEmpty(rep.data.token));
            // The login response must not carry the password back.
            Assert.Null(rep.data.password);
        }

        [Fact]
        public async Task ResetPasswordChangesIt()
        {
            var user = await StandIn.NewUser("old");
            var code = (string)(await UserApi.GetSmsCode(user.tel)).data;
            Assert.True((await UserApi.ResetPassword(user.tel, "new", code)).isSuccessful());
            // Once the reset succeeds, the old password must be rejected.
            Assert.Equal(-1, (await UserApi.LoginAsync(user.tel, "old")).result);
            Assert.True((await UserApi.LoginAsync(user.tel, "new")).isSuccessful());
        }
    }
}

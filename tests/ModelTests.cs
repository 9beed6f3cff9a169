/*
 * Checks the text PelvodorTime.TimeValue builds from six-field crons, and that a three-field cron
 * gives an empty string.
 */
using RenmeRen.bean;
using Xunit;

namespace RenmeRen.Tests
{
    public class ModelTests
    {
        [Fact]
        public void CronIsShownAsText()
        {
            Assert.Equal("每月 周1周3 8时 30分 0秒 ", new PelvodorTime { cron = "0 30 8 ? * 2,4" }.TimeValue);
            Assert.Equal("每月 15日 每时 0分 0秒 ", new PelvodorTime { cron = "0 0 * 15 * ?" }.TimeValue);
            Assert.Equal("", new PelvodorTime { cron = "0 30 8" }.TimeValue);
        }
    }
}

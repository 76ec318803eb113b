/*
 * Checks the enum helpers of VelteVik.Common against a small enum that has one Display attribute,
 * and checks which kind of thread LongRunningTask runs work on.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using VelteVik.Common;
using Xunit;

namespace LorneRo.Tests.Common
{
    public class ExtensionsTests
    {
        public enum Status
        {
            None,
            [Display("Not Submitted", Description = "Not Submitted for Approval")]
            NotSubmitted,
            Approved,
        }

        [Fact]
        public void ToDisplayStringUsesTheDisplayNameElseTheEnumName()
        {
            Assert.Equal("Not Submitted", Status.NotSubmitted.ToDisplayString());
            Assert.Equal("Not Submitted for Approval", Status.NotSubmitted.ToDisplayDescription());
            Assert.Equal("Approved", Status.Approved.ToDisplayString());
        }

        [Fact]
        public void ToEnumMatchesNameOrDisplayNameElseGivesTheDefault()
        {
            // Name matching ignores case here, since "approved" finds Approved; the display name
            // "Not Submitted" matches too.
            Assert.Equal(Status.Approved, "approved".ToEnum<Status>());
            Assert.Equal(Status.NotSubmitted, "Not Submitted".ToEnum<Status>());
            // When a default is given, both an unknown name and null give that default; without
            // one, an unknown name throws exactly Exception.
            Assert.Equal(Status.None, "Rejected".ToEnum(Status.None));
            Assert.Equal(Status.Approved, ((string)null).ToEnum(Status.Approved));
            Assert.Throws<Exception>(() => "Rejected".ToEnum<Status>());
        }

        [Fact]
        public async Task LongRunningTaskRunsOnItsOwnThreadUnlessReverted()
        {
            try
            {
                // RevertToNormalTask is static, so the finally restores it for other tests. When
                // it is false the work runs off the thread pool, and when it is true the work runs
                // on it.
                LongRunningTask.RevertToNormalTask = false;
                Assert.False(await LongRunningTask.Run(() => Thread.CurrentThread.IsThreadPoolThread));
                var ran = false;
                // The same check for the overload that takes an Action.
                await LongRunningTask.Run(() => { ran = Thread.CurrentThread.IsThreadPoolThread == false; });
                Assert.True(ran);

                LongRunningTask.RevertToNormalTask = true;
                Assert.True(await LongRunningTask.Run(() => Thread.CurrentThread.IsThreadPoolThread));
            }
            finally
            {
                LongRunningTask.RevertToNormalTask = false;
            }
        }
    }
}

/*
 * Exercises DelegateCommand in three ways. Its condition is read on each CanExecute. A task passed
 * in at construction counts as a run already under way. With the static AllowAsync switched off,
 * Execute waits for an asynchronous action to finish before it returns.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LorneRo.Shared.ViewModel;
using Xunit;

namespace LorneRo.Tests.ViewModel
{
    public class DelegateCommandTests
    {
        [Fact]
        public void CommandRunsOnlyWhenItsConditionHolds()
        {
            var allowed = false;
            var runs = 0;
            // The condition is a lambda read on each call, so flipping allowed changes CanExecute
            // without raising any event.
            var command = new DelegateCommand(() => allowed, () => { runs++; });

            Assert.False(command.CanExecute(null));
            allowed = true;
            Assert.True(command.CanExecute(null));
            command.Execute(null);
            Assert.Equal(1, runs);
            Assert.False(command.IsExecuting);
        }

        [Fact]
        public void CommandWithADownloadAlreadyRunningWaitsForIt()
        {
            // as the punch-list and drawing Download commands are made when a download is under way
            var download = new TaskCompletionSource<byte[]>();
            // The third argument is a task already running; it never completes here, so the
            // command stays executing for the whole test.
            var command = new DelegateCommand(() => true, () => download.Task, download.Task);
            var changes = 0;
            command.CanExecuteChanged += (sender, args) => changes++;

            Assert.True(command.IsExecuting);
            Assert.False(command.CanExecute(null));

            // One call raises CanExecuteChanged exactly once.
            command.InvokeCanExecuteChanged();
            Assert.Equal(1, changes);
        }

        [Fact]
        public void WithoutAsyncTheCommandFinishesItsTaskBeforeReturning()
        {
            var steps = new List<string>();
            var command = new DelegateCommand(() => true, async () =>
            {
                // The delay keeps the action from finishing synchronously, so "saved" landing
                // before "returned" shows that Execute waited for it.
                await Task.Delay(20);
                steps.Add("saved");
            });

            // AllowAsync is static, so it is set back in finally to keep the other tests
            // unaffected.
            DelegateCommand.AllowAsync = false;
            try
            {
                Assert.True(command.IsAsync);
                command.Execute(null);
                steps.Add("returned");
            }
            finally
            {
                DelegateCommand.AllowAsync = true;
            }

            Assert.Equal(new[] { "saved", "returned" }, steps);
            Assert.False(command.IsExecuting);
            Assert.True(command.CanExecute(null));
        }
    }
}

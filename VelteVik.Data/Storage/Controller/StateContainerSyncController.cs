/*
 * Runs Synchronize on state containers in the background, either for all current containers or
 * only for those with unsubmitted transactions, on separate timers or on demand. Each kind of run
 * has its own busy flag, so it never overlaps itself, though a full run and an unsubmitted run can
 * overlap each other. Containers are visited in priority order: core first, then the high-priority
 * container, then containers that have had a full sync, then those with more unsubmitted
 * transactions. A full run can also reset containers first and clean up unsubmitted core
 * transactions afterwards.
 */
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace VelteVik.Data.Storage.Controller {
    public class StateContainerSyncController : IDisposable
    {
        private Func<List<StateContainerBase>> _currentStateContainers;
        private Func<StateContainerBase> _highPriorityStateContainer;

        /// <summary>
        /// The two runs share this lock, but it only guards the check-and-set of their separate
        /// flags.
        /// </summary>
        private readonly object _syncLock = new object();

        private bool _syncAll;
        private IDisposable _syncAllInterval;

        private bool _syncUnsubmitted;
        private IDisposable _syncUnsubmittedInterval;

        public StateContainerSyncController(Func<List<StateContainerBase>> currentStateContainers, Func<StateContainerBase> highPriorityStateContainer)
		{
            _currentStateContainers = currentStateContainers;
            _highPriorityStateContainer = highPriorityStateContainer;
		}

		public void SyncAllOnInterval(TimeSpan syncInterval)
		{
			_syncAllInterval?.Dispose();
			// Replaces any earlier timer. Exceptions are logged as warnings so later ticks still
			// fire.
			_syncAllInterval = Observable.Interval(syncInterval).Subscribe(async item => {
				try {
					await SyncAll(false).ConfigureAwait(false);
				} catch (Exception ex) {
					Log.Warning().Submit(ex);
				}
			});
		}

        public Task SyncAll(bool reset)
        {
            return SyncAll(_currentStateContainers(), reset);
        }

        public Task SyncAll(List<StateContainerBase> stateContainers, bool reset, bool force = false)
        {
            // Unless forced, a call made while a full run is active returns a short delay without
            // syncing.
            if (_syncAll && !force)
            {
                return Task.Delay(1);
            }

            return LongRunningTask.Run(() =>
            {
                // A forced call polls every 50 ms until the current run ends. If another run
                // claims the flag first, this call still returns without syncing.
                if(force) {
                    while(_syncAll) {
                        Task.Delay(50).Wait();
                    }
                }

                lock (_syncLock)
                {
                    if(_syncAll) {
                        return;
                    }
                    _syncAll = true;
                }

                try
                {
                    // Descending order on a bool puts true first. The list is snapshotted so that
                    // changes to the container list during the loop don't disturb it.
                    foreach (var stateContainer in stateContainers.OrderByDescending(item => item is CoreStateContainer).ThenByDescending(item => item == _highPriorityStateContainer()).ThenByDescending(item => item.LastFullSync.HasValue).ThenByDescending(item => item.UnsubmittedTransactions.Count).ToList())
                    {
                        // Waits for a container's own in-progress sync, polling every 50 ms,
                        // before resetting it or starting a new sync.
                        while (stateContainer.IsSyncing)
                        {
                            Task.Delay(50).Wait();
                        }
                        if (reset)
                        {
                            // The reset happens before the membership check below, so a container
                            // removed from the current set is still reset but not synchronized.
                            stateContainer.Reset(stateContainer.ServerApi);
                        }

                        // Containers removed or dropped since the snapshot are skipped.
                        if (!_currentStateContainers().Contains(stateContainer) || stateContainer.IsDropped)
                        {
                            continue;
                        }

                        stateContainer.Synchronize();
                    }

                    var coreStateContainer = stateContainers.OfType<CoreStateContainer>().FirstOrDefault();//only one coreStateContainer
                    if (coreStateContainer != null)
                    {
                        var unsubmittedTransaction = coreStateContainer.UnsubmittedTransactions.Values.ToList();
                        if (unsubmittedTransaction.Count > 0)
                        {
                            // Cleared only when every core transaction has code 1001 and no
                            // project container has any unsubmitted transactions. Example: two
                            // 1001 transactions and project totals of 0 are removed. One other
                            // code, or one project transaction, keeps them all.
                            if (unsubmittedTransaction.All(item => item.ErrorCode == 1001))
                            {
                                if (stateContainers.OfType<ProjectStateContainer>().Sum(item => item.UnsubmittedTransactions.Count) == 0)
                                {
                                    coreStateContainer.RemoveUnsubmittedTransactions(unsubmittedTransaction);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    _syncAll = false;
                }
            });
        }

		public void SyncUnsubmittedOnInterval(TimeSpan syncUnsubmittedInterval)
		{
            _syncUnsubmittedInterval?.Dispose();
			_syncUnsubmittedInterval = Observable.Interval(syncUnsubmittedInterval).Subscribe(async item => {
				try {
					await SyncUnsubmitted().ConfigureAwait(false);
				} catch (Exception ex) {
					Log.Warning().Submit(ex);
				}
			});
		}

        public Task SyncUnsubmitted()
        {
            return SyncUnsubmitted(_currentStateContainers());
        }

        public Task SyncUnsubmitted(List<StateContainerBase> stateContainers)
        {
            if (_syncUnsubmitted)
            {
                return Task.Delay(1);
			}

			return LongRunningTask.Run(() =>
            {
                lock (_syncLock)
                {
                    if (_syncUnsubmitted) {
                        return;
                    }
                    _syncUnsubmitted = true;
                }

                try
                {
                    // Only containers with unsubmitted transactions are visited. Unlike a full
                    // run, this run does not wait for a container's sync to finish or reset it.
                    foreach (var stateContainer in stateContainers.Where(item => item.UnsubmittedTransactions.Count > 0).OrderByDescending(item => item is CoreStateContainer).ThenByDescending(item => item == _highPriorityStateContainer()).ThenByDescending(item => item.UnsubmittedTransactions.Count).ToList())
                    {
                        if (!_currentStateContainers().Contains(stateContainer) || stateContainer.IsDropped)
                        {
                            continue;
                        }
                        stateContainer.Synchronize();
                    }
                }
                finally
                {
                    // Cleared in finally, so an exception does not block later runs.
                    _syncUnsubmitted = false;
                }
            });
        }

        /// <summary>
        /// Stops both timers. Runs already in progress keep going.
        /// </summary>
        public void Dispose()
        {
            _syncAllInterval?.Dispose();
            _syncUnsubmittedInterval?.Dispose();
        }
    }
}

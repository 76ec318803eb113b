/*
 * Relays applied, committed data transactions to the JavaScript page in a web view. The notifier
 * registers as a transaction observer on the core state container, and, when built from a project
 * container, on that container too. For each committed transaction it reads id, sequence_number,
 * lock_version and name from the committed JSON. It then calls
 * window.ApeAndroidEnvironment.postTransaction with a small object on the UI thread.
 */
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;
using System.Linq;

namespace LorneRo.Andriod.Views
{
    public class WebViewTransactionNotifier : ITransactionObserver, IDisposableWithDisposed
    {
        private IWebView _webView;

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Chains to the core-container constructor first, so this notifier is registered with both
        /// the core container and the project container.
        /// </summary>
        public WebViewTransactionNotifier(IWebView webView, IProjectStateContainer projectStateContainer) : this(webView, projectStateContainer.CoreStateContainer)
        {
            projectStateContainer.RegisterTransactionObserver(this);
        }

        public WebViewTransactionNotifier(IWebView webView, CoreStateContainer coreStateContainer)
        {
            _webView = webView;

            coreStateContainer.RegisterTransactionObserver(this);
        }

        public void HandleTransactionApplied(StateContainerBase stateContainer, VelteVik.Data.Api.Transaction transaction, List<EntityRoot> associatedEntities)
        {
            // A transaction whose Committed text is empty or whitespace is skipped, so only
            // committed transactions reach the page.
            if (string.IsNullOrWhiteSpace(transaction.Committed))
            {
                return;
            }

            int? id = null, sequence_number = null, lock_version = null;
            string name = null;

            // Only these four properties are read. Any property left out of the JSON stays null in
            // the posted object.
            using (var reader = new JsonTextReader(new StringReader(transaction.Committed)))
            {
                reader.ReadProperties(new Dictionary<string, Action<JsonTextReader>>()
                {
                    { "id", (propReader) => { id = propReader.ReadAsInt32(); } },
                    { "sequence_number", (propReader) => { sequence_number = propReader.ReadAsInt32(); } },
                    { "lock_version", (propReader) => { lock_version = propReader.ReadAsInt32(); } },
                    { "name", (propReader) => { name = propReader.ReadAsString(); } }
                });
            }

            var noteTransaction = HandleTransactionAppliedCreateNotifyTransaction(transaction, id, sequence_number, lock_version, name);

            var js = $"window.ApeAndroidEnvironment.postTransaction({noteTransaction.AsJson(false)});";

            // When the transaction has exactly one entity whose UnsubmittedId differs from the
            // committed id, a second post carries that UnsubmittedId. For example, committed id 42
            // with UnsubmittedId 7 produces two calls, one with id 42 and one with id 7, so a page
            // still holding id 7 is updated as well.
            if (associatedEntities.Count == 1 && associatedEntities.First() is EntityRoot first && first.UnsubmittedId != null && first.UnsubmittedId != id)
            {
                var noteTransaction2 = HandleTransactionAppliedCreateNotifyTransaction(transaction, first.UnsubmittedId, sequence_number, lock_version, name);
                js += $"window.ApeAndroidEnvironment.postTransaction({noteTransaction2.AsJson(false)});";
            }

            // JavaScript is run on the UI thread. If no web view is assigned at that time, the
            // null checks drop the call.
            Container.Get<IApp>().RunOnUi(() => {
                _webView?.AssignedWebView?.EvaluateJavascript(js, null);
            });
        }

        /// <summary>
        /// The property names here become the JSON keys that postTransaction receives.
        /// </summary>
        protected object HandleTransactionAppliedCreateNotifyTransaction(VelteVik.Data.Api.Transaction transaction, int? id, int? sequence_number, int? lock_version, string name)
        {
            return new
            {
                transaction_id = transaction.Id,
                type = transaction.TransactionType,
                id,
                sequence_number,
                lock_version,
                name
            };
        }

        /// <summary>
        /// Only sets IsDisposed.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}

/*
 * Serializes a session-context object to JSON and calls `pushSessionContext` with it on a
 * window-level object in the chat web view, through the injected script runner.
 */
using Newtonsoft.Json;

namespace LorneRo.Shared.ViewModel
{
    public class ApeInsightsChatViewProxy
    {
        private IJavascriptRunner _runner;

        public ApeInsightsChatViewProxy(IJavascriptRunner runner)
        {
            _runner = runner;
        }

        /// <summary>
        /// Proxy method for ApeInsights chat view window proxy 'pushSessionContext' method
        /// </summary>
        public void PushSessionContext(object sessionContext)
        {
            var args = JsonConvert.SerializeObject(sessionContext);
            // The JSON text becomes the JavaScript argument as written, so a null context arrives
            // as `null`.
            _runner.EvaluateJavascript("window.ApeInsightsChatViewProxy.pushSessionContext(" + args + ")");
        }
    }
}

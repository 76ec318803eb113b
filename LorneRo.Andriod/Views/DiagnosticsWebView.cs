/*
 * Builds a diagnostics page as HTML from the LogViewModel, with three action buttons, the app
 * state summary and the log history. Each button writes a console message that starts with
 * "ApeHostNotification:" and holds a JSON object whose type names one of the cases in
 * HandleHostNotification. That method runs the matching action, either through the view model or,
 * for entity regeneration, through the shell's view model on the UI thread. The options menu adds
 * an exit item that navigates the shell frame back, and the page registers no web APIs.
 */
using Android.Views;
using LorneRo.Andriod.Controls;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Common;
using AndroidX.AppCompat.App;
using System.Collections.Generic;
using System.Linq;

namespace LorneRo.Andriod.Views
{
    public class DiagnosticsWebView : WebViewBase<LogViewModel>
    {
        public override int ResourceId
        {
            get
            {
                return 0;
            }
        }

        public DiagnosticsWebView(ViewModelBase viewModel) : base(viewModel)
        {
        }

        protected override string GetBaseUrl()
        {
            return "/diagnostics";
        }

        protected override void GenerateBasePageBody(System.IO.TextWriter container)
        {
            container.Append("<style type=\"text/css\">body{font-family:'Raleway', sans-serif;} h4 { margin: 1em 1em 0 1em; } button { margin-right: 0.5em; } .section { margin: 1em; padding: 0.5em; background-color: #eeeeee; border: 1px solid #505050; overflow-y: auto; } .log-items { font-size: 10px; } </style>");
            container.Append("<h4>Actions</h4><div class=\"section diagnostic-actions\">");
            // The doubled braces in this interpolated string come out as single braces, so the
            // page receives the JavaScript object literal {'type': 'RegenerateEntities'}.
            container.Append($"<button type=\"button\" onclick=\"console.log('ApeHostNotification:' + JSON.stringify({{'type': 'RegenerateEntities'}})); return false;\">Regenerate Entities</button>");
            container.Append($"<button type=\"button\" onclick=\"console.log('ApeHostNotification:' + JSON.stringify({{'type': 'RegenerateDeviceId'}})); return false;\">Regenerate Device Id</button>");
            container.Append($"<button type=\"button\" onclick=\"console.log('ApeHostNotification:' + JSON.stringify({{'type': 'EmailDiagnosticsToSupport'}})); return false;\">Email Diagnostics to Support</button>");
            container.Append("</div>");

            container.Append("<h4>App State</h4><div class=\"section summary\">");
            container.Append($"<pre>{ViewModel.Summary}</pre>");
            container.Append("</div>");

            container.Append("<h4>App Log</h4><div class=\"section log-items\">");
            // Null entries and entries whose ShortDescription is empty or whitespace are skipped,
            // so every row rendered has a visible heading.
            foreach (var item in ViewModel.History.Where(item => !string.IsNullOrWhiteSpace(item?.ShortDescription)).ToList())
            {
                // The first pre toggles its nextSibling between block and none, and the details
                // start hidden. This depends on the two pre elements touching in the format
                // string: any whitespace between them would make nextSibling a text node. Both
                // values are HTML-encoded before they are inserted.
                container.AppendFormat("<div><pre onclick=\"this.nextSibling.style.display=(this.nextSibling.style.display=='block')?'none':'block';\">{0}</pre><pre style=\"margin-left: 1em; display: none;\">{1}</pre></div>", System.Web.HttpUtility.HtmlEncode(item.ShortDescription), System.Web.HttpUtility.HtmlEncode(item.Details));
            }
            container.Append("</div>");
        }

        protected override void CreateOptionsMenu(IMenu menu)
        {
            // The exit item is added before base.CreateOptionsMenu runs and is always shown with
            // its text; tapping it navigates the shell frame back.
            var item = menu.Add("Exit Diagnostics", ApeAndriodApp.SecondaryButtonColor);
            item.SetShowAsAction(ShowAsAction.Always | ShowAsAction.WithText);
            item.SetOnMenuItemClickListener(new OnClickListenerDelegate<IMenuItem>(() =>
            {
                Container.Get<IApp>().NavigateShellFrameBack();
            }));

            base.CreateOptionsMenu(menu);
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            return new List<WebApiBase> { };
        }

        public override void HandleHostNotification(string type, Dictionary<string, object> data)
        {
            // The base handling runs first. Types with no case below are ignored here.
            base.HandleHostNotification(type, data);

            switch (type)
            {
                case "RegenerateEntities":
                    {
                        var app = Container.Get<IApp>();
                        // Regeneration is queued onto the UI thread and awaits the shell's view
                        // model rather than this view's LogViewModel.
                        app.RunOnUi(async () =>
                        {
                            await ShellView.Current.ViewModel.RegenerateEntities();
                        });

                        break;
                    }
                case "EmailDiagnosticsToSupport":
                    ViewModel.EmailDiagnosticsToSupport();
                    break;
                case "RegenerateDeviceId":
                    ViewModel.RegenerateDeviceId();
                    break;
            }
        }
    }
}

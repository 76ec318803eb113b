/*
 * Renders the start screen at the /start route: inline styles, a logo and a "Select a project"
 * header. When the header is tapped, the host opens project selection. This view registers no web
 * APIs.
 */
using System.Collections.Generic;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using System.IO;
using VelteVik.Common;

namespace LorneRo.Andriod.Views
{
    public class StartWebView : WebViewBase<StartViewModel>
    {
        public override int ResourceId => 0;

        public StartWebView(ViewModelBase viewModel) : base(viewModel)
        {

        }

        protected override string GetBaseUrl()
        {
            return "/start";
        }

        protected override void GenerateBasePageBody(TextWriter container)
        {
            // The styles center the container, size the project box to 80% with a 500px cap, and
            // pin the chevron icon to the box's vertical middle on the right.
            container.AppendLine("<style type=\"text/css\"> #container { font-family:'Raleway', sans-serif; width: 100%; text-align: center; margin-top: 10%; } </style>");
            container.AppendLine("<style type=\"text/css\"> .project { position: relative; font-size: 14pt; margin: auto; width: 80%; max-width: 500px; border: 1px solid gray; background-color: #eeeeee; padding: 10px; } </style>");
            container.AppendLine("<style type=\"text/css\"> .project i { position: absolute; top: 50%; transform: translateY(-50%); right: 5px; } </style>");
            container.AppendLine("<div id=\"container\">");
            container.AppendLine("\t<img src=\"/assets/web_hi_res_512.png\" style=\"width: 50%; max-width: 256px; margin-bottom: 10px;\" />");
            // The onclick logs "ApeHostNotification:" followed by JSON of type SelectProject,
            // which is the type HandleHostNotification checks for.
            container.AppendLine("  <h1 class=\"project\" onclick=\"console.log('ApeHostNotification:' + JSON.stringify({'type': 'SelectProject'}));\">Select a project <i class=\"fa fa-chevron-right\" aria-hidden=\"true\"></i></h1>");
            container.AppendLine("</div>");
        }

        public override void HandleHostNotification(string type, Dictionary<string, object> data)
        {
            // The base class handles the notification first, and this class adds only the
            // SelectProject case.
            base.HandleHostNotification(type, data);

            if (type == "SelectProject")
            {
                // HeaderClick runs through RunOnUi, so the shell header is driven on the UI
                // thread.
                Container.Get<IApp>().RunOnUi(() => {
                    ShellView.Current.HeaderClick();
                });
            }
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            return new List<WebApiBase>();
        }
    }
}

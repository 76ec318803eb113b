/*
 * Shows a "Please Wait..." page at /lock and blocks the app while it is shown. OnShowing disables
 * navigation and replaces the app's BackOverride with a delegate that only increments a local
 * counter. Dispose undoes both, re-enabling navigation and clearing the override, so the two calls
 * must be paired for navigation to come back.
 */
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Common;
using AndroidX.AppCompat.App;
using System.Collections.Generic;

namespace LorneRo.Andriod.Views
{
    public class InteractionLockWebView : WebViewBase<InteractionLockViewModel>
    {
        public override int ResourceId
        {
            get
            {
                return 0;
            }
        }

        public InteractionLockWebView(ViewModelBase viewModel) : base(viewModel)
        {
        }

        protected override string GetBaseUrl()
        {
            return "/lock";
        }

        public override void OnNavigatedTo(AppCompatActivity activity)
        {
            base.OnNavigatedTo(activity);
        }

        public override void OnShowing()
        {
            base.OnShowing();
            Container.Get<IApp>().DisableNavigation();

            // The delegate only increments this captured local. It installs a non-null
            // BackOverride that does nothing else.
            var noop = 1;
            Container.Get<ApeAndriodApp>().BackOverride = () => noop++;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Reverses OnShowing after base disposal. BackOverride is set to null rather than to
            // whatever value it held before.
            Container.Get<IApp>().EnableNavigation();
            Container.Get<ApeAndriodApp>().BackOverride = null;
        }

        protected override void GenerateBasePageBody(System.IO.TextWriter container)
        {
            // Only the #container div is written, and it shows "Please Wait..."; the .project
            // rules style nothing in the markup this method produces.
            container.AppendLine("<style type=\"text/css\"> #container { font-family:'Raleway', sans-serif; width: 100%; text-align: center; margin-top: 10%; } </style>");
            container.AppendLine("<style type=\"text/css\"> .project { position: relative; font-size: 14pt; margin: auto; width: 80%; max-width: 500px; border: 1px solid gray; background-color: #eeeeee; padding: 10px; } </style>");
            container.AppendLine("<style type=\"text/css\"> .project i { position: absolute; top: 50%; transform: translateY(-50%); right: 5px; } </style>");
            container.AppendLine("<div id=\"container\">Please Wait...</div>");
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            return new List<WebApiBase> { };
        }
    }
}

/*
 * Serves the /preload route with a body of just "Preloading..." and no web APIs, and sets Preload
 * in its constructor, so the base class has a page to load with nothing behind it.
 */
using VelteVik.Common;
using LorneRo.Shared.ViewModel;
using System.Collections.Generic;
using System.IO;
using LorneRo.Shared.WebApi;

namespace LorneRo.Andriod.Views
{
    public class PreloadWebView : WebViewBase<ViewModelBase>
    {
        public override int ResourceId => 0;

        public PreloadWebView(ViewModelBase viewModel) : base(viewModel)
        {
            Preload = true;
        }

        protected override string GetBaseUrl()
        {
            return "/preload";
        }

        protected override void GenerateBasePageBody(TextWriter container)
        {
            container.AppendLine("Preloading...");
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            return new List<WebApiBase>();
        }
    }
}

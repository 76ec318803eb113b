/*
 * Renders a view model's news items as an HTML list inside a web view, limited to the first 100
 * items until the user follows a "View All" link. That link's route sets _all on the UI thread and
 * regenerates the page, so every item is listed from then on. The page is also rebuilt whenever
 * the view model raises ItemsUpdated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Web;
using AndroidX.AppCompat.App;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Common;

namespace LorneRo.Andriod.Views
{
    public class NewsFeedWebView : WebViewBase<LorneRo.Shared.ViewModel.NewsFeedViewModel>
    {
        /// <summary>
        /// Set only by the "/newsfeed/all" route and never cleared here, so once true the feed
        /// stays unlimited for the life of this view.
        /// </summary>
        private bool _all;

        public NewsFeedWebView(ViewModelBase viewModel) : base(viewModel)
        {
        }

        protected override string GetBaseUrl()
        {
            return "/newsfeed";
        }
        
        public override void OnNavigatedTo(AppCompatActivity activity)
        {
            base.OnNavigatedTo(activity);
            
            // Adapts the ItemsUpdated event into an observable so each update regenerates the
            // page; the subscription is tied to the view model and ends when it is disposed.
            Observable.FromEvent<EventHandler, EventArgs>(
                    handler => (s, e) => handler(e),
                    handler => { ViewModel.ItemsUpdated += handler; },
                    handler => { ViewModel.ItemsUpdated -= handler; })
                .Subscribe(args => GenerateWebViewContent())
                .DisposeWith(ViewModel);
        }

        protected override void GenerateBasePageBody(TextWriter container)
        {
            // Int32.MaxValue serves as "no limit" for Take once the full list has been requested.
            var take = _all ? Int32.MaxValue : 100;
            
            container.Append(@"<style type=""text/css"">body{font-family:'Raleway', sans-serif; } .newsfeed { clear: both; overflow: auto; background-color: white; padding: 10px; } .newsfeed > div {border-bottom: 1px solid #eeeeee; clear: both; overflow: auto; padding-top: 5px; padding-bottom: 5px; } .newsfeed > div > div:nth-child(1) { white-space: pre-wrap; float: left; } .newsfeed > div > div:nth-child(2) {font-size: smaller; white-space: nowrap; text-align: right; vertical-align: top; float: right;}</style>");
            // Below 600px width the message and date stop floating and stack, with the date
            // left-aligned under the message.
            container.Append(@"<style type=""text/css"">@media (max-width: 600px) { .newsfeed > div > div:nth-child(1) { white-space: pre-wrap; float: none } .newsfeed > div > div:nth-child(2) { float: none; text-align: left; } }</style>");
            container.Append(@"<div class=""newsfeed"">");
            foreach (var item in ViewModel.Items.Take(take))
            {   
                // The message is HTML-encoded so its text cannot inject markup; the date is
                // written as formatted by its own ToString.
                container.AppendFormat(@"<div><div>{0}</div><div>{1}</div></div>", HttpUtility.HtmlEncode(item.Message), item.Date);
            }
            container.Append("</div>");
            
            // The link appears only when items were cut off; with 150 items, 100 rows are written
            // and then "View All".
            if(!_all && ViewModel.Items.Count > take)
            {
                container.Append(@"<div><a href=""/newsfeed/all"" style=""text-decoration: none; text-align: center; font-size: larger"">View All</a></div>");
            }
        }

        protected override List<WebApiBase> InitializeWebApis()
        {
            return new List<WebApiBase>
            {
                new DelegateRouteWebApi("/newsfeed/all", request =>
                {
                    // The route handler runs the state change and regeneration through RunOnUi so
                    // the web view is updated on the UI thread.
                    Container.Get<IApp>().RunOnUi(() =>
                    {
                        _all = true;
                        GenerateWebViewContent();
                    });
                })
            };
        }
    }
}

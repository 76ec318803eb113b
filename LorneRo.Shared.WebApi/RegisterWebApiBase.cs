/*
 * Base for endpoints that list a register's visible items as JSON at "/<register>.json". Handle
 * parses the query string and passes it to HandleWithQueryString. That method asks the view model
 * to update its items, and inside the update callback pages the visible items and serialises them
 * through CreateFormListItem. Subclasses give each item's shape through
 * CreateFormListItemInternal. The result goes through a TaskCompletionSource, so the returned task
 * finishes only once the view model runs the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Shared.WebApi
{
    public abstract class RegisterWebApiBase<TEntity, TViewModel> : WebApiBase
        where TEntity : EntityRoot
        where TViewModel : ProjectItemViewModelBase<TEntity>
    {
        private readonly ProjectItemsViewModelBase<TEntity, TViewModel> _projectItemsViewModelBase;

        protected IProjectStateContainer ProjectStateContainer { get; set; }

        public RegisterWebApiBase(string register, ProjectItemsViewModelBase<TEntity, TViewModel> projectItemsViewModelBase)
            : base(@"^/" + register + @".json(?<queryString>\?.+){0,1}$")
        {
            _projectItemsViewModelBase = projectItemsViewModelBase;
            ProjectStateContainer = _projectItemsViewModelBase?.ProjectStateContainer;
        }

        public override Task<WebApiResponse> Handle(WebApiRequest request)
        {
            var parameters = ParseQueryString(GetMatchingRegex(request).Groups["queryString"].Value);
            return HandleWithQueryString(parameters);
        }

        public Task<WebApiResponse> HandleWithQueryString(ILookup<string, string> query)
        {
            // Page numbers are 1-based and default to 1 when ToInt32 gives no value.
            int page = query["page"].FirstOrDefault().ToInt32().GetValueOrDefault(1);
            // The page size is fixed at 1000 items.
            int perPage = 1000;
            int? afterId = query["after_id"].FirstOrDefault().ToInt32();
            var taskCompletionSource = new TaskCompletionSource<WebApiResponse>();
            _projectItemsViewModelBase.UpdateItems(() =>
            {
                try
                {
                    var items = _projectItemsViewModelBase.Items.Where(item => item.IsVisible).ToList();
                    IEnumerable<TViewModel> source = items;
                    // Paging by after_id overrides page. With visible ids [5, 8, 9] and
                    // after_id=8, FindIndex gives 1, so Skip(2) leaves [9]. An id not in the list
                    // gives -1, so Skip(0) starts from the beginning.
                    if (afterId != null)
                    {
                        int index = items.FindIndex(item => item.TemplatedItem.Id == (int)afterId);
                        source = source.Skip(index + 1);
                    }
                    else
                    {
                        // Page 3 skips 2000 items; page 0 or less gives a negative count, which
                        // Skip treats as zero.
                        source = source.Skip(perPage * (page - 1));
                    }
                    
                    // Serialisation runs inside the try, so a failure while shaping an item
                    // becomes an exception response rather than an unfinished task.
                    taskCompletionSource.SetResult(new WebApiResponse
                    {
                        Body = source.Take(perPage).Select(item => CreateFormListItem(item)).AsJson(false)
                    });
                }
                catch (Exception e)
                {
                    taskCompletionSource.SetResult(WebApiResponse.Exception(e));
                }
            });

            return taskCompletionSource.Task;
        }

        public object CreateFormListItem(TViewModel viewModel)
        {
            var listItem = CreateFormListItemInternal(viewModel);
            var listItemAsDictionary = listItem as Dictionary<string, object>;
            if (listItemAsDictionary != null)
            {
                // The null-valued entries are copied with ToList before removal, so the dictionary
                // is not changed while it is being enumerated; a non-dictionary item is returned
                // unchanged.
                listItemAsDictionary.Where(item => item.Value == null).ToList().ForEach(item => listItemAsDictionary.Remove(item.Key));
            }
            return listItem;
        }

        protected abstract object CreateFormListItemInternal(TViewModel viewModel);
    }
}

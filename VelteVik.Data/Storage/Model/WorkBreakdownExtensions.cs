using VelteVik.Common;
using System.Collections.Generic;
using System.Reactive.Linq;

namespace VelteVik.Data.Storage.Model
{
    public static class WorkBreakdownExtensions
    {
        public static IList<WorkBreakdownStructureItem> AddNewRoot(this IList<WorkBreakdownStructureItem> wbsItems, WorkBreakdownStructureItem rootItem)
        {
            // Updates all existing wbs item branches to mount on the given root item.
            // NOTE: In order for this to work on all rule WBS items, they need to be prefixed
            // with their Project's JobNumber, as in.. what they'll be after jobs are saved.
            // :: For Example ::
            // We'll start with:
            //      Order: "0001|0002", Number: "1.2"
            // after ApplyProject(our_project):
            //      Order: "JOB6455230210|0001|0002", Number: "JOB6455230210.1.2"
            // after AddNewRoot(our_root):
            //      Order: "1|JOB6455230210|0001|0002", Number: "1.JOB6455230210.1.2"
            foreach (var item in wbsItems)
            {
                // This overwrites anything ApplyProject stored in these fields. From then on they
                // hold the project-prefixed forms.
                item.NumberWithoutProject = item.Number;
                item.OrderWithoutProject = item.Order;
                item.Order = rootItem.Order + "|" + item.Order;
                item.Number = rootItem.Number + "." + item.Number;
            }
            rootItem.IsProjectRoot = true;
            // The root goes first in the list. The list is changed in place and the same instance
            // is returned, so calling this twice prefixes every item twice.
            wbsItems.Insert(0, rootItem);
            return wbsItems;
        }
    }
}

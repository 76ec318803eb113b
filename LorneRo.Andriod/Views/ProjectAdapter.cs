using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using LorneRo.Shared.ViewModel;

namespace LorneRo.Andriod.Views
{
    /// <summary>
    /// The project select list: one row (layout project_select_dialog_item) per project, showing its display name;
    /// the search filter matches the project's name.
    /// </summary>
    public class ProjectAdapter : ArrayAdapter<ProjectSelectItem>
    {
        public ProjectAdapter(Context context, int resource, IList<ProjectSelectItem> projects)
            : base(context, resource, projects)
        {
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The base row view is reused. Its text is replaced by the item's DisplayName only
            // when the row is a TextView, and a null item sets null text.
            var view = base.GetView(position, convertView, parent);
            var textView = view as TextView;
            if (textView != null)
            {
                textView.Text = GetItem(position)?.DisplayName;
            }
            return view;
        }
    }
}

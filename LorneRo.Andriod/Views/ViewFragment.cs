/*
 * Hosts an IViewBase in an Android fragment. The view supplies the layout resource to inflate, and
 * once the activity exists the fragment tells the view it has been navigated to.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace LorneRo.Andriod.Views
{
    public class ViewFragment : Fragment
    {
        public IViewBase ViewBase { get; private set; }

        public ViewFragment(IViewBase viewBase)
        {
            this.ViewBase = viewBase;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            return inflater.Inflate(ViewBase.ResourceId, container, false);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // The shared MainActivity.Instance is passed to the view, not this fragment's own
            // Activity.
            this.ViewBase.OnNavigatedTo(MainActivity.Instance);
        }
    }
}

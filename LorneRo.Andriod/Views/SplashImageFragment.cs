/*
 * A fragment for one splash page that shows the title and caption of an ImagePagerItem.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using LorneRo.Shared.ViewModel;
using System.Text;

namespace LorneRo.Andriod.Views
{
    public class SplashImageFragment : Fragment
    {
        static string SPLASH_TITLE = "SPLASH_TITLE";
        static string SPLASH_CAPTION = "SPLASH_CAPTION";

        /// <summary>
        /// Android recreates fragments through a public no-argument constructor, so the data
        /// travels in Arguments instead of in constructor parameters.
        /// </summary>
        public SplashImageFragment() { }

        public static SplashImageFragment NewInstance(ImagePagerItem item)
        {
            SplashImageFragment fragment = new SplashImageFragment();

            // The bundle keys are the static SPLASH_TITLE and SPLASH_CAPTION strings, which
            // OnCreateView reads back.
            Bundle args = new Bundle();
            args.PutString(SPLASH_TITLE, item.Title);
            args.PutString(SPLASH_CAPTION, item.Caption);
            fragment.Arguments = args;

            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_splash_page, container, false);

            // A missing or null value falls back to empty text.
            view.FindViewById<TextView>(Resource.Id.title).Text = Arguments.GetString(SPLASH_TITLE, "");
            view.FindViewById<TextView>(Resource.Id.caption).Text = Arguments.GetString(SPLASH_CAPTION, "");

            return view;
        }
    }
}

/*
 * Feeds a fragment pager from a list of ImagePagerItem, creating a SplashImageFragment for a
 * position on request. The list is held by reference, so Count follows it.
 */
using AndroidX.Fragment.App;
using LorneRo.Shared.ViewModel;
using System.Collections.Generic;

namespace LorneRo.Andriod.Views
{
    public class ImagePagerAdapter : FragmentPagerAdapter
    {
        List<ImagePagerItem> _items;

        public override int Count => _items.Count;

        public ImagePagerAdapter(FragmentManager fm, List<ImagePagerItem> items) : base(fm) 
        {
            _items = items;
        }

        public override Fragment GetItem(int position) 
        {
            return SplashImageFragment.NewInstance(_items[position]);
        }
    }
}

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// Simple data type representing an item displayed in the image pager
    /// </summary>
    public class ImagePagerItem
    {
        /// <summary>
        /// Plain settable properties; either stays null unless assigned.
        /// </summary>
        public string Title { get; set; }
        public string Caption { get; set; }
    }
}

/*
 * Presents the form's image associations as an ordered, cached list of SectionFieldImage, and
 * writes a list back by replacing every association. Reset drops the cache so the next read
 * rebuilds it from the form.
 */
using System.Collections.Generic;
using System.Linq;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage.JsonValues;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;

namespace LorneRo.Shared.ViewModel
{
    public class ImagesSectionField : SectionFieldBase<List<SectionFieldImage>>
    {
        List<SectionFieldImage> _images;

        /// <summary>
        /// Enablement follows the form state's image rule instead of the base field's.
        /// </summary>
        public override bool IsEnabled { get { return Root.FormState.CanChangeImages(); } }

        public override string DisplayValue
        {
            get
            {
                // Comma-joined file references, e.g. two images give "refA,refB"; no images give
                // an empty string.
                return string.Format("{0}", string.Join(",", (GetTypedValue() ?? new List<SectionFieldImage>()).Select(GetImageReference)));
            }
        }

        protected override List<SectionFieldImage> GetTypedValue()
        {
            // Loaded once, ordered by Position, and cached until Reset.
            var images = _images ?? Form.ImageAssociations.GetItems().OrderBy(item => item.Position).Select(item => new SectionFieldImage(ProjectStateContainer, Form.ImageAssociations, item)).ToList();

            _images = images;

            return images;
        }

        protected override void SetTypedValue(List<SectionFieldImage> value)
        {
            // Associations are replaced in list order. _images is not updated here, so reads
            // return the earlier list until Reset.
            Form.ImageAssociations.Clear();

            value.Select(item => item.Entity).ToList().ForEach(item => Form.ImageAssociations.Add((Entity)item));
        }

        protected string GetImageReference(SectionFieldImage image)
        {
            return image.File.GetUIReference();
        }

        public override void Reset()
        {
            // base.Reset is not called; only the cache is dropped and TypedValue re-announced.
            _images = null;

            OnPropertyChanged("TypedValue");
        }
    }
}

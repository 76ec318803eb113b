/*
 * Gathers what the send-form screen shows for one form: a header taken from the form's item view
 * model, the form's file attachments wrapped for download, and its linked forms wrapped as PDF
 * items. The item view model and each list are created on first access and cached.
 * ProjectStateContainer and TemplatedItem should therefore be set before any of them is read.
 */
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System.Collections.Generic;
using System.Linq;

namespace LorneRo.Shared.ViewModel
{
    public class SendFormViewModel : ViewModelBase, IHasHeader
    {
        private IProjectTemplatedItemViewModel _itemViewModel;
        public IProjectStateContainer ProjectStateContainer { get; set; }
        public IFormBase TemplatedItem { get; set; }

        public IFormBase Form => TemplatedItem;

        public IProjectTemplatedItemViewModel ItemViewModel =>
            _itemViewModel ?? (_itemViewModel = ProjectStateContainer?.GetTemplatedItemViewModelForForm(TemplatedItem));


        public string Header => (ItemViewModel as IHasHeader)?.Header;

        public IList<SectionFieldFileBase> _fileAttachments;

        /// <summary>
        /// Each wrapper reads local storage as it is constructed, so building the list sets every
        /// attachment's initial state.
        /// </summary>
        public IList<SectionFieldFileBase> FileAttachments => 
            _fileAttachments ?? (_fileAttachments = ItemViewModel.GetFileAttachments().Select(
                file => new SectionFieldFileBase(file, ProjectStateContainer)).ToList());

        public IList<SectionFieldPDF> _linkedForms;

        public IList<SectionFieldPDF> LinkedForms =>
            _linkedForms ?? (_linkedForms = ItemViewModel.GetLinkedForms().Select(
                form => new SectionFieldPDF(form, ProjectStateContainer)).ToList());

        public bool HasLinkedForms => LinkedForms.Any();

        public bool HasFileAttachments => FileAttachments.Any();
    }
}

/*
 * Serves the memos register, supplying memo status, the PDF flag and an RFI response status that
 * the templated base writes out as rfi_response_status.
 */
using LorneRo.Shared.ViewModel;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.WebApi
{
    public class RegisterMemosWebApi : RegisterWebApiTemplatedBase<Memo, ProjectMemoViewModel>
    {
        public RegisterMemosWebApi(ProjectItemsViewModelBase<Memo, ProjectMemoViewModel> projectMemosViewModel)
            : base("memos", projectMemosViewModel)
        { }

        protected override int GetStatus(ProjectMemoViewModel viewModel)
        {
            var value = viewModel.TemplatedItem?.Status;
            return (int)value.Value;
        }

        protected override int? GetRfiResponseStatus(ProjectMemoViewModel viewModel)
        {
            // The RFI status is reported only for memos not in SentToComplete whose RFI status is
            // ResponseReceived or RfiNotSent; every other combination falls to the base, which
            // returns null.
            if (viewModel.TemplatedItem.Status != MemoStatus.SentToComplete && 
                (viewModel.TemplatedItem.RfiResponseStatus == MemoRequestForInformationResponseStatus.ResponseReceived ||
                viewModel.TemplatedItem.RfiResponseStatus == MemoRequestForInformationResponseStatus.RfiNotSent))
            {
                return (int)viewModel.TemplatedItem.RfiResponseStatus;
            }

            return base.GetRfiResponseStatus(viewModel);
        }

        protected override bool HasPdf(ProjectMemoViewModel viewModel)
        {
            return viewModel.HasPdf;
        }
    }
}

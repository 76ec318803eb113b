/*
 * Download awaits the templated item's attachment data and sets HasDrawing only when that data is
 * non-empty; null gives false.
 */
using System.Threading.Tasks;

namespace LorneRo.Shared.ViewModel
{
    public partial class ProjectDrawingViewModel
    {
        public void Details()
        {
            ShowDetails();
        }

        public async Task Download()
        {
            var data = await CreateOrGetAttachmentTask(TemplatedItem, _projectStateContainer.GetDrawing);
            HasDrawing = data?.Length > 0;
        }
    }
}

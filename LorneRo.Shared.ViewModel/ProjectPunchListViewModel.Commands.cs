/*
 * Details returns its task to be awaited; Download sets HasPunchList false when the attachment
 * data is null or empty.
 */
using System.Threading.Tasks;

namespace LorneRo.Shared.ViewModel
{
    public partial class ProjectPunchListViewModel
    {
        public Task Details()
        {
            return ShowDetails();
        }

        public async Task Download()
        {
            var data = await CreateOrGetAttachmentTask(TemplatedItem, _projectStateContainer.GetPunchList);
            HasPunchList = data?.Length > 0;
        }
    }
}

/*
 * Pairs a server and project id with whether that project's sync completed.
 */
namespace LorneRo.Shared.ViewModel
{
    public class SubscribedProject
    {
        public string Server { get; set; }
        public int ProjectId { get; set; }
        public bool SyncCompleted { get; set; }
    }
}

/*
 * Base for views bound to one project: the base constructor registers the view with the project
 * container, and this one also registers it with that project's core container, so transactions
 * applied to either can reset it.
 */
namespace VelteVik.Data.Storage.Views
{
    public abstract class ProjectStateContainerBaseView : StateContainerBaseView
    {
        protected ProjectStateContainer ProjectStateContainer { get; set; }
        protected CoreStateContainer CoreStateContainer { get; set; }

        public ProjectStateContainerBaseView(ProjectStateContainer stateContainer) : base(stateContainer)
        {
            ProjectStateContainer = stateContainer;
            CoreStateContainer = ProjectStateContainer.CoreStateContainer;
            CoreStateContainer.RegisterTransactionObserver(this);
        }
    }
}

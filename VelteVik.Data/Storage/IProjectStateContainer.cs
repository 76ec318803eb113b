/*
 * Adds one project's queries to the base container: its project and core container, and per-user
 * lookups of allowed templates, viewed documents, permission level and membership. Three of these
 * lookups also have a StateContainerBaseView property. It also finds companies by recipient email
 * and exposes transactions as an observable.
 */
using System;
using System.Collections.Generic;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.Views;

namespace VelteVik.Data.Storage
{
    public interface IProjectStateContainer : IStateContainerBase
    {
        StateContainerBaseView AllowedTemplatesForUserView { get; }
        CoreStateContainer CoreStateContainer { get; }
        string DisplayName { get; }
        StateContainerBaseView DocumentsViewedForUserView { get; }
        /// <summary>
        /// LogNamespace, GetProjectMembersForProject and GetUnsubmittedTransactions repeat
        /// IStateContainerBase signatures, so one implicit implementation satisfies both
        /// interfaces.
        /// </summary>
        string LogNamespace { get; }
        Project Project { get; set; }
        StateContainerBaseView PermissionLevelForUserView { get; }

        ProjectStateContainer GetForProject(Project project);
        List<int> GetAllowedTemplatesForUser(User user);
        Company GetCompanyForRecipientEmail(string recipientEmail);
        List<DbTransactionPayload> GetDbTransactionPayloads(List<DbTransaction> transactions);
        SortedSet<int> GetDocumentsViewedForUser(User user);
        PermissionLevel GetPermissionLevelForUser(User user);
        ProjectMember GetProjectMemberForUser(User user);
        List<Tuple<ProjectMember, User>> GetProjectMembersForProject(int? projectId);
        List<UnsubmittedTransaction> GetUnsubmittedTransactions(List<int> unsubmittedTransactionIds);
        IFormBase GetFormBaseById(int id);
        IObservable<Transaction> Transitions { get; }
    }
}

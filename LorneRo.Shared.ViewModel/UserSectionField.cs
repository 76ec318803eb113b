using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// A section field for a User section field type
    /// </summary>
    public class UserSectionField : ListSectionField, ITransactionObserver
    {
        /// <summary>
        /// The transactions that reset the list
        /// </summary>
        private static readonly TransactionType[] ResetTransactions =
        {
            // Use the list tranactions, since they always proceed the user list transactions in a list and they reset the whole list anyway
            TransactionType.UPDATE_PROJECT_LIST,
            TransactionType.UPDATE_ORGANISATION_LIST,
            TransactionType.UPDATE_ORGANISATION_LIST_2,
        };

        /// <summary>
        /// The transactions that list observes and resets the list, if the dependent data is changed
        /// </summary>
        private static readonly TransactionType[] OwnedByResetTransactions =
        {
            TransactionType.CreateOrganisationUserResponse,
            TransactionType.UpdateOrganisationUserResponse,
        };

        /// <summary>
        /// Singleton selection value
        /// </summary>
        public override string DisplayValue => String.Join(",", FieldOptions.Where(item => item.IsSelected).Select(item => item.Text));

        /// <summary>
        /// Implementation for specializing the set value for a UserSelector
        /// </summary>
        /// <param name="value">The Value to set</param>
        protected override void SetTypedValue(string value)
        {
            // The base stores the selected value first, so the selected ids read below are already
            // current.
            base.SetTypedValue(value);

            // And also store the UserId
            if (Field.FieldType != TemplateSectionFieldBase.FieldTypes.FT_USER_DEFINED)
            {
                // Only non-user-defined fields, such as approver fields, copy the first selected
                // id into UserId.
                FormField.UserId = FieldOptions.GetSelectedIds().FirstOrDefaultInt32();
            }
        }

        /// <summary>
        /// Create the SectionFieldOptions to select our List
        /// </summary>
        /// <returns></returns>
        protected override SectionFieldOptions CreateOptions()
        {
            var core = ProjectStateContainer.CoreStateContainer;

            // Watch for updates
            core.RegisterTransactionObserver(this);
            // Registered on both the core and the project container, so transactions applied
            // through either reach HandleTransactionApplied.
            ProjectStateContainer.RegisterTransactionObserver(this);

            // Initialise the title variables
            var title = "";

            // Retrieve the items that are attached to the Current Project
            var projMembers = core.GetProjectMembersForProject(ProjectStateContainer.Project.Id);

            // The list that we will filter
            List<SectionFieldOption> items;
            List<string> ids;

            switch (Field.FieldType)
            {
                case TemplateSectionFieldBase.FieldTypes.FT_USER_DEFINED:
                    // A user-defined field lists only members allowed to use this template.
                    projMembers = projMembers.Where(item => ProjectStateContainer.GetAllowedTemplatesForUser(item.Item2).Contains(Template.Id)).ToList();
                    break;

                case TemplateSectionFieldBase.FieldTypes.FT_APPROVAL_APPROVER:

                    // Default to all approvers, narrowed down if the Approver Type is found
                    title = "Approvers";
                    // Approver fields drop Site users and members without CanApprove. If no
                    // approver type matches, all of them stay and the title stays "Approvers".
                    projMembers = projMembers.Where(item => (item.Item2.UserType != UserType.Site) && item.Item1.CanApprove).ToList();

                    // Retrieve the Approver Type
                    var approverType = core.GetApproverTypes().FirstOrDefault(item => item.Id == Field.ApproverTypeId);
                    if (approverType != null)
                    {
                        title = approverType.Name;
                        // A found approver type narrows the list to members holding that type and
                        // uses its name as the title.
                        projMembers = projMembers.Where(item => item.Item1.ApproverTypeIds.Contains(approverType.Id)).ToList();
                    }
                    break;
            }
            items = projMembers.Select(item => new SectionFieldOption
            {
                Id = item.Item2.Id.ToString(),
                Text = item.Item2.Name,
            }).ToList();

            // Determine if we need to populate the value from the database, if it cannot be found in our User list
            ids = new List<string>(FormField.ValueIds.Select(item => item.ToString()));
            // UserId is added to the stored ids, so an approver saved only through UserId still
            // resolves to an option.
            ids.Add(FormField.UserId.ToString());

            // Create a new SectionFieldOptions
            return new SectionFieldOptions(this)
            {
                RequiresSelection = Field.FieldType == TemplateSectionFieldBase.FieldTypes.FT_USER_DEFINED,
                DisplayName = title
            }
            .SetOptions(items, null, ids, id =>
            {
                // Get the User, we are going to use this ID insted of the existing, since there is no difference in the lookup
                var convUserId = id.ToInt32();
                // This fallback runs for a stored id with no matching member. It builds a
                // display-only option from the core user list, so a saved user who has left the
                // project still shows.
                if (convUserId != null)
                {
                    var user = core.Users.GetById(convUserId);
                    if (user != null)
                    {
                        // Create the item & Mark it as not real, so it cannot be saved
                        return new SectionFieldOption
                        {
                            Id = convUserId.ToString(),
                            Text = user.Name,
                            IsRealItem = false
                        };
                    }
                }
                // A non-numeric id or an unknown user gives null, and that id gets no option.
                return null;
            }, true);
        }

        /// <summary>
        /// Overridden to provide specialised filter value
        /// </summary>
        /// <returns>The IDs values to match</returns>
        public override string GetFilterValue()
        {
            // Joins the stored ValueIds only, so ids [4, 9] give "4,9". UserId is not included.
            return string.Join(",", FormField.ValueIds);
        }

        /// <summary>
        /// Intercept Transactions, when one is applied
        /// </summary>
        /// <param name="stateContainer">The state container making changes</param>
        /// <param name="transaction">The transaction being applied</param>
        /// <param name="associatedEntities">All entities that were changed</param>
        void ITransactionObserver.HandleTransactionApplied(StateContainerBase stateContainer, Transaction transaction, List<EntityRoot> associatedEntities)
        {
            // Clear the Options and refill
            if (ResetTransactions.Contains(transaction.TransactionType) ||
                (((Field?.FieldType == TemplateSectionFieldBase.FieldTypes.FT_USER_DEFINED) && OwnedByResetTransactions.Contains(transaction.TransactionType))))
            {
                // Switch to the Main Thread
                App?.SynchronizationContext?.Post((state) =>
                {
                    // Reset our list, to refill the options
                    Reset();
                },
                null);
            }
        }
    }
}

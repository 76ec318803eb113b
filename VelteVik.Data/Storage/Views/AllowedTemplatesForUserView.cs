/*
 * Computes, per user, the ids of templates that user may use in the current project, and caches
 * each list by user id under a lock. The list comes from the newest matching project user profile,
 * or else the default profile for the user's type, or else every draft template. It is then
 * widened with the published templates of those drafts. Any transaction that changes templates,
 * users, membership or profiles drops the whole cache, and the next calls rebuild entries one user
 * at a time.
 */
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace VelteVik.Data.Storage.Views
{
    public class AllowedTemplatesForUserView : ProjectStateContainerBaseView
    {
        /// <summary>
        /// Guards both the lookup-and-fill in GetValue and the dictionary swap in ResetInternal, so
        /// a reset cannot land between computing a list and storing it.
        /// </summary>
        private object _allowedTemplatesForUserCacheLock = new object();
        private ConcurrentDictionary<int, List<int>> _allowedTemplatesForUserCache = new ConcurrentDictionary<int, List<int>>();

        public AllowedTemplatesForUserView(ProjectStateContainer projectStateContainer) : base(projectStateContainer)
        {
        }

        protected override TransactionType[] ShouldResetForTransactionTypes()
        {
            return new[]
            {
                TransactionType.PUBLISH_TEMPLATE,
                TransactionType.UPDATE_PUBLISHED_OR_ARCHIVED_TEMPLATE,
                TransactionType.UPDATE_USER,
                TransactionType.NEW_PROJECT_MEMBER,
                TransactionType.UPDATE_PROJECT_MEMBER,
                TransactionType.DELETE_PROJECT_MEMBER,
                TransactionType.CREATE_DEFAULT_USER_PROFILE,
                TransactionType.UPDATE_DEFAULT_USER_PROFILE,
                TransactionType.CREATE_PROJECT_USER_PROFILE,
                TransactionType.UPDATE_PROJECT_USER_PROFILE,
                TransactionType.DELETE_PROJECT_USER_PROFILE
            };
        }

        public override object GetValue(params object[] args)
        {
            lock (_allowedTemplatesForUserCacheLock)
            {
                int? projectId = ProjectStateContainer.Project?.Id;
                // Only a single User argument is accepted; any other count or type yields null, as
                // does a container with no project.
                User user = args.Length == 1 ? args[0] as User : null;
                if (projectId == null || user == null)
                {
                    return null;
                }

                List<int> allowedTemplates;
                if (_allowedTemplatesForUserCache.TryGetValue(user.Id, out allowedTemplates))
                {
                    return allowedTemplates;
                }

                UserType userType = user.UserType;
                // Reversing lets the last matching non-deleted profile in the collection's order
                // win over earlier ones.
                UserProfile userProfile = ProjectStateContainer.ProjectUserProfiles.Values
                    .Reverse()
                    .FirstOrDefault(item => !item.IsDeleted && item.ProjectId == projectId && item.UserType == userType);
                if (userProfile == null)
                {
                    userProfile = CoreStateContainer.DefaultUserProfiles.Values.FirstOrDefault(item => item.UserType == userType);
                }

                // A profile whose TemplateSelections is empty gives an empty list here, not null,
                // so that user gets no templates instead of the all-drafts fallback.
                List<int> draftTemplateIdsForActiveProject = userProfile?.TemplateSelections?.Values?.Select(item => item.DraftTemplateId)?.ToList();
                if (draftTemplateIdsForActiveProject == null)
                {
                    draftTemplateIdsForActiveProject = CoreStateContainer.Templates.Values.Where(item => item.DraftTemplateId == null).Select(item => item.Id).ToList();
                }

                // For drafts [5] and templates 8 and 9 whose DraftTemplateId is 5, this yields [8,
                // 9], and the union below gives [5, 8, 9].
                List<int> publishedTemplateIdsForActiveProject = draftTemplateIdsForActiveProject
                    .SelectMany(item => CoreStateContainer.Templates.Values.Where(template => template.DraftTemplateId == item).Select(template => template.Id)).ToList();

                allowedTemplates = draftTemplateIdsForActiveProject.Union(publishedTemplateIdsForActiveProject).ToList();

                _allowedTemplatesForUserCache[user.Id] = allowedTemplates;
                return allowedTemplates;
            }
        }

        protected override void ResetInternal()
        {
            lock (_allowedTemplatesForUserCacheLock)
            {
                if (_allowedTemplatesForUserCache.Count > 0)
                {
                    _allowedTemplatesForUserCache = new ConcurrentDictionary<int, List<int>>();
                }
            }
        }
    }
}

/*
 * Lists a project's approvers for GET /projects/{id}/approvers. It takes the project's member and
 * user pairs from the core state and keeps those that can approve and whose user type is not User.
 * Each one is returned as a user id, a name and approver type ids.
 */
using System;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Model = VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.WebApi
{
    public class ProjectApproversWebApi : WebApiBase
    {
        private CoreStateContainer _coreStateContainer;

        public ProjectApproversWebApi(CoreStateContainer coreStateContainer) : base(@"/projects/(?<id>\d+)/approvers")
        {
            _coreStateContainer = coreStateContainer;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            // The pattern admits only digits, so int.Parse fails only when the number is beyond
            // the int range.
            var id = int.Parse(GetMatchingRegex(request).Groups["id"].Value);
            var projectMembers = _coreStateContainer.GetProjectMembersForProject(id);
            var projectMembersWithUsers = projectMembers.Where(item => item.Item2.UserType != UserType.User && item.Item1.CanApprove);

            return new WebApiResponse
            {
                Body = projectMembersWithUsers
                    .Select(CreateProjectMemberResponse)
                    .AsJson()
            };
        }

        /// <summary>
        /// Item1 is the project membership and Item2 the user, and approvers becomes a list of
        /// objects holding one id each.
        /// </summary>
        protected object CreateProjectMemberResponse(Tuple<ProjectMember, Model.User> projectMember)
        {
            return new {
                user_id = projectMember.Item2.Id,
                user_name = projectMember.Item2.Name,
                approvers = projectMember.Item1.ApproverTypeIds.Select(id => new
                {
                    id = id
                })
            };
        }
    }
}

/*
 * Lists a project's members who may use a given draft template, as JSON. The project id and
 * template id come from the URL. The core state container supplies member/user pairs for the
 * project, and the project state container gives each user's allowed templates. Pairs whose
 * allowed templates lack the requested id are dropped, and the rest are shaped by
 * CreateProjectMemberResponse.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.WebApi
{
    public class ProjectMembersWebApi : WebApiBase
    {
        private readonly IProjectStateContainer _projectStateContainer;
        private readonly CoreStateContainer _coreStateContainer;

        public ProjectMembersWebApi(IProjectStateContainer projectStateContainer)
            : base(@"/projects/(?<id>\d+)/project_members.json\?draft_template_id=(?<template_id>\d+)")
        {
            _projectStateContainer = projectStateContainer;
            _coreStateContainer = projectStateContainer.CoreStateContainer;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            Match matchingRegex = GetMatchingRegex(request);
            // The route admits only digits here, so int.Parse sees a digit string; a value beyond
            // the int range would throw OverflowException.
            int projectId = int.Parse(matchingRegex.Groups["id"].Value);
            int templateId = int.Parse(matchingRegex.Groups["template_id"].Value);
            // Per CreateProjectMemberResponse's (User, ProjectMember) signature, Item1 is the
            // ProjectMember and Item2 its User, hence the swapped argument order.
            var projectMembers = _coreStateContainer.GetProjectMembersForProject(projectId).Where(item => _projectStateContainer.GetAllowedTemplatesForUser(item.Item2).Contains(templateId)).Select(item => CreateProjectMemberResponse(item.Item2, item.Item1));
            return new WebApiResponse
            {
                Body = projectMembers.AsJson(false)
            };
        }

        /// <summary>
        /// Builds the JSON shape: member fields in snake_case plus a nested user with Id, Name and
        /// Email. PermissionLevel is cast to int so it serialises as a number.
        /// </summary>
        protected object CreateProjectMemberResponse(User user, ProjectMember projectMember)
        {
            return new
            {
                projectMember.Id,
                project_id = projectMember.ProjectId,
                user_id = projectMember.UserId,
                lock_version = projectMember.LockVersion,
                permission_level = (int)projectMember.PermissionLevel,
                user = new
                {
                    user.Id,
                    user.Name,
                    user.Email
                }
            };
        }
    }
}

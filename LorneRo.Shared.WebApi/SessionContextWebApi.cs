/*
 * Builds one JSON snapshot of the session with three parts: organisation settings, the current
 * user's profile and permission flags, and the current project. Each part is an anonymous object
 * with snake_case names built by its own helper, and the parts are nested under
 * organization_context, current_user and current_project. The project and organisation come from
 * the project state container, and the user comes from the app taken from the container.
 */
namespace LorneRo.Shared.WebApi
{
    using VelteVik.Common;
    using VelteVik.Data.Storage;
    using VelteVik.Data.Storage.Model;
    using System;
    using ViewModel;

    public class SessionContextWebApi : WebApiBase
    {
        private readonly IProjectStateContainer _projectStateContainer;

        public SessionContextWebApi(IProjectStateContainer projectStateContainer)
            : base("/sessions/current_context.json")
        {
            _projectStateContainer = projectStateContainer;
        }

        protected override WebApiResponse HandleGet(WebApiRequest request)
        {
            var response = new
            {
                organization_context = CreateOrganizationContext(),
                current_user = CreateCurrentUser(),
                current_project = CreateCurrentProject()
            };
            return new WebApiResponse()
            {
                Body = response.AsJson()
            };
        }

        /// <summary>
        /// Only id, name and the WBS inheritance flag are sent here, which is fewer fields than
        /// /projects/current.json returns.
        /// </summary>
        private object CreateCurrentProject()
        {
            var p = _projectStateContainer.Project;
            return new
            {
                id = p.Id,
                name = p.Name,
                inherit_wbs_items = p.InheritWbsItems
            };
        }

        /// <summary>
        /// Sends the organisation-wide settings: whether companies are locked, the image limit per
        /// form, and whether custom filters are enabled.
        /// </summary>
        private object CreateOrganizationContext()
        {
            var o = _projectStateContainer.CoreStateContainer.Organisation;
            return new
            {
                lock_companies = o.LockCompanies,
                max_images_per_form = o.MaxImagesPerForm,
                custom_filters_enabled = o.CustomFiltersEnabled
            };
        }

        /// <summary>
        /// Identity fields and each capability flag are copied one to one, so a new permission
        /// reaches the client only if it is added here.
        /// </summary>
        private object CreateCurrentUser()
        {
            var u = Container.Get<IApp>().CurrentUser;
            return new
            {
                active = u.Active,
                can_create_projects = u.CanCreateProjects,
                can_export = u.CanExport,
                can_manage_all_projects = u.CanManageAllProjects,
                can_manage_companies = u.CanManageCompanies,
                can_manage_insights = u.CanManageInsights,
                can_manage_organisation = u.CanManageOrganisation,
                can_manage_templates = u.CanManageTemplates,
                can_manage_users = u.CanManageUsers,
                can_view_diagnostics = u.CanViewDiagnostics,
                confirmed = u.Confirmed,
                email = u.Email,
                email_verified = u.EmailVerified,
                id = u.Id,
                lock_version = u.LockVersion,
                name = u.Name,
                name_to_use = u.NameToUse,
                time_zone = u.TimeZone,
                user_type = u.UserType,
                uuid = u.Uuid
            };
        }
    }
}

/*
 * Adds organisation-wide lookups to the base container: the organisation, a settable string-keyed
 * cache of project containers, the latest published templates, a user's projects and a user by
 * email.
 */
using System.Collections.Generic;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json.Linq;

namespace VelteVik.Data.Storage
{
    public interface ICoreStateContainer : IStateContainerBase
    {
        Organisation Organisation { get; }
        Dictionary<string, ProjectStateContainer> ProjectStateContainerCache { get; set; }

        Template GetLatestPublishedTemplate(int? templateId);
        List<Project> GetProjectsForUser(User user);
        User GetUserFromEmail(string email);
        bool IsTemplateLatestPublished(int? templateId);
    }
}

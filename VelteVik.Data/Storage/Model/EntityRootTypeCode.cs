/*
 * One code per entity root kind, numbered implicitly from Form as 0 to CustomFilterLabel as 20.
 */
namespace VelteVik.Data.Storage.Model
{
    public enum EntityRootTypeCode
    {
        Form,
        ApeAction,
        Memo,
        Drawing,
        Company,
        DefaultUserProfile,
        ProjectUserProfile,
        Organisation,
        OrganisationList,
        Project,
        ProjectList,
        ProjectMember,
        PunchList,
        StandardProjectList,
        Template,
        User,
        UserDrawingEvent,
        WorkBreakdownStructureItem,
        DrawingAnnotation,
        ApproverType,
        /// <summary>
        /// Inserting a member before any existing one shifts the number of every later member.
        /// </summary>
        CustomFilterLabel
    }
}

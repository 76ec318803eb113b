/*
 * Builds two static lookup tables that map a runtime Type to a parameterless factory, so code
 * holding only a Type can create an entity, or an EntityContainer<T> of that entity, by invoking a
 * delegate that calls the constructor directly. The static constructor fills both tables once,
 * before either field is first read, and nothing in this class removes entries afterwards. Entity
 * types and their container types sit in separate tables, keyed by typeof(T) and
 * typeof(EntityContainer<T>) respectively. Every factory returns object, so the caller must cast
 * the result to the type it looked up.
 */
namespace VelteVik.Data.Storage.Model
{
    using Api;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds no instance state; both tables live in static fields, so every caller in the process
    /// sees the same registrations.
    /// </summary>
    public static class Activators
    {
        /// <summary>
        /// Keyed by the exact Type object, so a type related to a registered one by inheritance
        /// gets no entry unless it is registered on its own. Reading a missing key through the
        /// indexer throws KeyNotFoundException, while TryGetValue returns false instead.
        /// </summary>
        public static Dictionary<Type, Func<object>> EntityActivator;
        /// <summary>
        /// Keyed by the closed generic type EntityContainer&lt;T&gt;, not by T itself. A caller
        /// holding only an entity type therefore has to build the container type first, for example
        /// with typeof(EntityContainer&lt;&gt;).MakeGenericType(t), before looking it up here. Some
        /// entities in EntityActivator have no entry in this table.
        /// </summary>
        public static Dictionary<Type, Func<object>> EntityContainerActivator;

        /// <summary>
        /// Runs once, before the first access to either field. If any line here throws, every later
        /// access to Activators fails with TypeInitializationException.
        /// </summary>
        static Activators()
        {
            EntityActivator = new Dictionary<Type, Func<object>>();
            EntityContainerActivator = new Dictionary<Type, Func<object>>();

            // Indexer assignment adds the key or overwrites an existing one, so registering the
            // same type twice keeps the last factory rather than throwing as Add would.
            // ActionPrefill gets only an entity factory; no EntityContainer<ActionPrefill> is
            // registered.
            EntityActivator[typeof (ActionPrefill)] = () => new ActionPrefill();
            EntityActivator[typeof (ApeAction)] = () => new ApeAction();
            // Each container entry is paired with the entity line above it. A new entity type that
            // must also be creatable as a container needs both lines; otherwise the container
            // lookup for it finds no entry.
            EntityContainerActivator[typeof (EntityContainer<ApeAction>)] = () => new EntityContainer<ApeAction>();
            EntityActivator[typeof (ApproverType)] = () => new ApproverType();
            EntityContainerActivator[typeof (EntityContainer<ApproverType>)] =
                () => new EntityContainer<ApproverType>();
            EntityActivator[typeof (Company)] = () => new Company();
            EntityContainerActivator[typeof (EntityContainer<Company>)] = () => new EntityContainer<Company>();
            EntityActivator[typeof (CompanyEmailPattern)] = () => new CompanyEmailPattern();
            EntityContainerActivator[typeof (EntityContainer<CompanyEmailPattern>)] =
                () => new EntityContainer<CompanyEmailPattern>();
            EntityActivator[typeof (CustomFilterLabel)] = () => new CustomFilterLabel();
            EntityContainerActivator[typeof (EntityContainer<CustomFilterLabel>)] =
                () => new EntityContainer<CustomFilterLabel>();
            EntityActivator[typeof (DefaultUserProfile)] = () => new DefaultUserProfile();
            EntityContainerActivator[typeof (EntityContainer<DefaultUserProfile>)] =
                () => new EntityContainer<DefaultUserProfile>();
            EntityActivator[typeof (DiagramAssociation)] = () => new DiagramAssociation();
            EntityContainerActivator[typeof (EntityContainer<DiagramAssociation>)] =
                () => new EntityContainer<DiagramAssociation>();
            EntityActivator[typeof (Drawing)] = () => new Drawing();
            EntityContainerActivator[typeof (EntityContainer<Drawing>)] = () => new EntityContainer<Drawing>();
            EntityActivator[typeof (DrawingAnnotation)] = () => new DrawingAnnotation();
            EntityContainerActivator[typeof (EntityContainer<DrawingAnnotation>)] =
                () => new EntityContainer<DrawingAnnotation>();
            // File and Form resolve to model types from this namespace or the imported Api
            // namespace, because System.IO is not imported here.
            EntityActivator[typeof (File)] = () => new File();
            EntityContainerActivator[typeof (EntityContainer<File>)] = () => new EntityContainer<File>();
            EntityActivator[typeof (FileAttachmentAssociation)] = () => new FileAttachmentAssociation();
            EntityContainerActivator[typeof (EntityContainer<FileAttachmentAssociation>)] =
                () => new EntityContainer<FileAttachmentAssociation>();
            EntityActivator[typeof (Form)] = () => new Form();
            EntityContainerActivator[typeof (EntityContainer<Form>)] = () => new EntityContainer<Form>();
            EntityActivator[typeof (FormSection)] = () => new FormSection();
            EntityContainerActivator[typeof (EntityContainer<FormSection>)] = () => new EntityContainer<FormSection>();
            EntityActivator[typeof (FormSectionField)] = () => new FormSectionField();
            EntityContainerActivator[typeof (EntityContainer<FormSectionField>)] =
                () => new EntityContainer<FormSectionField>();
            EntityActivator[typeof (FormSectionFieldBase)] = () => new FormSectionFieldBase();
            EntityContainerActivator[typeof (EntityContainer<FormSectionFieldBase>)] =
                () => new EntityContainer<FormSectionFieldBase>();
            EntityActivator[typeof (FormSectionFieldRow)] = () => new FormSectionFieldRow();
            EntityContainerActivator[typeof (EntityContainer<FormSectionFieldRow>)] =
                () => new EntityContainer<FormSectionFieldRow>();
            EntityActivator[typeof (FormSectionFieldRowField)] = () => new FormSectionFieldRowField();
            EntityContainerActivator[typeof (EntityContainer<FormSectionFieldRowField>)] =
                () => new EntityContainer<FormSectionFieldRowField>();
            EntityActivator[typeof (ImageAssociation)] = () => new ImageAssociation();
            EntityContainerActivator[typeof (EntityContainer<ImageAssociation>)] =
                () => new EntityContainer<ImageAssociation>();
            EntityActivator[typeof (InlineImageAssociation)] = () => new InlineImageAssociation();
            EntityContainerActivator[typeof (EntityContainer<InlineImageAssociation>)] =
                () => new EntityContainer<InlineImageAssociation>();
            EntityActivator[typeof (Memo)] = () => new Memo();
            EntityContainerActivator[typeof (EntityContainer<Memo>)] = () => new EntityContainer<Memo>();
            EntityActivator[typeof (Organisation)] = () => new Organisation();
            EntityContainerActivator[typeof (EntityContainer<Organisation>)] = () => new EntityContainer<Organisation>();
            EntityActivator[typeof (OrganisationList)] = () => new OrganisationList();
            EntityContainerActivator[typeof (EntityContainer<OrganisationList>)] =
                () => new EntityContainer<OrganisationList>();
            EntityActivator[typeof (OrganisationListField)] = () => new OrganisationListField();
            EntityContainerActivator[typeof (EntityContainer<OrganisationListField>)] =
                () => new EntityContainer<OrganisationListField>();
            EntityActivator[typeof (OrganisationListItem)] = () => new OrganisationListItem();
            EntityContainerActivator[typeof (EntityContainer<OrganisationListItem>)] =
                () => new EntityContainer<OrganisationListItem>();
            EntityActivator[typeof (OrganisationListItemField)] = () => new OrganisationListItemField();
            EntityContainerActivator[typeof (EntityContainer<OrganisationListItemField>)] =
                () => new EntityContainer<OrganisationListItemField>();
            EntityActivator[typeof (Project)] = () => new Project();
            EntityContainerActivator[typeof (EntityContainer<Project>)] = () => new EntityContainer<Project>();
            EntityActivator[typeof (ProjectList)] = () => new ProjectList();
            EntityContainerActivator[typeof (EntityContainer<ProjectList>)] = () => new EntityContainer<ProjectList>();
            EntityActivator[typeof (ProjectListItem)] = () => new ProjectListItem();
            EntityContainerActivator[typeof (EntityContainer<ProjectListItem>)] =
                () => new EntityContainer<ProjectListItem>();
            EntityActivator[typeof (ProjectMember)] = () => new ProjectMember();
            EntityContainerActivator[typeof (EntityContainer<ProjectMember>)] =
                () => new EntityContainer<ProjectMember>();
            EntityActivator[typeof (ProjectUserProfile)] = () => new ProjectUserProfile();
            EntityContainerActivator[typeof (EntityContainer<ProjectUserProfile>)] =
                () => new EntityContainer<ProjectUserProfile>();
            EntityActivator[typeof (PunchList)] = () => new PunchList();
            EntityContainerActivator[typeof (EntityContainer<PunchList>)] = () => new EntityContainer<PunchList>();
            // PunchList has a container factory, but PunchListFilter, PunchListFilterDetails and
            // PunchListItem are registered only as entities. As a result, looking up
            // EntityContainer<PunchListItem> in EntityContainerActivator finds nothing.
            EntityActivator[typeof (PunchListFilter)] = () => new PunchListFilter();
            EntityActivator[typeof (PunchListFilterDetails)] = () => new PunchListFilterDetails();
            EntityActivator[typeof (PunchListItem)] = () => new PunchListItem();
            EntityActivator[typeof (StandardProjectList)] = () => new StandardProjectList();
            EntityContainerActivator[typeof (EntityContainer<StandardProjectList>)] =
                () => new EntityContainer<StandardProjectList>();
            EntityActivator[typeof (Template)] = () => new Template();
            EntityContainerActivator[typeof (EntityContainer<Template>)] = () => new EntityContainer<Template>();
            EntityActivator[typeof (TemplateFile)] = () => new TemplateFile();
            EntityContainerActivator[typeof (EntityContainer<TemplateFile>)] = () => new EntityContainer<TemplateFile>();
            EntityActivator[typeof (TemplateReportingField)] = () => new TemplateReportingField();
            EntityContainerActivator[typeof (EntityContainer<TemplateReportingField>)] =
                () => new EntityContainer<TemplateReportingField>();
            EntityActivator[typeof (TemplateSection)] = () => new TemplateSection();
            EntityContainerActivator[typeof (EntityContainer<TemplateSection>)] =
                () => new EntityContainer<TemplateSection>();
            EntityActivator[typeof (TemplateSectionField)] = () => new TemplateSectionField();
            EntityContainerActivator[typeof (EntityContainer<TemplateSectionField>)] =
                () => new EntityContainer<TemplateSectionField>();
            EntityActivator[typeof (TemplateSectionFieldColumn)] = () => new TemplateSectionFieldColumn();
            EntityContainerActivator[typeof (EntityContainer<TemplateSectionFieldColumn>)] =
                () => new EntityContainer<TemplateSectionFieldColumn>();
            EntityActivator[typeof (TemplateSectionFieldTable)] = () => new TemplateSectionFieldTable();
            EntityContainerActivator[typeof (EntityContainer<TemplateSectionFieldTable>)] =
                () => new EntityContainer<TemplateSectionFieldTable>();
            EntityActivator[typeof (User)] = () => new User();
            EntityContainerActivator[typeof (EntityContainer<User>)] = () => new EntityContainer<User>();
            EntityActivator[typeof (UserDrawingEvent)] = () => new UserDrawingEvent();
            EntityContainerActivator[typeof (EntityContainer<UserDrawingEvent>)] =
                () => new EntityContainer<UserDrawingEvent>();
            EntityActivator[typeof (UserProfileTemplateSelection)] = () => new UserProfileTemplateSelection();
            EntityContainerActivator[typeof (EntityContainer<UserProfileTemplateSelection>)] =
                () => new EntityContainer<UserProfileTemplateSelection>();
            EntityActivator[typeof (WorkBreakdownStructureItem)] = () => new WorkBreakdownStructureItem();
            EntityContainerActivator[typeof (EntityContainer<WorkBreakdownStructureItem>)] =
                () => new EntityContainer<WorkBreakdownStructureItem>();
            // Transaction, Transactions and TransactionsMeta close the table with entity factories
            // only; none of the three has an EntityContainer entry.
            EntityActivator[typeof (Transaction)] = () => new Transaction();
            EntityActivator[typeof (Transactions)] = () => new Transactions();
            EntityActivator[typeof (TransactionsMeta)] = () => new TransactionsMeta();
        }
    }
}

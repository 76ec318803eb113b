/*
 * Declares the common shape of record-like objects: numeric ids for the record, its template and
 * project, optional sequence and WBS item details, creator and owner user ids, client-side created
 * and updated times, and sections and image associations held in EntityContainer. It also exposes
 * read-only status flags and text. Field values can be read or written in two ways: by testing
 * template field definitions against a Template, or by testing FormSectionField entries directly.
 */
using System;
using System.Collections.Generic;

namespace VelteVik.Data.Storage.Model
{
    // Basic interface to attempt to unify functionality between form, memo, action, and any
    // other record-like types we add in the future.
    public interface IFormBase
    {
        int Id { get; set; }
        int TemplateId { get; set; }
        int ProjectId { get; set; }
        int? SequenceNumber { get; set; }
        int? WbsItemId { get; set; }
        string WbsItemNumber { get; set; }
        int? WbsProjectId { get; set; }
        string WbsItemDescription { get; set; }
        DateTime DateRaised { get; set; }
        int CreatedByUserId { get; set; }
        int OwnedByUserId { get; set; }
        DateTimeOffset ClientUpdatedAt { get; set; }
        string Name { get; set; }
        DateTimeOffset ClientCreatedAt { get; set; }
        string StatusText { get; }
        EntityContainer<FormSection> Sections { get; set; }
        EntityContainer<ImageAssociation> ImageAssociations { get; set; }
        List<CustomFilterValue> CustomFilterValues { get; }
        bool IsDraft { get; }
        bool IsClosed { get; }
        int RootFieldCount { get; }

        // Old API
        void SetFieldValue(Template template, Func<TemplateSectionFieldBase, bool> predicate, string value);
        /// <summary>
        /// Unlike the overload below, this one takes a Template, and its predicate tests
        /// TemplateSectionFieldBase definitions rather than form fields.
        /// </summary>
        string GetFieldValue(Template template, Func<TemplateSectionFieldBase, bool> predicate);

        // New API
        string GetFieldValue(Func<FormSectionField, bool> predicate);
        FormSectionField GetField(Func<FormSectionField, bool> predicate);
        /// <summary>
        /// Returns Tuple pairs of a template field definition and a FormFieldBase for the given
        /// Template.
        /// </summary>
        IEnumerable<Tuple<TemplateSectionFieldBase, FormFieldBase>> AllFieldsAndColumns(Template template);
    }
}

/*
 * Checks two support decisions the view model makes from server data.
 * SectionFieldBase.CreateForControlType must map each known control type to its own field class
 * and flag any control type or field type it does not know as Unsupported. ApeCapabilities must
 * accept a known section type, refuse an unknown one, and allow creating from a template that
 * lists no capabilities.
 */
using System.Collections.Generic;
using LorneRo.Shared.ViewModel;
using VelteVik.Data.Storage.Model;
using Xunit;

namespace LorneRo.Tests.ViewModel
{
    public class ApeCapabilitiesTests
    {
        [Fact]
        public void ServerControlTypesBuildTheirFormControls()
        {
            // Only ControlType is set on the template field and the first argument is null, so the
            // class chosen rests on the control type alone.
            SectionFieldBase Build(FieldBase.ControlTypes controlType) =>
                SectionFieldBase.CreateForControlType(null, new TemplateSectionField { ControlType = controlType });

            Assert.IsType<UserSectionField>(Build(FieldBase.ControlTypes.CT_USER));
            Assert.IsType<ChoiceSectionField>(Build(FieldBase.ControlTypes.CT_YES_NO_QUESTION));
            Assert.IsType<OrganisationListSectionField>(Build(FieldBase.ControlTypes.CT_ORG_LIST_MULTI));
            Assert.IsType<WorkBreakdownStructureSectionField>(Build(FieldBase.ControlTypes.CT_WBS_ITEM));
            Assert.IsType<DateSectionField>(Build(FieldBase.ControlTypes.CT_DATE));
            Assert.IsType<SignatureSectionField>(Build(FieldBase.ControlTypes.CT_SIGNATURE_BOX));
            Assert.IsType<FormulaSectionField>(Build(FieldBase.ControlTypes.CT_FORMULA));
            Assert.IsType<DateRangeSectionField>(Build(FieldBase.ControlTypes.METRO_DATE_RANGE));

            // the registers' filter forms are built from these and read back through these classes
            Assert.IsAssignableFrom<ListSectionField>(Build(FieldBase.ControlTypes.CT_LIST_MULTI));
            Assert.IsType<CompanySectionField>(Build(FieldBase.ControlTypes.CT_COMPANY));
            Assert.IsType<TemplateSelectionSectionField>(Build(FieldBase.ControlTypes.METRO_TEMPLATE));

            // A plain text field is the supported case that the unknown types below are set
            // against.
            var plain = Build(FieldBase.ControlTypes.CT_TEXT_FIELD);
            Assert.IsType<StringSectionField>(plain);
            Assert.False(plain.Unsupported);

            // a control type added to the server after this version is shown as unsupported text
            var later = SectionFieldBase.CreateForControlType(null, new TemplateSectionField { ControlType = (FieldBase.ControlTypes)77 });
            Assert.True(later.Unsupported);
            // An unknown field type alone marks the field Unsupported, with the control type left
            // at its default.
            Assert.True(SectionFieldBase.CreateForControlType(null, new TemplateSectionField { FieldType = (FieldBase.FieldTypes)77 }).Unsupported);
        }

        [Fact]
        public void SectionTypesAndTemplatesWithoutCapabilitiesAreSupported()
        {
            Assert.True(ApeCapabilities.SupportsSection(new TemplateSection { SectionType = TemplateSection.SectionTypes.ST_APPROVAL }));
            Assert.False(ApeCapabilities.SupportsSection(new TemplateSection { SectionType = (TemplateSection.SectionTypes)9 }));

            var template = new Template { Name = "Daily diary", Capabilities = new List<string>() };
            // SupportsTemplate returns a task, and .Result blocks until it completes.
            Assert.True(ApeCapabilities.SupportsTemplate(template, ApeCapabilitiesAction.Create).Result);
        }
    }
}

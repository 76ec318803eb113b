/*
 * Decides whether this build of the app can handle a template, a section or a field. A template is
 * checked by comparing its capability slugs against a fixed set of supported slugs, optionally
 * telling the user through the app's message service when the check fails. Sections and fields are
 * checked by whether their type values are named members of the known enums. ShowMessage builds
 * its text from a per-action message with the template's type substituted in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
    public static class ApeCapabilities
    {
        /// <summary>
        /// Slugs the app can handle; a template listing any slug outside this set is rejected by
        /// SupportsTemplate. Matching uses the default string comparer, so case must match exactly.
        /// </summary>
        static readonly HashSet<string> SupportedTemplateCapabilities = new HashSet<string>
        {
            // Actual lower case slug names
			"user_defined_company_field",
			"geolocation_field",
			"diagram_field",
			"inline_images",
			"linked_forms",
			"formulas_v2_2",
			"attachments",
			"disable_form_images",
			"custom_answers_question_field",
			"person_field",
			"approver_type",
			"lock_by_approval",
			"form_progress_gates"
        };

        /// <summary>
        /// {TemplateType} is a placeholder that ShowMessage replaces with the display string of the
        /// template's type.
        /// </summary>
        const string BaseMessage =
            "This {TemplateType} contains features added to a later version of the app.";

        /// <summary>
        /// ShowMessage indexes this dictionary directly, so each action passed to it needs an entry
        /// here.
        /// </summary>
        static Dictionary<ApeCapabilitiesAction, string> ActionMessages = new Dictionary
            <ApeCapabilitiesAction, string>
        {
            {
                ApeCapabilitiesAction.Create,
                BaseMessage + " Please update to create it."
            },
            {
                ApeCapabilitiesAction.View,
                BaseMessage + " Please update to display it fully."
            },
            {
                ApeCapabilitiesAction.Edit,
                BaseMessage + " Please update to edit it."
            },
            {
                ApeCapabilitiesAction.Duplicate,
                BaseMessage + " Please update to duplicate it."
            },
            {
                ApeCapabilitiesAction.Delete,
                BaseMessage + " Please update to delete it."
            }
        };

        public static async Task<bool> SupportsTemplate(
            Template template, ApeCapabilitiesAction action, bool showMessage = false)
        {
            template.Materialize();

            // A template with a null or empty capability list needs no special features, so it is
            // accepted before any platform check or message.
            if ((template.Capabilities?.Count ?? 0) == 0) return true;

            var supportedTemplateCapabilities = SupportedTemplateCapabilities;
            // On UWP two slugs are taken out of the set, so a template that needs approval locking
            // or progress gates fails the check there.
            if (Container.Get<IApp>().Platform == DraveTorPlatform.UWP)
            {
                supportedTemplateCapabilities.Remove("lock_by_approval");
                supportedTemplateCapabilities.Remove("form_progress_gates");
            }

            // All is true only when every listed capability is in the set; e.g. ["attachments",
            // "geolocation_field"] passes, while adding any unknown slug makes it fail.
            var supports =
                template.Capabilities.All(
                    capability => supportedTemplateCapabilities.Contains(capability));

            // The message is shown only when it was asked for and the check failed; the result is
            // returned either way.
            if (!supports & showMessage) await ShowMessage(template, action);

            return supports;
        }

        public static async Task ShowMessage(Template template, ApeCapabilitiesAction action)
        {
            var message =
                ActionMessages[action].Replace(
                    "{TemplateType}", template.TemplateType.ToDisplayString());

            await
            Container.Get<IApp>()
                     .ShowMessage(new AppMessage { Title = "Not Supported", Text = message });
        }

        public static bool SupportsSection(TemplateSection section)
        {
            // A section is supported only if its SectionType value is a named member of
            // SectionTypes; any other numeric value returns false.
            return Enum.IsDefined(
                typeof(TemplateSection.SectionTypes), section.SectionType);
        }

        public static bool SupportsField(TemplateSectionFieldBase field)
        {
            // Both the control type and the field type must be named enum members; either one
            // being unknown rejects the field.
            var controlSupported = Enum.IsDefined(
                typeof(FieldBase.ControlTypes), field.ControlType);
            var fieldSupported =
                Enum.IsDefined(typeof(FieldBase.FieldTypes), field.FieldType);

            return controlSupported && fieldSupported;
        }
    }
}

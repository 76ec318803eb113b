/*
 * Describes one field of a form or template as a JSON model with snake_case keys, and defines the
 * two enums that classify a field by the control that shows it and by the role its value plays.
 * Form, later in this document, uses FieldTypes to find the approval status, approver and
 * requester fields inside approval sections.
 */
using Newtonsoft.Json;
namespace VelteVik.Data.Storage.Model {
    public abstract class FieldBase : Entity, IOrderedEntity
    {
        [JsonProperty("control_type")]
        public ControlTypes ControlType { get; set; }

        [JsonProperty("details")]
        public string Details { get; set; }
        [JsonProperty("display_name")]
        public string DisplayName { get; set; }
        [JsonProperty("order")]
        public int Order { get; set; }

        [JsonProperty("field_type")]
        public FieldTypes FieldType { get; set; }

        [JsonProperty("mandatory")]
        public bool Mandatory { get; set; }

        [JsonProperty("read_only")]
        public bool ReadOnly { get; set; }

        [JsonProperty("hidden")]
        public bool Hidden { get; set; }

        /// <summary>
        /// Values 0 to 35 are numbered one by one, with 10 left out between CT_CONTACT and
        /// CT_ADDRESS, so 10 has no named member.
        /// </summary>
        public enum ControlTypes {
            CT_UNDEFINED = 0,
            CT_TEXT_FIELD = 1,
            CT_TEXT_AREA = 2,
            CT_CHECK_BOX = 3,
            CT_DATE = 4,
            CT_LIST = 5,
            CT_YES_NO_QUESTION = 6,
            CT_YES_NO_NA_QUESTION = 7,
            CT_SIGNATURE_BOX = 8,
            CT_CONTACT = 9,
            CT_ADDRESS = 11,
            CT_PROJECT = 12,
            CT_USER = 13,
            CT_WBS_ITEM = 14,
            CT_DATETIME = 15,
            CT_READONLY_TEXT = 16,
            CT_COMPANY = 17,
            CT_INSPECTION = 18,
            CT_TABLE = 19,
            CT_LIST_MULTI = 20,
            CT_ORG_LIST = 21,
            CT_ORG_LIST_MULTI = 22,
            CT_PROJECT_LIST = 23,
            CT_PROJECT_LIST_MULTI = 24,
            CT_NUMBER = 25,
            CT_TIME = 26,
            CT_FORMULA = 27,
            CT_MULTIPLE_CHOICE_QUESTION = 28,
            CT_APPROVAL_STATUS = 29,
            CT_GEOLOCATION = 30,
            CT_DIAGRAM = 31,
            CT_FILE_ATTACHMENT = 32,
            CT_CUSTOM_QUESTION = 33,
            CT_BOOL = 34,
            CT_PERSON = 35,

            //VelteVik only control type
            METRO_IMAGES = 1000,
            METRO_TEMPLATE = 1001,
            METRO_DATE_RANGE = 1004,
            METRO_CUSTOM_FILTER = 1005,
            /// <summary>
            /// From here on, members carry no number and count up from METRO_CUSTOM_FILTER's 1005.
            /// Company is 1006, PeopleList is 1007 and so on, up to MultiImageGallery at 1015.
            /// Adding or moving a member in this run changes the value of every member after it.
            /// </summary>
            Company,
            PeopleList,
            IndustryClassificationCodeSelect,
            ABC_CS,
            Camera,
            ImageView,
            Label,
            Email,
            PeoplePicker,
            MultiImageGallery,
        }

        public enum FieldTypes {
            FT_USER_DEFINED = 0, // Custom fields on the form
            FT_PROJECT = 1,
            FT_WBS_ITEM = 2,
            FT_NAME = 3,
            FT_DESCRIPTION = 4,
            FT_OWNED_BY = 5,
            FT_RECIPIENT = 6,
            FT_SENT_DATETIME = 7,
            FT_DATE_RAISED = 8,
            FT_ACTION_REQUIRED = 9,
            FT_ACTION_REQUIRED_BY = 10,
            FT_RESPONDER = 11,
            FT_RESPONDER_JOB_TITLE = 12,
            FT_RESPONSE = 13,
            FT_RESPONSE_DATETIME = 14,
            FT_SEQUENCE_NUMBER = 15,
            FT_COMPANY = 16,
            FT_INSPECTION = 17,
            FT_TYPE = 18,
            FT_EXTERNAL_REFERENCE = 19,
            /// <summary>
            /// Form.ApprovalInfo looks up one field of each of these three types in every approval
            /// section, so a section that lacks one cannot be read there.
            /// </summary>
            FT_APPROVAL_REQUESTER = 20,
            FT_APPROVAL_APPROVER = 21,
            FT_APPROVAL_STATUS = 22,

            //VelteVik only types.
            METRO_FILTER = 1000,
            /// <summary>
            /// String follows METRO_FILTER as 1001 and each later member adds one, ending with
            /// ShortDateTime at 1015. Inserting a member here shifts every value after it.
            /// </summary>
            String,
            Text,
            AttachTo,
            EnforceResponse,
            EstDateOfResponse,
            SendCopyTo,
            CcmDescription,
            CcmClassification,
            CcmWbs,
            FormStatus,
            RelatedFormChoice,
            ReceiveActionDescription,
            Statement,
            TextValue,
            ShortDateTime,
        }
    }
}

/*
 * Lists kinds of record template, covering memos, actions, forms, daily reports, transmittals and
 * correspondence.
 */
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
    public enum TemplateType
    {
        [Display("Unknown")]                            UNKNOWN_TEMPLATE_TYPE = 0,
        [Display("General Memo")]                       MEMO_GENERAL         = 1,
        [Display("Issue")]                              MEMO_ISSUE           = 2,
        [Display("RFI")]                                MEMO_RFI             = 3,
        [Display("Action")]                             ACTION               = 4,
        [Display("Form")]                               FORM                 = 5,
        /// <summary>
        /// From here on, members have no Display attribute and take the implicit values 6 through
        /// 12, so inserting a member earlier in the list renumbers every member after it.
        /// </summary>
        GenericMemo,
        GenericMemoJP,
        DailyReport,
        Transmittal,
        CorrespondenceDocument,
        CorrespondenceFolder,
        CorrespondenceFreeForm,
    }
}

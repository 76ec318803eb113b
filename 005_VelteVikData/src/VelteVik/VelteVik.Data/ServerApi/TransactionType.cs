using System.Collections.Generic;
using System.Net.Http;
using VelteVik.Common;

namespace VelteVik.Data.Api
{
    public enum TransactionType
    {
        INVALID = -1,
        UPDATE_ORGANISATION = 1,
        NEW_COMPANY = 2,
        UPDATE_COMPANY = 3,
        NEW_USER = 7,
        UPDATE_USER = 8,
        NEW_PROJECT = 9,
        UPDATE_PROJECT = 10,
        NEW_PROJECT_MEMBER = 11,
        UPDATE_PROJECT_MEMBER = 12,
        DELETE_PROJECT_MEMBER = 13,
        [Display("New WBS Item")]
        NEW_WBS_ITEM = 14,
        [Display("Update WBS Item")]
        UPDATE_WBS_ITEM = 15,
        [Display("Delete WBS Item")]
        DELETE_WBS_ITEM = 16,
        NEW_TEMPLATE = 19,
        UPDATE_TEMPLATE = 20,
        NEW_MEMO = 21,
        UPDATE_MEMO = 22,
        UPDATE_USER_PASSWORD = 24,
        PUBLISH_TEMPLATE = 25,
        [Display("Respond to RFI")]
        RESPOND_TO_RFI = 26,
        [Display("WBS Import")]
        WBS_IMPORT = 28,
        NEW_INSPECTION = 29,
        UPDATE_INSPECTION = 30,
        DELETE_INSPECTION = 31,
        NEW_ACTION = 32,
        UPDATE_ACTION = 33,
        DELETE_ACTION = 34,
        DELETE_MEMO = 35,
        [Display("New Punch List")]
        NEW_REPORT = 36,
        [Display("Update Punch List")]
        UPDATE_REPORT = 37,
        [Display("Delete Punch List")]
        DELETE_REPORT = 38,
        [Display("Send Punch List")]
        SEND_REPORT = 39,
        SEND_MEMO = 40,
        NEW_ORGANISATION_LIST = 41,
        UPDATE_ORGANISATION_LIST = 42,
        DELETE_ORGANISATION_LIST = 43,
        NEW_DRAWING = 44,
        UPDATE_DRAWING = 45,
        DELETE_DRAWING = 46,
        NEW_FORM = 47,
        UPDATE_FORM = 48,
        DELETE_FORM = 49,
        SEND_FORM = 50,
        NEW_STANDARD_PROJECT_LIST = 51,
        UPDATE_STANDARD_PROJECT_LIST = 52,
        DELETE_STANDARD_PROJECT_LIST = 53,
        NEW_PROJECT_LIST = 54,
        UPDATE_PROJECT_LIST = 55,
        DELETE_PROJECT_LIST = 56,
        ADD_ORGANISATION_LIST_ITEM = 57,
        ADD_PROJECT_LIST_ITEM = 58,
        RESET_PASSWORD = 59,
        NEW_DRAWING_ANNOTATION = 60,
        UPDATE_DRAWING_ANNOTATION = 61,
        DELETE_DRAWING_ANNOTATION = 62,
        SET_PASSWORD = 63,
        IMPORT_DRAWINGS = 64,
        NEW_USER_DRAWING_EVENT = 65,
        IMPORT_ORGANISATION_LIST = 66,
        MIGRATION_INFORMATION = 67,
        DELETE_TEMPLATE = 68,
        [Display("Update Published or Archived Template")]
        UPDATE_PUBLISHED_OR_ARCHIVED_TEMPLATE = 69,
        NEW_REPORTING_TABLE = 70,
        UPDATE_REPORTING_TABLE = 71,
        DELETE_REPORTING_TABLE = 72,
        [Display("Punch List Generated")]
        REPORT_GENERATED = 73,
        CREATE_DEFAULT_USER_PROFILE = 74,
        UPDATE_DEFAULT_USER_PROFILE = 75,
        CREATE_PROJECT_USER_PROFILE = 76,
        UPDATE_PROJECT_USER_PROFILE = 77,
        DELETE_PROJECT_USER_PROFILE = 78,
        SEND_ACTION = 79,
        NEW_ALERT = 80,
        UPDATE_ALERT = 81,
        DELETE_ALERT = 82,
        NEW_DATA_AGGREGATE= 83,
        UPDATE_DATA_AGGREGATE= 84,
        DELETE_DATA_AGGREGATE= 85,
        CREATE_ORGANISATION_LIST = 86,
        UPDATE_ORGANISATION_LIST_2 = 87,
        UPDATE_ORGANISATION_LIST_ITEMS = 88,
        UPGRADE_V1_ORGANISATION_LIST = 89,
        DELETE_ORGANISATION_LIST_2 = 90,
        CREATE_APPROVER_TYPE = 91,
        UPDATE_APPROVER_TYPE = 92,
        DELETE_APPROVER_TYPE = 93,
        CREATE_CUSTOM_FILTER_LABEL = 94,
        UPDATE_CUSTOM_FILTER_LABEL = 95,
        DELETE_CUSTOM_FILTER_LABEL = 96
    }
}

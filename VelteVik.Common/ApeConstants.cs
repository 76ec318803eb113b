/*
 * Holds shared constants and process-wide switches for the client. These cover id ranges that keep
 * client-generated ids apart from server ids, per-platform version header names, signature and
 * thumbnail size limits, and decimal comparison with a tolerance. The class also packs a list of
 * values into one string joined by a control character and splits that string back into records.
 * The settable static properties and fields are global mutable state, so a change made by any
 * caller is seen by every later reader in the process.
 */
namespace VelteVik.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    public static class ApeConstants
    {
        [Display(Description = "Minimum SubmitterTransactionId to generate for a client device. This just makes it easy to differentiate server ids from client ones.")]
        public const int MinSubmitterTransactionId = 0x3fffffff;

        [Display(Description = "Maximum Id to give an entity created on the client. This is a large negative number and counts backwards.")]
        public const int MaxNextId = -1073741824;

        public const string UwpWarnVersionHeader = "X-APE-Win-Warn-Version";
        public const string UwpLockoutVersionHeader = "X-APE-Win-Lockout-Version";
        public const string AndroidWarnVersionHeader = "X-APE-Android-Warn-Version";
        public const string AndroidLockoutVersionHeader = "X-APE-Android-Lockout-Version";

        /// <summary>
        /// Settable, unlike the per-platform constants above, so the placeholder default can be
        /// replaced at runtime, for example with UwpWarnVersionHeader.
        /// </summary>
        public static string WarnVersionHeader { get; set; } = "X-APE-Unknown-Warn-Version";

        public static string LockoutVersionHeader { get; set; } = "X-APE-Unknown-Lockout-Version";

        public const string WarnMessageText = "Your app is out of date and will soon be incompatible with the server. Please upgrade urgently to avoid any disruption.";
        public const string LockoutMessageText = "Your app is very out of date so you have been locked out and can no longer syncronise. You have read-only access to local data but this may be out of date. Please upgrade immediately.";

        [Display(Description = "Refresh rate to use while committing changes to server.")]
        public readonly static TimeSpan CommittingRefreshRate = TimeSpan.FromMilliseconds(1000d);

        public const int SignatureIsDefinedThresholdBytes = 200;
        public const int SignatureMaxWidth = 300;
        public const int SignatureMaxHeight = 100;

        public const int ThumbnailMaxWidth = 160;
        public const int ThumbnailMaxHeight = 160;

        /// <summary>
        /// Compare valuse using comparison delta to avoid false inequalities.
        /// </summary>
        /// <param name="decimal1">Left value of comparison.</param>
        /// <param name="decimal2">Right value of comparison.</param>
        public static int CompareToWithComparisonDelta(decimal decimal1, decimal decimal2)
        {
            // Differences strictly smaller than ComparisonDelta count as equal. Comparing
            // 1.00000005m with 1.0m gives 0. Comparing 1.0000001m with 1.0m differs by exactly the
            // delta, so it falls through to CompareTo and gives 1.
            return Math.Abs(decimal1 - decimal2) < ComparisonDelta ? 0 : decimal1.CompareTo(decimal2);
        }

        /// <summary>
        /// Shows up to six decimal places and drops trailing zeros, so 1.50m displays as "1.5" and
        /// 2.0m as "2".
        /// </summary>
        public const string DecimalDisplayFormat = "0.######";

        /// <summary>
        /// Gets a decimal with a small value that is just large enough to represent a difference to a user.
        /// </summary>
        public const decimal ComparisonDelta = 0.0000001m;

        public static bool RequireFullSyncBeforeProjectSelection { get; set; }

        public const int MinimumClientReferenceEntropyForUseAsId = 12;

        public static bool DoesClientReferenceMeetMinimumEntropyForUseAsId(string clientReference)
        {
            // Null fails. Otherwise the string needs at least 12 characters and at least 12
            // distinct characters, so "abcdefghijkl" passes while "aaaaaaaaaaaa", with one
            // distinct character, fails.
            return clientReference == null
                ? false
                : clientReference.Length >= MinimumClientReferenceEntropyForUseAsId
                    && clientReference.ToCharArray().Distinct().Count() >= MinimumClientReferenceEntropyForUseAsId;
        }

        public static string RecordSeparator = new string((char)30, 1);

        public static List<string> SplitRecords(string records)
        {
            // Null, empty and whitespace-only input all give an empty list rather than a list
            // holding one empty record.
            if (string.IsNullOrWhiteSpace(records))
            {
                return new List<string>();
            }

            // StringSplitOptions.None keeps empty entries, so two adjacent separators yield an
            // empty string between them.
            return records
                    .Split(new string[] { RecordSeparator }, StringSplitOptions.None)
                    .ToList();
        }

        public static string JoinRecords<T>(IList<T> records) where T : class
        {
            // Null or empty input gives null, not an empty string, and SplitRecords turns that
            // null back into an empty list.
            if (records == null || records.Count == 0)
            {
                return null;
            }

            // Null items are dropped and duplicate ToString results are kept once. A list of "a",
            // null, "a", "b" therefore joins to just "a" and "b", and splitting the result gives
            // two records, not four.
            var postList = records
                .Where(item => item != null)
                .Select(item => item.ToString())
                .Distinct()
                .ToList();

            return string.Join(RecordSeparator, postList);
        }

        public static bool ViewModelsAreDirectlyBoundToUi { get; set; } = true;

        public static int ResetListWhenItemsChangedGreaterThan = 10;

        public static bool WbsPickerSupportsHierarchy { get; set; } = true;

        public static bool ManageNavigationInForm { get; set; } = true;
    }
}

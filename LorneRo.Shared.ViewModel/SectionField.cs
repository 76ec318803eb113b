/*
 * Each class converts between a form field's stored text (FormField.Value) and a typed value:
 * plain or email text, project data for formulas, preset read-only text, file attachments,
 * numbers, dates, date ranges, date-times and times. Each subclass supplies the conversion,
 * display and equality overrides of SectionFieldBase<T>. Setters write a fixed text format that
 * the matching getter parses back. Fields whose values are derived re-raise property-change
 * notifications when they are reset or written, so bound views refresh.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System.Runtime.CompilerServices;
using VelteVik.Data.Extensions;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace LorneRo.Shared.ViewModel {
    public class StringSectionField : SectionFieldBase<string> {
        /// <summary>
        /// Returns 255 only when the field type is String; any other type, or a null Field, gives
        /// 100000.
        /// </summary>
        public int MaxLength {
            get {
                if (Field?.FieldType == FieldBase.FieldTypes.String)
                    return 255;
                else
                    return 100000;
            }
        }

        protected override string GetTypedValue() {
            return FormField?.Value;
        }

        protected override void SetTypedValue(string value) {
            // Blank or whitespace-only input is stored as null rather than an empty string. Other
            // text is stored as given, untrimmed.
            FormField.Value = string.IsNullOrWhiteSpace(value) ? null : value;
        }

        protected override IEnumerable<string> InternalValidate() {
            // Only email controls with a non-blank value are checked, so every other field yields
            // no messages.
            if (Field.ControlType == FieldBase.ControlTypes.Email && !string.IsNullOrWhiteSpace(FormField.Value)) {
                bool emailIsValid = false;
                // The flag is read right after this call, so only callback runs finished by then
                // count. If the callback never runs, the flag stays false and the error is
                // yielded.
                Memo.ExtractEmailAndNameFromString(FormField.Value, email => {
                    // The anchors \A and \z require the whole extracted address to match: a local
                    // part, "@", a domain containing at least one dot, and a final label of
                    // letters only.
                    emailIsValid = Regex.Match(
                        email,
                        @"\A[\w\+-.]+@[a-z\d-\.]+\.[a-z]+\z"
                    ).Success;
                });

                if (!emailIsValid)
                    yield return $"{DisplayName} does not contain a valid email address";
            }
        }
    }

    public class ProjectSectionField : StringSectionField {
        /// <summary>
        /// Maps the formula property names "number", "address" and "desc" to the project's job
        /// number, address and description. Any other name falls through to the base result.
        /// </summary>
        public override FormulaResult GenerateFormulaResult(string prop) {
            // The lookup runs on every call, even for names handled by the base. If no project is
            // found, each mapped name yields a null text value.
            var project = ProjectStateContainer.CoreStateContainer.Projects.GetById(Form?.ProjectId);
            if (prop == "number") {
                return FormulaResult.TextValue(project?.JobNumber);
            } else if (prop == "address") {
                return FormulaResult.TextValue(project?.Address);
            } else if (prop == "desc") {
                return FormulaResult.TextValue(project?.Description);
            } else
                return base.GenerateFormulaResult(prop);
        }
    }

    public class ReadOnlySectionField : StringSectionField {
        /// <summary>
        /// Makes the first DisplayValue read run Reset once, so the stored value is filled from
        /// Field.Details before first display. Later reads keep whatever the value has become.
        /// </summary>
        private bool _hasInited = false;
        public override string DisplayValue {
            get {
                if (!_hasInited) {
                    _hasInited = true;
                    Reset();
                }

                return base.DisplayValue;
            }
        }

        public bool HasUniqueValuePerRow {
            get {
                // True only inside a row (non-null RowNumber) when Details is a bracketed list
                // with a comma. For example "[a,b]" gives true, while "[a]" and "a,b" give false.
                return Parent?.RowNumber != null && Field.Details.StartsWith("[") && Field.Details.EndsWith("]") ? Field.Details.Contains(",") : false;
            }
        }

        public override void Reset() {
            // Begins with the raw Details text, so if the per-row lookup throws, the value stays
            // the whole Details string.
            FormField.Value = Field.Details;
            try {
                // Picks the element at FormulaRowIndex. An index past the end throws, and the
                // exception is logged with the field's id and types instead of propagating.
                if (HasUniqueValuePerRow)
                    FormField.Value = Field.DetailsAsArray()[FormulaRowIndex];
            } catch (Exception ex) {
                Log.Exception(ex, new { Field.Id, Field.FieldType, Field.ControlType });
            }

            base.Reset();
        }
    }


    public class FileAttachmentSectionField : ReadOnlySectionField {
        /// <summary>
        /// Cache for FileAttachments. Reset sets it to null so the next read rebuilds the list.
        /// </summary>
        public List<SectionFieldFile> _fileAttachments;

        public bool CanAddAttachment {
            get {
                var limit = Field?.FileAttachmentLimit;
                var attachmentsLength = FileAttachments.Count;
                // Both sides are nullable-lifted, so a missing Field or limit makes the comparison
                // false. With a limit of 3, two files allow adding and three do not.
                return limit > attachmentsLength;
            }
        }

        public bool CanModifyAttachments {
            get {
                // The negation is applied to a bool?, so a null TemplatedItem gives false through
                // the ??. Otherwise the result is the inverse of ReadOnly.
                return !TemplatedItem?.ReadOnly ?? false;
            }
        }

        public List<SectionFieldFile> FileAttachments {
            get {
                // Builds the list once, ordered by Position, and wraps each association with a
                // back-reference to this field. If FormSectionField is null, the chain yields null
                // and nothing is cached.
                return _fileAttachments ?? (_fileAttachments = FormSectionField?.FileAttachmentAssociations.
                    GetItems().OrderBy(a => a.Position).
                    Select(a => new SectionFieldFile(a, this)).ToList());
            }
        }

        public async Task DeleteFileAttachment(SectionFieldFile fileField) {
            var result = await App.ShowPrompt(new AppMessage { Title = "Remove Attachment?", Text = "Are you sure you want to remove this attachment?" });
            if (!result)
                return;

            var attachments = FormSectionField?.FileAttachmentAssociations;
            if (attachments != null) {
                // Removes the association, then renumbers positions before Reset discards the
                // cached list. The rebuilt list is therefore ordered by the updated positions.
                attachments.Remove(fileField.Blob);
                attachments.NormalizePositions();
                Reset();
            }
        }

        public async Task AddFileAttachment() {
            // The limit is checked before the file picker opens, so the user is never asked for a
            // file that could not be added.
            if (!CanAddAttachment) {
                await App.ShowMessage(new AppMessage { Text = "The maximum number of files has been reached.", Title = "Max Attachments Reached" });
                return;
            }

            var fileDetail = await App.GetUserSelectedFile();
            var file = fileDetail?.Item1;
            var bytes = fileDetail?.Item2;
            // A cancelled pick, or one missing either the file or its bytes, returns without
            // changing anything.
            if (file == null || bytes == null)
                return;

            // The association is appended before the bytes are saved. When FormSectionField is
            // null, nothing is appended, but the save still runs.
            FormSectionField?.FileAttachmentAssociations.Append(new FileAttachmentAssociation { BlobFile = file });

            await ProjectStateContainer.SaveAttachment(file, bytes);

            Reset();
        }

        public override void Reset() {
            // The base Reset writes Details into the value first. Only then is the cache dropped
            // and the binding notified, so the view reads a fresh list.
            base.Reset();
            _fileAttachments = null;
            OnPropertyChanged("FileAttachments");

        }

        public override bool FieldHasValue() {
            // Presence is judged by the attachment count, not by the stored text.
            return FileAttachments.Count > 0;
        }
    }


    public class NumericSectionField : StringSectionField {
        public static void NormalizeValue(Func<string> get, Action<string> set) {
            var val = get();
            // Pads incomplete numeric entry so it parses: "." becomes ".0", "-" becomes "-0" and
            // "-." becomes "-.0". Any other value is left alone, and set is only called when
            // something changed.
            val += val == "." || val == "-" || val == "-." ? "0" : string.Empty;
            if (get() != val)
                set(val);
        }

        protected override void SetTypedValue(string value) {
            // Unlike the string base, surrounding whitespace is trimmed before storing.
            FormField.Value = string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        public override void PreSave() {
            base.PreSave();
            // Goes through TypedValue rather than FormField.Value, so a padded value is stored
            // through SetTypedValue.
            NormalizeValue(() => TypedValue, val => TypedValue = val);
        }
    }


    public class DateSectionField : SectionFieldBase<DateTimeOffset?> {
        public bool CanClear {
            get {
                // Clearing is offered only for ShortDateTime fields that currently hold a value.
                return HasValue && Field?.FieldType == FieldBase.FieldTypes.ShortDateTime;
            }
        }

        public override string DisplayValue {
            get {
                return (TypedValue?.Date).ToLongDate();
            }
        }

        protected override DateTimeOffset? GetTypedValue() {
            DateTimeOffset finalDate;
            // A failed parse leaves the out value at its default, which equals
            // DateTimeOffset.MinValue. Unparseable or null text therefore maps to null, as does a
            // parsed value exactly equal to MinValue.
            DateTimeOffset.TryParse(FormField.Value, out finalDate);
            if (finalDate != DateTimeOffset.MinValue) {
                return finalDate;
            }

            return null;
        }

        protected override void SetTypedValue(DateTimeOffset? value) {
            // Only the calendar date is written; the time of day and the offset are dropped.
            FormField.Value = value == null || value == DateTimeOffset.MinValue ?
                                    null :
                                    value.Value.ToString("yyyy-MM-dd");
        }

        protected override bool TypedValuesAreEqual(DateTimeOffset? value1, DateTimeOffset? value2) {
            // Compares calendar days only. A null is treated as DateTimeOffset's default before
            // comparing.
            return value1.GetValueOrDefault().Date == value2.GetValueOrDefault().Date;
        }

        public override void OnPropertyChanged(string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            // CanClear is derived from Field and HasValue, so a change to either is re-announced
            // as a change to CanClear.
            if (propertyName == "Field" || propertyName == "HasValue")
                OnPropertyChanged("CanClear");
        }

        public override FormulaResult GenerateFormulaResult(string prop) {
            // The prop name is ignored; every formula property yields this date.
            return FormulaResult.DateTimeValue(TypedValue?.DateTime);
        }
    }


    public class DateRangeSectionField : SectionFieldBase<DateRangeSectionField.Range> {
        /// <summary>
        /// Dates at or before this bound are treated as empty by the Range setters.
        /// </summary>
        public static DateTimeOffset MinValue = new DateTimeOffset(new DateTime(1950, 1, 1));

        public class Range {
            public DateTimeOffset? _from;
            public DateTimeOffset? _to;

            public DateTimeOffset? From {
                get { return _from; }
                set {
                    // Values at or before MinValue are stored as null. Then, if both ends are set
                    // and To falls on an earlier day than From, the two are swapped.
                    _from = value == null || value <= MinValue ? null : value;
                    CheckDateOrder(value);
                }
            }

            public DateTimeOffset? To {
                get { return _to; }
                set {
                    _to = value == null || value <= MinValue ? null : value;
                    CheckDateOrder(value);
                }
            }

            protected void CheckDateOrder(DateTimeOffset? val) {
                if (_to != null && _from != null) {
                    if (_to.Value.Date < _from.Value.Date) {
                        var swapDate = _from;
                        _from = _to;
                        _to = swapDate;
                    }
                }
            }

            /// <summary>
            /// Returns a new Range instead of mutating this one, so assigning it to TypedValue goes
            /// through the setter. If From is on day 10 and the new To is on day 5, the result runs
            /// from day 5 to day 10.
            /// </summary>
            public Range UpdateTo(DateTimeOffset? to) {
                var f = From;
                if (f != null && to != null) {
                    if (f.Value.Date > to.Value.Date) {
                        return new Range { From = to, To = f };
                    }
                }

                return new Range { From = f, To = to };
            }

            public Range UpdateFrom(DateTimeOffset? from) {
                var t = To;

                if (from != null && t != null) {
                    if (from.Value.Date > t.Value.Date) {
                        return new Range { From = t, To = from };
                    }
                }

                return new Range { From = from, To = t };
            }

            public override string ToString() {
                return string.Join(" ", ToStringComponents());
            }

            /// <summary>
            /// Only non-null ends produce text, giving "from X to Y", "from X", "to Y" or an empty
            /// string. GetTypedValue parses these forms back.
            /// </summary>
            protected IEnumerable<string> ToStringComponents() {
                if (From != null)
                    yield return $"from {From:dd-MMM-yyyy}";
                if (To != null)
                    yield return $"to {To:dd-MMM-yyyy}";
            }
        }

        public bool CanClear {
            get {
                return HasValue;
            }
        }

        public DateTimeOffset? FromTypedValue {
            get {
                return TypedValue.From;
            }
            set {
                // Replaces the whole range and keeps the current To, swapping the ends if the new
                // From is later.
                TypedValue = TypedValue.UpdateFrom(value);
            }
        }

        public bool HasFromTypedValue {
            get {
                return FromTypedValue != null;
            }
        }

        public DateTimeOffset? ToTypedValue {
            get {
                return TypedValue.To;
            }
            set {
                TypedValue = TypedValue.UpdateTo(value);
            }
        }

        public bool HasToTypedValue {
            get {
                return ToTypedValue != null;
            }
        }

        public SectionFieldOptions PredefinedRanges { get; private set; }

        /// <summary>
        /// Offers five preset ranges; picking one fills TypedValue through the handler below.
        /// </summary>
        public DateRangeSectionField() {
            PredefinedRanges = new SectionFieldOptions(null);
            PredefinedRanges.SetOptions(new List<string> { "Today", "This Week", "This Month", "Last Week", "Last Month" }, null, null);
            PredefinedRanges.SelectionChanged += PredefinedRanges_SelectionChanged;
        }

        private void PredefinedRanges_SelectionChanged(object sender, System.EventArgs e) {
            try {
                // The handler unsubscribes while it clears IsSelected on every item, so that any
                // event those changes raise does not re-enter it. The finally block resubscribes
                // even if the body throws.
                PredefinedRanges.SelectionChanged -= PredefinedRanges_SelectionChanged;
                var selection = PredefinedRanges.FirstOrDefault(item => item.IsSelected);
                PredefinedRanges.ForEach(item => item.IsSelected = false);

                // Defaults to today, which applies when the selected text matches no case.
                var start = DateTime.Today;
                var end = DateTime.Today;

                switch (selection.Text) {
                    case "Today":
                        start = DateTime.Today;
                        end = DateTime.Today;
                        break;
                    case "This Week":
                        // Runs from the Monday of the current week through the following Sunday.
                        start = StartOfWeek(DateTime.Today, DayOfWeek.Monday);
                        end = start.AddDays(6);
                        break;
                    case "This Month":
                        // Subtracting (Day - 1) days lands on the first of the month; on day 17,
                        // AddDays(-16) gives the 1st. The end is the first of the next month minus
                        // one day.
                        start = DateTime.Today.AddDays((DateTime.Today.Day * -1) + 1);
                        end = start.AddMonths(1).AddDays(-1);
                        break;
                    case "Last Week":
                        // Runs from the Monday one week before this week's Monday through the
                        // Sunday just before this week's Monday.
                        start = StartOfWeek(DateTime.Today, DayOfWeek.Monday).AddDays(-7);
                        end = StartOfWeek(DateTime.Today, DayOfWeek.Monday).AddDays(-1);
                        break;
                    case "Last Month":
                        // Takes the first of this month back one month, then ends on the last day
                        // of that month.
                        start = DateTime.Today.AddDays((DateTime.Today.Day * -1) + 1).AddMonths(-1);
                        end = start.AddMonths(1).AddDays(-1);
                        break;
                }

                // Each DateTime converts implicitly to a DateTimeOffset, which carries the local
                // offset.
                TypedValue = new Range {
                    From = start,
                    To = end
                };
            } finally {
                PredefinedRanges.SelectionChanged += PredefinedRanges_SelectionChanged;
            }
        }

        public static DateTime StartOfWeek(DateTime dt, DayOfWeek startOfWeek) {
            // The difference is the number of days since the week start. For a Wednesday (3) with
            // Monday (1), diff is 2. For a Sunday (0), diff is -1, which becomes 6 and moves back
            // to Monday.
            int diff = dt.DayOfWeek - startOfWeek;
            if (diff < 0)
                diff += 7;

            return dt.AddDays(-1 * diff).Date;
        }

        protected override Range GetTypedValue() {
            var range = new Range();

            var value = FormField.Value ?? string.Empty;
            // The "from"/"to" checks ignore case, but Split matches the words exactly. For "from A
            // to B", the split gives " A " and " B ": the first part becomes From and the last
            // part becomes To.
            if (value.ContainsIgnoreCase("from")) {
                var fromValue = (FormField.Value ?? string.Empty).Split(new[] { "from", "to" }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
                range.From = fromValue.ToDate();
            }

            if (value.ContainsIgnoreCase("to")) {
                var toValue = (FormField.Value ?? string.Empty).Split(new[] { "from", "to" }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
                range.To = toValue.ToDate();
            }

            return range;
        }

        protected override void SetTypedValue(Range value) {
            // A null range is stored as an empty string, not null. The four derived properties are
            // announced because they all read from this text.
            FormField.Value = value?.ToString() ?? string.Empty;
            OnPropertyChanged("FromTypedValue");
            OnPropertyChanged("HasFromTypedValue");
            OnPropertyChanged("ToTypedValue");
            OnPropertyChanged("HasToTypedValue");
        }

        protected override bool TypedValuesAreEqual(Range value1, Range value2) {
            // Compares both ends by calendar day only, with null ends treated as the default
            // value.
            return (value1?.From).GetValueOrDefault().Date == (value2?.From).GetValueOrDefault().Date && (value1?.To).GetValueOrDefault().Date == (value2?.To).GetValueOrDefault().Date;
        }

        public override void OnPropertyChanged(string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            if (propertyName == "Field" || propertyName == "HasValue")
                OnPropertyChanged("CanClear");
        }

        public override void Reset() {
            base.Reset();
            // The derived From and To properties are recomputed from the reset text, so bindings
            // are told to re-read them.
            OnPropertyChanged("FromTypedValue");
            OnPropertyChanged("HasFromTypedValue");
            OnPropertyChanged("ToTypedValue");
            OnPropertyChanged("HasToTypedValue");
        }
    }

    public class DateTimeSectionField : SectionFieldBase<DateTimeOffset?> {
        protected override DateTimeOffset? GetTypedValue() {
            DateTimeOffset finalDate;
            DateTimeOffset.TryParse(FormField.Value, out finalDate);
            if (finalDate != DateTimeOffset.MinValue) {
                return finalDate;
            }

            return null;
        }

        protected override void SetTypedValue(DateTimeOffset? value) {
            FormField.Value = value == null || value == DateTimeOffset.MinValue ?
                                    null :
                                    value.Value.UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ssZ");
        }

        public override string DisplayValue {
            get {
                // Parses the stored text directly and shows it in local time, formatted for the
                // current culture.
                var typedVal = GetTypedValue();
                return typedVal?.ToLocalTime().ToString();
            }
        }

        protected override bool TypedValuesAreEqual(DateTimeOffset? value1, DateTimeOffset? value2) {
            // Compares both values as instants, so the same moment written with different offsets
            // counts as equal. A null becomes the default value first.
            return value1.GetValueOrDefault().ToUniversalTime() == value2.GetValueOrDefault().ToUniversalTime();
        }

        public override FormulaResult GenerateFormulaResult(string prop) {
            return FormulaResult.DateTimeValue(TypedValue?.DateTime);
        }
    }

    public class TimeSectionField : SectionFieldBase<TimeSpan?> {
        /// <summary>
        /// Writes the time with a TZDB zone id. The system zone is resolved once, when the type
        /// initializes, so a later change to the system zone is not picked up.
        /// </summary>
        static NodaTime.Text.ZonedDateTimePattern _pattern = NodaTime.Text.ZonedDateTimePattern.CreateWithInvariantCulture("HH:mm:ss z", NodaTime.DateTimeZoneProviders.Tzdb);
        static NodaTime.Text.LocalDateTimePattern _localPattern = NodaTime.Text.LocalDateTimePattern.CreateWithInvariantCulture("HH:mm:ss");
        static NodaTime.DateTimeZone _systemTimeZone = NodaTime.DateTimeZoneProviders.Tzdb.GetSystemDefault();

        public int TimepickerIntervalMinutes {
            get {
                // Uses the field's picker interval when it is positive; otherwise, or when Field
                // is null, the interval is 1 minute.
                return Field?.TimepickerInterval > 0 ? Field?.TimepickerInterval ?? 1 : 1;
            }
        }

        protected override TimeSpan? GetTypedValue() {
            return FormField.Value.ToTime();
        }

        protected override void SetTypedValue(TimeSpan? value) {
            if (value != null) {
                // The span is added to a fixed reference day, so spans of a day or more roll
                // forward and only the time of day is formatted. Lenient zone mapping resolves
                // local times that are skipped or ambiguous because of daylight-saving changes.
                // For example, 9:30 is written as "09:30:00" followed by the zone id.
                var v = new DateTime(2000, 1, 1).Add(value.Value);
                var zonedTime = NodaTime.LocalDateTime.FromDateTime(v).InZoneLeniently(_systemTimeZone);
                FormField.Value = _pattern.Format(zonedTime);
            } else {
                FormField.Value = null;
            }
        }

        protected override bool TypedValuesAreEqual(TimeSpan? value1, TimeSpan? value2) {
            // Two nulls are equal and a single null is unequal. Otherwise the spans must match
            // exactly.
            if (value1 == null && value2 == null)
                return true;

            if (value1 == null || value2 == null)
                return false;

            return value1.GetValueOrDefault() == value2.GetValueOrDefault();
        }
    }
}

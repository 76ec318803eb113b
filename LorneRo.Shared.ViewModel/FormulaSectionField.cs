/*
 * Computes a formula field's value. A precompiled formula goes through a pluggable evaluator;
 * otherwise the field's parse tree is interpreted against its sibling fields. FormulaResult
 * carries the result as a string plus a result type. Reset evaluates compiled formulas, writes the
 * value and type to FormField, and calls base.Reset only when either one changed. GetTypedValue
 * then formats that stored value for display by type. The static EvaluateContext lets one
 * evaluator, and its IsEvaluatedCache, be shared by everything that runs during the outermost
 * Reset, which creates it and disposes of it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;
using Extensions = VelteVik.Data.Extensions.Extensions;

namespace LorneRo.Shared.ViewModel
{
    public class FormulaResult
    {
        public FormulaResultType Type { get; set; }
        public String Value { get; set; }
        
        public static FormulaResult TextValue(String v) { return new FormulaResult() { Type = FormulaResultType.TextValue, Value = v }; }
        /// <summary>
        /// A null string gives UndefinedValue instead of NumberValue; the int and double overloads
        /// route null here.
        /// </summary>
        public static FormulaResult NumberValue(String v) { return new FormulaResult() { Type = v != null ? FormulaResultType.NumberValue : FormulaResultType.UndefinedValue, Value = v }; }
        public static FormulaResult NumberValue(int? v) { return NumberValue(v.HasValue ? v.Value.ToString() : null); }
        public static FormulaResult NumberValue(double? v) { return NumberValue(v.HasValue ? v.Value.ToString() : null); }
        public static FormulaResult TimeValue(String v) { return new FormulaResult() { Type = FormulaResultType.TimeValue, Value = v }; }
        /// <summary>
        /// Null gives an empty string. A value is formatted as given, with a literal Z appended,
        /// e.g. 2024-03-01 14:05:09 becomes "2024-03-01T14:05:09Z".
        /// </summary>
        public static FormulaResult DateTimeValue(DateTime? v) { if (!v.HasValue) { return DateTimeValue(""); } return DateTimeValue(v.Value.ToString("yyyy-MM-ddTHH:mm:ssZ")); }
        public static FormulaResult DateTimeValue(String v) { return new FormulaResult() { Type = FormulaResultType.DateTimeValue, Value = v }; }
        /// <summary>
        /// Null gives an empty string; otherwise each part is padded to two digits, e.g. 9:05:03
        /// becomes "09:05:03".
        /// </summary>
        public static FormulaResult TimeValue(TimeSpan? v) { if (!v.HasValue) { return TimeValue(""); } return TimeValue(string.Format("{0:D2}:{1:D2}:{2:D2}", v.HasValue ? v.Value.Hours : (int?)null, v.HasValue ? v.Value.Minutes : (int?)null, v.HasValue ? v.Value.Seconds : (int?)null)); }
        /// <summary>
        /// Date-only text; null gives a text result with a null value.
        /// </summary>
        public static FormulaResult TextValue(DateTime? v) { return TextValue(v.HasValue ? v.Value.ToString("yyyy-MM-dd") : null); }
    }

    public class FormulaSectionField : StringSectionField
    {
        /// <summary>
        /// Must be assigned before any compiled formula is evaluated; it receives the field being
        /// evaluated.
        /// </summary>
        public static Func<SectionFieldBase, IFormulaEvaluator> FormulaEvaluatorConstructor;
        /// <summary>
        /// Static, so it is shared by every formula field while an outermost Reset is running.
        /// </summary>
        public static IFormulaEvaluator EvaluateContext;

        private Formula _formula;

        public override bool IsVisible
        {
            get
            {
                // Hidden formula fields are never visible, and a null Field also counts as not
                // visible.
                return Field?.Hidden == false && base.IsVisible;
            }
        }

        protected override string GetTypedValue()
        {
            if (!string.IsNullOrWhiteSpace(Field.CompiledFormula)) //Has been precompiled
            {
                // A missing result type is treated as a number.
                var resultType = FormField.FormulaResultType != null ? (FormulaResultType)FormField.FormulaResultType.Value : FormulaResultType.NumberValue;
                if (resultType == FormulaResultType.NumberValue)
                {
                    decimal d;
                    // Trims to at most six decimals, e.g. "3.50000" shows as "3.5" and "2.0000001"
                    // as "2". Unparsable text falls through to the raw value.
                    if (decimal.TryParse(FormField.Value, NumberStyles.Any, null, out d))
                    {
                        return d.ToString("0.######"); //Make it clean
                    }
                }
                else if (resultType == FormulaResultType.TimeValue)
                {
                    // "14:05:30" shows as "14:05"; values without exactly three parts are returned
                    // unchanged.
                    var parts = FormField.Value.SplitAndTrim(':');
                    if (parts.Count == 3)
                    {
                        return string.Join(":", parts.Take(2)); //Get just the time portion, Force HH:mm (drop seconds)
                    }
                }
                return FormField.Value;
            }

            // Parsed once per instance and reused on later reads.
            _formula = _formula ?? Formula.Parse(Field.ParseTree);
            // Positional list over the siblings. Formula siblings supply their stored value rather
            // than being computed again.
            var exprs = Parent.Items.Select(item => (item is FormulaSectionField) ? item.FormField.Value : ((object)item.GetRawValue())).ToList();
            var result = _formula.Parse(new Formula.ParseContext() { StateContainer = ProjectStateContainer.CoreStateContainer, Expressions = exprs });

            // On error the stored value is the error text, while the caller gets
            // ToStringForDisplay.
            FormField.Value = result.IsError ? result.Error : result.ToString();
            return result.ToStringForDisplay();
        }

        public override void Reset()
        {
            if (!string.IsNullOrWhiteSpace(Field.CompiledFormula)) //Has been precompiled
            {
                // True only when no context exists yet. A Reset that runs while another holds the
                // context reuses it and leaves disposal to the outermost one.
                var initialContext = EvaluateContext == null;
                try
                {
                    EvaluateContext = EvaluateContext ?? FormulaEvaluatorConstructor(this);
                    var rowIndex = FormulaRowIndex;
                    var grv = EvalCompiledFormula(Field.CompiledFormula, rowIndex);
                    if (Field.FieldType == FieldBase.FieldTypes.TextValue)
                    {
                        // Text results are capped at 255 characters, e.g. a 300-character result
                        // keeps its first 255.
                        grv.Value = string.IsNullOrEmpty(grv.Value) ? grv.Value : grv.Value.Substring(0, Math.Min(grv.Value.Length, 255));
                    }
                    // base.Reset runs only when the value or result type changed, so an unchanged
                    // result triggers nothing further.
                    if (FormField.Value != grv.Value
                        || FormField.FormulaResultType != (int)grv.Type)
                    {
                        FormField.Value = grv.Value;
                        FormField.FormulaResultType = (int)grv.Type;
                        base.Reset();
                    }
                }
                finally
                {
                    // Runs even when evaluation throws, so the outermost Reset always disposes of
                    // and clears the shared context.
                    if (initialContext)
                    {
                        if (EvaluateContext != null)
                        {
                            EvaluateContext.Dispose();
                        }
                        EvaluateContext = null;
                    }
                }
            }
            else
            {
                base.Reset();
            }
        }

        protected FormulaResult EvalCompiledFormula(String compiledFormula, int rowIndex)
        {
            var formulaEvaluator = EvaluateContext ?? FormulaEvaluatorConstructor(this);
            var cacheIdentityList = formulaEvaluator.CacheGet("IsEvaluatedCache") as HashSet<String>;
            if (cacheIdentityList == null)
            {
                cacheIdentityList = new HashSet<string>();
                formulaEvaluator.CacheSet("IsEvaluatedCache", cacheIdentityList);
            }
            // Within one evaluator, a field whose Id is already recorded returns its stored value
            // and type instead of being evaluated again. The Id is added only after Evaluate
            // returns, so a throwing evaluation is retried later.
            if (cacheIdentityList.Contains(Id))
            {
                var resultType = FormField.FormulaResultType != null ? (FormulaResultType)FormField.FormulaResultType.Value : FormulaResultType.NumberValue;
                return new FormulaResult() { Type = resultType, Value = FormField.Value };
            }
            var grv = formulaEvaluator.Evaluate(compiledFormula, rowIndex);
            cacheIdentityList.Add(Id);
            return grv;
        }
    }
}

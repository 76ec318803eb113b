/*
 * Checks section-field behaviour in isolation: validation, numeric completion on save, formula
 * evaluation and its caching, file-state notices, parsed formulas that read sibling fields,
 * memo-linked attach actions, and copying inline images between table cells. Bind attaches each
 * field to an empty form and a template field before the checks. Formula tests install the
 * counting Evaluator through static hooks on FormulaSectionField and clear them in finally,
 * because every formula field reads those hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorneRo.Shared.ViewModel;
using LorneRo.Tests.WebApi;
using VelteVik.Data.Storage.Model;
using Xunit;

namespace LorneRo.Tests.ViewModel
{
    public class SectionFieldTests
    {
        /// <summary>
        /// Sets Form, Field and a FormSectionField whose FieldId matches the template field and
        /// whose Value is the starting text; it returns the same object typed as T, so callers keep
        /// the concrete field type.
        /// </summary>
        private static T Bind<T>(T sectionField, TemplateSectionField field, string value = null) where T : SectionFieldBase
        {
            sectionField.Form = new Form();
            sectionField.Field = field;
            sectionField.FormField = new FormSectionField { FieldId = field.Id, Value = value };
            return sectionField;
        }

        // Stands in for the platform's formula evaluator (the app sets FormulaSectionField.FormulaEvaluatorConstructor).
        private class Evaluator : IFormulaEvaluator
        {
            private readonly Dictionary<string, object> _cache = new Dictionary<string, object>();
            /// <summary>
            /// Canned results keyed by compiled formula text; Evaluate on a key not set here throws
            /// from the dictionary indexer.
            /// </summary>
            public Dictionary<string, FormulaResult> Results = new Dictionary<string, FormulaResult>();
            /// <summary>
            /// Counts Evaluate calls, so a test can tell a reused result from a fresh evaluation.
            /// </summary>
            public int Evaluations;
            /// <summary>
            /// Records whether the field disposed the evaluator: one built through
            /// FormulaEvaluatorConstructor is disposed after Reset, while a shared EvaluateContext
            /// is not.
            /// </summary>
            public bool Disposed;

            public bool RecurseFormulas { get; set; }

            public FormulaResult Evaluate(string compiledFormula, int rowIndex)
            {
                Evaluations++;
                return Results[compiledFormula];
            }

            public object CacheGet(string key) => _cache.TryGetValue(key, out var value) ? value : null;
            public void CacheSet(string key, object value) => _cache[key] = value;
            public void Dispose() => Disposed = true;
        }

        [Fact]
        public void MandatoryAndEmailFieldsValidate()
        {
            var name = Bind(new StringSectionField(), new TemplateSectionField { Id = 1, DisplayName = "Name", Mandatory = true });
            // The message quotes the field's display name.
            Assert.Equal(new[] { "'Name' must be completed" }, name.Validate().ToArray());
            name.TypedValue = "Slab pour level 3";
            Assert.Empty(name.Validate());

            // a field the form fills itself (the sequence number) is never asked for
            var number = Bind(new StringSectionField(), new TemplateSectionField { Id = 2, DisplayName = "No.", Mandatory = true, FieldType = FieldBase.FieldTypes.FT_SEQUENCE_NUMBER });
            Assert.Empty(number.Validate());

            // A starting value without an @ fails the email check; a well-formed address clears
            // it.
            var email = Bind(new StringSectionField(), new TemplateSectionField { Id = 3, DisplayName = "Recipient", ControlType = FieldBase.ControlTypes.Email }, "site at acme");
            Assert.Equal(new[] { "Recipient does not contain a valid email address" }, email.Validate().ToArray());
            email.TypedValue = "site@acme.example";
            Assert.Empty(email.Validate());
        }

        [Fact]
        public void NumberTypedAsASignOrPointIsCompletedOnSave()
        {
            var number = Bind(new NumericSectionField(), new TemplateSectionField { Id = 4, DisplayName = "Qty" });
            // A lone minus sign padded with spaces is completed to "-0" in the stored value when
            // PreSave runs.
            number.TypedValue = " - ";
            number.PreSave();
            Assert.Equal("-0", number.FormField.Value);
        }

        [Fact]
        public void CompiledFormulaShowsTheEvaluatorsResult()
        {
            var evaluator = new Evaluator();
            evaluator.Results["qty*rate"] = FormulaResult.NumberValue("12.500000");
            evaluator.Results["start+2h"] = FormulaResult.TimeValue(new TimeSpan(9, 30, 15));
            evaluator.Results["notes"] = FormulaResult.TextValue(new string('x', 300));
            FormulaSectionField.FormulaEvaluatorConstructor = field => evaluator;
            try
            {
                var total = Bind(new FormulaSectionField(), new TemplateSectionField { Id = 5, CompiledFormula = "qty*rate" });
                total.Reset();
                // The form value keeps the evaluator's raw text and records the result type, while
                // TypedValue shows 12.5 with the trailing zeros dropped.
                Assert.Equal("12.500000", total.FormField.Value);
                Assert.Equal((int)FormulaResultType.NumberValue, total.FormField.FormulaResultType);
                Assert.Equal("12.5", total.TypedValue);
                Assert.True(evaluator.Disposed);

                var finish = Bind(new FormulaSectionField(), new TemplateSectionField { Id = 6, CompiledFormula = "start+2h" });
                finish.Reset();
                // A time result of 9:30:15 shows as 09:30, hours and minutes only.
                Assert.Equal("09:30", finish.TypedValue);

                // text results are cut to the 255 characters the server keeps
                var notes = Bind(new FormulaSectionField(), new TemplateSectionField { Id = 7, CompiledFormula = "notes", FieldType = FieldBase.FieldTypes.TextValue });
                notes.Reset();
                Assert.Equal(255, notes.FormField.Value.Length);

                // a null number is an undefined value, not a number
                Assert.Equal(FormulaResultType.UndefinedValue, FormulaResult.NumberValue((int?)null).Type);
            }
            finally
            {
                // Cleared so later formula fields do not pick up this evaluator.
                FormulaSectionField.FormulaEvaluatorConstructor = null;
            }
        }

        [Fact]
        public void FormulaIsEvaluatedOnceInAnEvaluationContext()
        {
            var evaluator = new Evaluator();
            evaluator.Results["a+b"] = FormulaResult.NumberValue(3);
            FormulaSectionField.EvaluateContext = evaluator;
            try
            {
                var sum = Bind(new FormulaSectionField(), new TemplateSectionField { Id = 8, CompiledFormula = "a+b" });
                sum.Reset();
                evaluator.Results["a+b"] = FormulaResult.NumberValue(4);
                // The result now reads 4, yet the asserts expect one evaluation and the value "3":
                // within a context the first result is reused.
                sum.Reset();

                Assert.Equal(1, evaluator.Evaluations);
                Assert.Equal("3", sum.FormField.Value);
                // The context evaluator belongs to the test, so Reset leaves it undisposed.
                Assert.False(evaluator.Disposed);
            }
            finally
            {
                FormulaSectionField.EvaluateContext = null;
            }
        }

        [Fact]
        public void LinkedFormsPdfDownloadStateReachesItsListener()
        {
            var pdf = new SectionFieldPDF(new Form { Id = 60 }, ProjectBed.Create());
            var states = new List<SectionFieldFileBase.FileState>();
            pdf.OnStateChanged = args => states.Add(args.CurrentFileState);

            pdf.CurrentFileState = SectionFieldFileBase.FileState.Downloading;

            // One assignment produces exactly one notice, carrying the new state.
            Assert.Equal(new[] { SectionFieldFileBase.FileState.Downloading }, states);
        }

        [Fact]
        public void ParsedFormulaComputesFromTheFieldsBesideIt()
        {
            var project = ProjectBed.Create();
            var row = new StringSectionField { ProjectStateContainer = project };
            var qty = Bind(new NumericSectionField { ProjectStateContainer = project }, new TemplateSectionField { Id = 10, DisplayName = "Qty" }, "21");
            // The tree multiplies reference 0 by 2; reference 0 resolves to qty, the row's first
            // item, so 21 * 2 gives 42.
            var parseTree = "{\"type\":\"binary\",\"operator\":\"*\",\"expression1\":{\"type\":\"reference\",\"index\":0},\"expression2\":{\"type\":\"number\",\"number\":2}}";
            var doubled = Bind(new FormulaSectionField { ProjectStateContainer = project }, new TemplateSectionField { Id = 11, DisplayName = "Doubled", ParseTree = parseTree });
            row.AddItem(qty);
            row.AddItem(doubled);

            Assert.Equal("42", doubled.TypedValue);
            Assert.Equal("42", doubled.FormField.Value);

            // Changing qty to 2.5 changes the formula's TypedValue to 5 with no explicit Reset.
            qty.TypedValue = "2.5";
            Assert.Equal("5", doubled.TypedValue);
        }

        private class ModalApp : TestApp
        {
            /// <summary>
            /// Keeps the last view model handed to ShowModal instead of displaying it.
            /// </summary>
            public object Modal;
            public override void ShowModal<T>(T viewModel = null, bool retainOwnership = false) => Modal = viewModel;
        }

        [Fact]
        public void AttachOnAQuestionLinkedToAMemoTemplateOffersTheProjectsMemos()
        {
            var app = new ModalApp();
            // The app also serves as the settings provider for the project bed.
            var project = ProjectBed.Create(settings: app);
            project.CoreStateContainer.Templates[34] = new Template { Id = 34, Name = "Site Memo", TemplateType = TemplateType.MEMO_GENERAL };
            // The question links to template 34, registered just above as a general memo template.
            var question = Bind(new ChoiceSectionField { ProjectStateContainer = project }, new TemplateSectionField { Id = 1, DisplayName = "Memo raised?", LinkedDraftTemplateId = 34 });

            question.AttachAction();

            Assert.IsType<ProjectMemosSelectorViewModel>(app.Modal);
        }

        [Fact]
        public void TableCellTakesTheImagesOfTheCellItIsCopiedFrom()
        {
            var current = new FormSectionFieldRowField { FieldId = 5 };
            current.InlineImageAssociations.Add(new InlineImageAssociation { Id = 7, Uuid = "u", BlobFileId = 10 });
            var incoming = new FormSectionFieldRowField { FieldId = 5 };
            incoming.InlineImageAssociations.Add(new InlineImageAssociation { Id = 7, Uuid = "u" });

            // The incoming cell has the same Id and Uuid but no BlobFileId; CopyFrom fills it from
            // the current cell, giving 10.
            incoming.CopyFrom(current);

            Assert.Equal(10, incoming.InlineImageAssociations.Values.Single().BlobFileId);
        }
    }
}

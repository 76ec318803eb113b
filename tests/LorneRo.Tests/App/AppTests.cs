/*
 * Fakes the web view's script engine so that the form-state evaluator reads a made-up page answer,
 * then checks that the field results in it decide visibility and writeability by field id.
 */
using System;
using System.Threading;
using Android.Webkit;
using LorneRo.Shared.ViewModel;
using VelteVik.Data.Storage.Model;
using Xunit;

namespace LorneRo.Tests.App
{
    [Collection(AppCollection.Name)]
    public class AppTests
    {
        [Fact]
        public void FormStateEvaluatorBecomesReadyWithThePagesFieldResults()
        {
            // Only the evaluator's getState script gets this JSON, and any other script gets null;
            // in it, field 5 is hidden and read-only.
            WebView.ScriptEngine = (view, script) => script.Contains("ApeAndroidFormState.getState")
                ? "{\"canChangeImages\":true,\"fieldResults\":[{\"field_id\":5,\"isVisible\":false,\"isEnabled\":true,\"isWriteable\":false,\"enforceValidation\":true}]}"
                : null;
            try
            {
                var formState = SectionFieldBase.FormStateEvaluator(null, new Template(), null);
                var hidden = new SectionFieldBase.FormStateField(new TemplateSection(), new TemplateSectionField { Id = 5 }, new FormSectionFieldBase());
                var other = new SectionFieldBase.FormStateField(new TemplateSection(), new TemplateSectionField { Id = 6 }, new FormSectionFieldBase());

                Assert.True(SpinWait.SpinUntil(() => formState.IsReady, TimeSpan.FromSeconds(5)));
                Assert.True(formState.CanChangeImages());
                Assert.False(formState.IsVisible(hidden));
                Assert.False(formState.IsWriteable(hidden));
                // Field 6 has no entry in the results, yet counts as visible.
                Assert.True(formState.IsVisible(other));
            }
            finally
            {
                // ScriptEngine is static, so it is reset even when an assertion fails, or later
                // tests in the collection would get this answer.
                WebView.ScriptEngine = null;
            }
        }
    }
}

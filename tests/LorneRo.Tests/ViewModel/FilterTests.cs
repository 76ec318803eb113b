/*
 * Covers two parts of the view model. ItemFilter keeps each register's filter in one list in the
 * settings, keyed by server, project and view model type. DateRangeSectionField's Range always
 * reads back with From no later than To, and its predefined ranges fill in both dates when one is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using Xunit;

namespace LorneRo.Tests.ViewModel
{
    public class FilterTests
    {
        [Fact]
        public void RegisterFilterIsKeptPerServerProjectAndRegister()
        {
            // One settings provider serves both projects, so they read and write the same stored
            // filter list.
            var settings = new SettingsProvider();
            var project = ProjectBed.Create("Acme.DevServer.example", 7, settings);
            // The server differs only in letter case while the project id differs, so the null
            // returned for this project comes from the project id.
            var otherProject = ProjectBed.Create("acme.devserver.example", 8, settings);

            ItemFilter.SetFilterForViewModel(project, typeof(ProjectFormsViewModel), new Dictionary<string, string> { { "Status", "Open" } });
            // A second register of the same project gets its own entry beside the forms filter.
            ItemFilter.SetFilterForViewModel(project, typeof(ProjectActionsViewModel), new Dictionary<string, string> { { "Owner", "12" } });

            Assert.Equal("Open", ItemFilter.GetFilterForViewModel(project, typeof(ProjectFormsViewModel))["Status"]);
            Assert.Equal("12", ItemFilter.GetFilterForViewModel(project, typeof(ProjectActionsViewModel))["Owner"]);
            Assert.Null(ItemFilter.GetFilterForViewModel(otherProject, typeof(ProjectFormsViewModel)));

            // the server name is compared in lower case: the filter comes back under any spelling of it
            var stored = settings.GetSetting<List<ItemFilter>>(AppSetting.ProjectAreaItemFilter);
            Assert.All(stored, item => Assert.Equal("acme.devserver.example", item.Server));

            // a cleared filter is dropped, not kept empty
            ItemFilter.SetFilterForViewModel(project, typeof(ProjectFormsViewModel), new Dictionary<string, string>());
            Assert.Null(ItemFilter.GetFilterForViewModel(project, typeof(ProjectFormsViewModel)));
            // Only the actions filter entry is left.
            Assert.Single(settings.GetSetting<List<ItemFilter>>(AppSetting.ProjectAreaItemFilter));
        }

        [Fact]
        public void DateRangeFilterKeepsItsDatesInOrder()
        {
            var may = new DateTimeOffset(2024, 5, 1, 0, 0, 0, TimeSpan.Zero);
            var june = new DateTimeOffset(2024, 6, 1, 0, 0, 0, TimeSpan.Zero);

            // From is set to June and then To to May; reading back gives May to June, the two
            // swapped into order.
            var range = new DateRangeSectionField.Range { From = june, To = may };
            Assert.Equal(may, range.From);
            Assert.Equal(june, range.To);

            // Moving From to June 11, after the current To of June 1, comes back as June 1 to June
            // 11.
            var widened = range.UpdateFrom(june.AddDays(10));
            Assert.Equal(june, widened.From);
            Assert.Equal(june.AddDays(10), widened.To);

            // dates before 1950 are no date at all
            Assert.Null(new DateRangeSectionField.Range { From = new DateTimeOffset(1900, 1, 1, 0, 0, 0, TimeSpan.Zero) }.From);
            // Dates print as dd-MMM-yyyy.
            Assert.Equal("from 01-May-2024 to 01-Jun-2024", range.ToString());
        }

        [Fact]
        public void ThisWeekRunsFromMondayToSunday()
        {
            var field = new DateRangeSectionField { FormField = new VelteVik.Data.Storage.Model.FormSectionField() };

            // Selecting a predefined option is what sets TypedValue.
            field.PredefinedRanges.First(option => option.Text == "This Week").IsSelected = true;

            Assert.Equal(DayOfWeek.Monday, field.TypedValue.From.Value.DayOfWeek);
            Assert.Equal(DayOfWeek.Sunday, field.TypedValue.To.Value.DayOfWeek);
            // Six whole days apart puts To on the Sunday after From, not the Sunday before it.
            Assert.Equal(6, (field.TypedValue.To.Value - field.TypedValue.From.Value).Days);
        }
    }
}

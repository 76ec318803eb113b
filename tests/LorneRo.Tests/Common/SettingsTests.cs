/*
 * Exercises SettingsProvider as an in-memory store: unset keys read back as the type's default
 * (null for a list, 0 for an int), each SetSetting raises SettingUpdated with its key in call
 * order, and turning IsInternetAvailable off also makes IsFastConnection false.
 */
using System.Collections.Generic;
using VelteVik.Common;
using Xunit;

namespace LorneRo.Tests.Common
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsProviderKeepsSettingsAndTellsOfChanges()
        {
            var settings = new SettingsProvider();
            var updated = new List<AppSetting>();
            settings.SettingUpdated += (sender, key) => updated.Add(key);

            Assert.Null(settings.GetSetting<List<int>>(AppSetting.SubscribedProjects));
            Assert.Equal(0, settings.GetSetting<int>(AppSetting.CurrentProjectId));

            settings.SetSetting(AppSetting.SubscribedProjects, new List<int> { 4, 9 });
            settings.SetSetting(AppSetting.CurrentProjectId, 9);

            Assert.Equal(new[] { 4, 9 }, settings.GetSetting<List<int>>(AppSetting.SubscribedProjects));
            Assert.Equal(9, settings.GetSetting<int>(AppSetting.CurrentProjectId));
            // Two keys set means two events, in the order they were set, so each SetSetting raised
            // exactly one event.
            Assert.Equal(new[] { AppSetting.SubscribedProjects, AppSetting.CurrentProjectId }, updated);

            settings.IsInternetAvailable = false;
            Assert.False(settings.IsFastConnection);
        }
    }
}

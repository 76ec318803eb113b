/*
 * Keeps a geolocation reading as JSON in FormField.JsonValue, alongside a text rendering in
 * FormField.Value. It exposes commands to fetch, refresh or clear the reading; these depend on
 * write permission and whether a reading exists. Setting the value re-announces Commands so bound
 * buttons re-check CanExecute. GenerateFormulaResult lets formulas read individual parts of the
 * reading by key.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using VelteVik.Common;
using VelteVik.Data;
using VelteVik.Data.Storage.JsonValues;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;

namespace LorneRo.Shared.ViewModel
{
    public class GeolocationSectionField : SectionFieldBase<GeolocationValue>
    {
        public Dictionary<String, ICommand> _commands;
        public Dictionary<String, ICommand> Commands
        {
            get
            {
                // Built once on first read; only the dictionary is copied on each read.
                _commands = _commands ?? (_commands = SetupCommands());
                return new Dictionary<string, ICommand>(_commands); //New instance to trigger UI update
            }
        }

        public override string DisplayValue
        {
            get
            {
                // A null ShowTimestamp counts as false. The display passes false as the second
                // argument, while SetTypedValue passes true for the stored text.
                return TypedValue?.ToDisplayString(Field.ShowTimestamp.HasValue && Field.ShowTimestamp.Value || false, false);
            }
        }

        protected override GeolocationValue GetTypedValue()
        {
            // Empty or whitespace JSON reads as null, which the commands treat as having no
            // location.
            if (!String.IsNullOrWhiteSpace(FormField.JsonValue))
            {
                return JsonConvert.DeserializeObject<GeolocationValue>(FormField.JsonValue);
            }
            return null;
        }

        protected override void SetTypedValue(GeolocationValue value)
        {
            // Clearing stores an empty JSON string and a null Value.
            FormField.JsonValue = value == null ? String.Empty : value.AsJson(false);
            FormField.Value = value?.ToDisplayString(Field.ShowTimestamp.HasValue && Field.ShowTimestamp.Value || false, true);
            OnPropertyChanged("Commands");
        }

        protected Dictionary<String, ICommand> SetupCommands()
        {
            var commands = new Dictionary<String, ICommand>();
            var app = Container.Get<IApp>();

            Func<Boolean> hasWrite = () => (int)ProjectStateContainer.GetPermissionLevelForUser(app.CurrentUser) >= (int)ProjectMember.PermissionLevels.ReadWrite;
            Func<Boolean> hasValue = () => TypedValue != null;

            // GetLocation and UpdateLocation run the same method; hasValue decides which one is
            // enabled, and the two never are at once.
            commands["GetLocation"] = new DelegateCommand(() => hasWrite() && !hasValue(), () => GetLocation()) { Label = "Get Location", IsExecutingLabel = "Getting Location..." };
            commands["UpdateLocation"] = new DelegateCommand(() => hasWrite() && hasValue(), () => GetLocation()) { Label = "Update Location", IsExecutingLabel = "Updating Location..." };
            commands["Clear"] = new DelegateCommand(() => hasWrite() && hasValue(), () => ClearLocation()) { Label = "Clear", };

            return commands;
        }

        protected async Task GetLocation()
        {
            var app = Container.Get<IApp>();
            // The app object must implement ISettingsProviderWithLocation, or the cast throws.
            TypedValue = await ((ISettingsProviderWithLocation)app).GetGeolocation();
        }

        protected void ClearLocation()
        {
            TypedValue = null;
        }

        public override FormulaResult GenerateFormulaResult(string prop)
        {
            var geo = TypedValue;

            // Keys must match exactly, including case; a null or unknown key returns the display
            // text.
            switch (prop)
            {
                case "latdms":
                    return FormulaResult.TextValue(geo?.LatDms);
                case "londms":
                    return FormulaResult.TextValue(geo?.LongDms);
                case "latdd":
                    return FormulaResult.NumberValue(geo?.Lat);
                case "londd":
                    return FormulaResult.NumberValue(geo?.Long);
                case "acc":
                    return FormulaResult.NumberValue(geo?.AccuracyInMeters);
                case "time":
                    // With no reading, time gives an empty TimeValue, date gives a null text
                    // value, and the numeric keys give UndefinedValue.
                    return FormulaResult.TimeValue(geo?.Timestamp.TimeOfDay);
                case "date":
                    return FormulaResult.TextValue(geo?.Timestamp.Date);
                default:
                    return FormulaResult.TextValue(DisplayValue);
            }
        }
    }
}

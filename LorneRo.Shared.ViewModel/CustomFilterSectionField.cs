/*
 * Builds a two-level option tree for filtering by custom values, with labels as non-selectable
 * parents and values as selectable children. Values are read from the field's Details JSON, and
 * only when the field is used as a filter. Labels come from the core state container and are kept
 * only if some value refers to them. Each value is linked to its label by comparing LabelId with
 * the label option's Id.
 */
namespace LorneRo.Shared.ViewModel; 

using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

public class CustomFilterSectionField : ListSectionField
{
    public List<CustomFilterValue> GetFilterListValues()
    {
        // When the field is not used as a filter there are no values, so CreateOptions also shows
        // no labels.
        if (!IsForFilter)
            return new List<CustomFilterValue>();
        try
        {
            // Malformed JSON in Details gives an empty list instead of an exception.
            return Field.Details.FromJson<List<CustomFilterValue>>();
        }
        catch (JsonException)
        {
            return new List<CustomFilterValue>();
        }
    }

    protected override SectionFieldOptions CreateOptions()
    {
        var customFilterLabels = ProjectStateContainer.CoreStateContainer.GetCustomFilterLabels();
        var customFilterValues = GetFilterListValues();

        var selectedItems = FormField.ValueIds.Select(item => item.ToString()).ToList();
        var selectedValues = FormField.Value.SplitAndTrim(',');

        List<SectionFieldOption> customItemsOptions = customFilterLabels
			.Where(label => customFilterValues.Where(value => value.LabelId == label.Id).ToList().Count > 0)
            .Select(CreateCustomItemOption)
            .Select(o => o)
            .OrderBy(label => label.Text)
            .ToList();

        List<SectionFieldOption> customValuesOptions = customFilterValues
            .Select(CreateCustomItemOption)
            .Where(o => o.Tag != null || o.Tag.GetType() == typeof(CustomFilterValue))
            .Select(o => o)
            .OrderBy(value => value.Text)
            .ToList();

        var options = new SectionFieldOptions(this)
        {
            AllowNonRealItemSelection = false,
            MultiSelect = IsForFilter,
            SupportsHierarchy = true,
            IsRoot = IsRoot,
            GetChildren = item => customValuesOptions.Where(v => v.Tag.GetType() == typeof(CustomFilterValue) && v.Tag.As<CustomFilterValue>().LabelId.ToString() == item.Id)
        };

        // Labels are placed ahead of values before Distinct is applied and the options are set.
        customValuesOptions.InsertRange(0, customItemsOptions);
        options.SetOptions(customValuesOptions.Distinct().ToList(), selectedValues, selectedItems);
        return options;
    }

    private SectionFieldOption CreateCustomItemOption(CustomFilterValue customItem)
    {
        // Value options are selectable (IsRealItem true), unlike label options below.
        return new SectionFieldOption { Id = customItem.Id.ToString(), Tag = customItem, Text = customItem.Value, IsRealItem = true };
    }

    private SectionFieldOption CreateCustomItemOption(CustomFilterLabel customItem)
    {
        return new SectionFieldOption { Id = customItem.Id.ToString(), Tag = customItem, Text = customItem.Name, IsRealItem = false };
    }

    protected bool IsRoot(SectionFieldOption option)
    {
        // Only label options count as roots of the hierarchy.
        if (option.Tag.GetType() != typeof(CustomFilterLabel))
            return false;
        return true;

    }

    public override string DisplayValue
    {
        get
        {
            return string.Join(",", FieldOptions.SelectedItems.Select(item => item.Text));
        }
    }

    protected override SectionFieldOptions PrepareOptions(SectionFieldOptions options)
    {
        // Returns the options unchanged.
        return options;
    }

    public override string GetFilterValue()
    {
        return string.Join(",", FormField.ValueIds);
    }
}

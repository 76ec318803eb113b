/*
 * Presents the organisation's companies as options in a list field and lets users create or rename
 * a company through a one-field editing form. The company list is loaded lazily from the core
 * state container and cached. CreateOptions registers the field as a transaction observer. When a
 * NEW_COMPANY or UPDATE_COMPANY transaction is applied, Reset is posted to the app's
 * synchronization context to clear the cache, so the next access reloads it. Saving checks that
 * the name is non-empty and unique, then commits a create or update transaction, while deletion is
 * always refused.
 */
namespace LorneRo.Shared.ViewModel; 

using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


public class CompanySectionField : ListSectionField, ITransactionObserver
{
    /// <summary>
    /// Cached company list. Null means not yet loaded, and Reset sets it back to null.
    /// </summary>
    private List<Company> _companies;

    private List<Company> Companies
    {
        // Loaded on first access and reused until Reset clears it.
        get { return _companies ?? (_companies = ProjectStateContainer.CoreStateContainer.GetCompanies().ToList()); }
    }

    public override bool IsEditable
    {
        // All three conditions must hold: the field is not used as a filter, the user can manage
        // companies, and the organisation does not lock companies. The setter still forwards to
        // the base, but this getter ignores the stored value.
        get { return !IsForFilter && App.CurrentUser.CanManageCompanies && !ProjectStateContainer.CoreStateContainer.Organisation.LockCompanies; }
        set { base.IsEditable = value; }
    }

    public override string DisplayValue
    {
        // Joins the selected option texts with a bare comma, for example "Acme,Beta".
        get { return string.Join(",", FieldOptions.Where(item => item.IsSelected).Select(item => item.Text)); }
    }

    protected override SectionFieldOptions CreateOptions()
    {
        // Registering here is what makes later company transactions reach
        // HandleTransactionApplied.
        ProjectStateContainer.CoreStateContainer.RegisterTransactionObserver(this);

        var selectedValues = FormField.Value.SplitAndTrim(',');
        var selectedItems = FormField.ValueIds.Select(item => item.ToString()).ToList();
        // Maps a selected id that matches a company's UnsubmittedId to that company's Id, so the
        // selection lines up with option Ids. Unmatched ids pass through unchanged. For example,
        // "-3" for a company with UnsubmittedId -3 and Id 12 becomes "12".
        selectedItems = selectedItems.Select(id => Companies.FirstOrDefault(a => a.UnsubmittedId.ToString() == id)?.Id.ToString() ?? id).ToList();

        // Options are sorted by name. Inactive companies are still included but marked invisible.
        var orderedOptions = Companies.Select(CreateCompanyOption).OrderBy(item => item.Text).ToList();
        return new SectionFieldOptions(this).SetOptions(orderedOptions, selectedValues, selectedItems);
    }

    private SectionFieldOption CreateCompanyOption(Company company)
    {
        return new SectionFieldOption
        {
            Id = company.Id.ToString(),
            Tag = company,
            Text = company.Name,
            IsVisible = company.IsActive
        };
    }

    public override ProjectFormViewModel GetEditableViewModel(SectionFieldOption option)
    {
        var template = new Template
        {
            Name = "Company"
        };

        var section = new TemplateSection
        {
            Name = "Company"
        };
        template.Sections.Add(section);

        var name = new TemplateSectionField
        {
            Id = -1,
            ControlType = FieldBase.ControlTypes.CT_TEXT_FIELD,
            FieldType = FieldBase.FieldTypes.String,
            DisplayName = "Name",
            Order = 1
        };
        section.Fields.Add(name);

        // A null option finds no company, so the form gets Id 0 and an empty name, which
        // SaveEditableViewModel treats as a new company.
        var currentItem = Companies.FirstOrDefault(item => item.Id == option?.Id.ToInt32());

        var viewModel = new ListItemViewModel(option, App, ProjectStateContainer)
        {
            Template = template,
            TemplatedItem = new Form { Id = currentItem?.Id ?? 0 }
        };

        viewModel.BuildSectionFields();
        viewModel.TemplatedItem.SetFieldValue(template, item => ((TemplateSectionFieldBase)item).Id == -1, currentItem?.Name);

        return viewModel;
    }

    public override async Task<bool> SaveEditableViewModel(ProjectFormViewModel viewModel)
    {
        var template = viewModel.Template;
        var form = viewModel.TemplatedItem;
        // Form Id 0 never matches a company, so a new Company is used; otherwise the matching
        // cached company is cloned for editing.
        Company itemToModify = Companies.FirstOrDefault(item => form.Id != 0 && item.Id == form.Id).Clone() ?? new Company();

        itemToModify.Name = form.GetFieldValue(item => item.FieldId == -1) ?? string.Empty;
        if (string.IsNullOrWhiteSpace(itemToModify.Name))
        {
            await App.ShowMessage(new AppMessage { Text = "The 'Name' field can not be empty.", Title = "Missing Data" });
            return false;
        }

        // The name comparison is exact and case-sensitive, and it excludes the company being
        // edited by its Id.
        if (Companies.Any(item => item.Id != itemToModify.Id && item.Name == itemToModify.Name))
        {
            await App.ShowMessage(new AppMessage { Text = "The 'Name' field must be unique in the list.", Title = "Duplicate Data" });
            return false;
        }

        var stateContainer = ProjectStateContainer.CoreStateContainer;

        // Id 0 marks a company not yet stored. New companies start active.
        if (itemToModify.Id == 0)
        {
            itemToModify.IsActive = true;
            var transaction = stateContainer.CreateTransaction(TransactionType.NEW_COMPANY, stateContainer.Companies, itemToModify);
            stateContainer.CommitTransaction(App.CurrentUser, transaction);
        }
        else
        {
            var transaction = stateContainer.CreateTransaction(TransactionType.UPDATE_COMPANY, stateContainer.Companies, itemToModify);
            stateContainer.CommitTransaction(App.CurrentUser, transaction);
        }
        return true;
    }

    public override async Task<bool> Delete(SectionFieldOption option)
    {
        // Always returns false after showing the message.
        await App.ShowMessage(new AppMessage { Title = "Can't Delete", Text = "Companies can not be deleted." });
        return false;
    }

    public override void Reset()
    {
        // The next Companies access reloads from the state container.
        _companies = null;
        base.Reset();
    }

    public override string GetFilterValue()
    {
        // The filter value is the selected ids joined by commas.
        return string.Join(",", FormField.ValueIds);
    }

    void ITransactionObserver.HandleTransactionApplied(StateContainerBase stateContainer, VelteVik.Data.Api.Transaction transaction, List<EntityRoot> associatedEntities)
    {
        // Reset is posted to the app synchronization context instead of running inside the
        // transaction callback.
        if (transaction.IsType(TransactionType.NEW_COMPANY, TransactionType.UPDATE_COMPANY))
            App.SynchronizationContext.Post(state => Reset(), null);
    }
}

using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Threading.Tasks;
using VelteVik.Data.Storage;

namespace LorneRo.Shared.ViewModel
{
	/// <summary>
	/// Abstract base for list-style fields: the option list is built lazily by CreateOptions,
	/// adjusted by PrepareOptions, and cached in _fieldOptions until Reset clears it. The Delete,
	/// GetEditableViewModel and SaveEditableViewModel defaults do nothing useful and are meant to
	/// be overridden.
	/// </summary>
	public abstract class ListSectionField : StringSectionField
	{
		protected SectionFieldOptions _fieldOptions;

		protected abstract SectionFieldOptions CreateOptions();

		public SectionFieldOptions FieldOptions
		{
			// The first read builds and caches the options. Later reads return the cached instance
			// until Reset sets _fieldOptions back to null.
			get { return _fieldOptions ?? (_fieldOptions = PrepareOptions(CreateOptions())); }
		}

		public override string DisplayValue
		{
			get
			{
				// Reads the backing field rather than FieldOptions, so showing the value never
				// forces the options to be built. Until they are built, the raw stored value is
				// shown.
				if (_fieldOptions == null)
					return FormField.Value;

				// Selected option texts are joined with a bare comma, so selected "Red" and "Blue"
				// display as "Red,Blue".
				return string.Join(
					",",
					FieldOptions
						.Where(item => item.IsSelected)
						.Select(item => item.Text)
					);
			}
		}

		#region IsEditable

		private bool _isEditable;
		public virtual bool IsEditable
		{
			get { return _isEditable; }
			set
			{
				// Returns early on an unchanged value so no redundant change notification is
				// raised.
				if (_isEditable == value)
					return;

				_isEditable = value;
				OnPropertyChanged();
			}
		}

		#endregion

		protected override void SetTypedValue(string value)
		{
			base.SetTypedValue(value);
			// Reading FieldOptions here builds the options first if they are not cached yet.
			// ValueIds therefore always comes from the option list after the base has stored the
			// string.
			FormField.ValueIds = FieldOptions.GetSelectedIds();
		}

		public override void Reset()
		{
			// Dropping the cache and announcing the change makes the next FieldOptions read
			// rebuild the options from the current Details and Value. This happens before
			// base.Reset runs.
			_fieldOptions = null;
			OnPropertyChanged("FieldOptions");
			base.Reset();
		}

		public override void Clear()
		{
			// Going through the property builds the options if needed, so every option ends up
			// deselected before the base clear runs.
			FieldOptions?.ForEach(item => item.IsSelected = false);
			base.Clear();
		}

		protected virtual SectionFieldOptions PrepareOptions(SectionFieldOptions options)
		{
			// In filter mode the list is forced to multi-select. Only options whose Id exactly
			// matches one of the comma-separated Details entries are kept, and each kept option is
			// made visible. For example, Details "3,7" keeps only the options with Id "3" and "7".
			if(IsForFilter)
			{
				options.MultiSelect = true;
				var itemIdFilter = Field.Details.SplitWithoutTrim(',').Select(item => item).ToList();
				options.RemoveAll(item => itemIdFilter.Contains(item.Id) == false);
				options.ForEach(item => item.IsVisible = true);
			}

			return options;
		}

        /// <summary>
        /// The default is not deletable. EditableListSectionField overrides this to remove an item
        /// from its list.
        /// </summary>
        public virtual Task<bool> Delete(SectionFieldOption option)
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// The default has no edit form. Callers must handle a null result.
        /// </summary>
        public virtual ProjectFormViewModel GetEditableViewModel(SectionFieldOption option)
        {
            return null;
        }

        public virtual Task<bool> SaveEditableViewModel(ProjectFormViewModel viewModel)
        {
            return Task.FromResult(false);
        }
    }

    /// <summary>
    /// Options are the ids listed in Field.Details, and the current selection comes from the
    /// comma-separated ids in FormField.Value.
    /// </summary>
    public class UserListSectionField : ListSectionField
    {
        protected override SectionFieldOptions CreateOptions()
        {
            var isForFilter = this.IsForFilter;

            var chosenIds = FormField.Value.SplitAndTrim(',');

            var optionIds = Field.Details.SplitAndTrim(',');

            if (isForFilter)
            {
                // Ids are strings, so the sort is textual: "10" sorts before "9".
                optionIds = optionIds.OrderBy(item => item).ToList();
            }

            // Multi-select applies only to the CT_LIST_MULTI control type. In filter mode
            // PrepareOptions later forces it to true anyway.
            return new SectionFieldOptions(this) { MultiSelect = Field.ControlType == FieldBase.ControlTypes.CT_LIST_MULTI }
                .SetOptions(optionIds, chosenIds);
        }
    }

	/// <summary>
	/// Editable list field: EnsureList loads _listEntity, every edit is made on a CopyList copy,
	/// and changes take effect only when CreateUpdateTransaction's result is committed through
	/// ListStateContainer.
	/// </summary>
	public abstract class EditableListSectionField<TList, TItem> : ListSectionField
		where TList : EntityRoot, IListEntity<TItem>
		where TItem: Entity, IListEntityItem, new()
	{
		protected TList _listEntity;

		private List<OrganisationListField> _fields;
		protected List<OrganisationListField> Fields
		{
			get
			{
				// Only an OrganisationList supplies custom fields, sorted by Order. Any other list
				// gives an empty list, so HasFields is false and a single "Name" field is used
				// instead.
				return _fields ?? (_fields =
						(_listEntity as OrganisationList)?.Fields.Values.OrderBy(item => item.Order).ToList() ??
						new List<OrganisationListField>()
						);
			}
		} 

		protected bool HasFields
		{
			get { return Fields.Count > 0; }
		} 
        
		public override bool IsEditable
		{
			get
			{
				// Reading IsEditable loads the list first, so _listEntity is populated by the time
				// callers act on the flag.
				EnsureList();
				return base.IsEditable;
			}
			set
			{
				base.IsEditable = value;
			}
		} 

		protected abstract void EnsureList();

		protected abstract TList CopyList();

		protected abstract bool IsMultiSelect { get; }

		protected abstract IStateContainerBase ListStateContainer { get; }

		protected abstract VelteVik.Data.Api.UnsubmittedTransaction CreateUpdateTransaction(TList modifiedList);

		public override async Task<bool> Delete(SectionFieldOption option)
        {
            EnsureList();
            if(_listEntity != null)
            {
                // Working on a copy leaves _listEntity unchanged if the user cancels or no match
                // is found.
                var editableList = CopyList();

                // An item matches when its Name equals the option text or its numeric Id, as a
                // string, equals the option Id.
                var itemToDelete = editableList.Items.Values.FirstOrDefault(item => item.Name == option.Text || item.Id.ToString() == option?.Id);

                if (itemToDelete != null)
                {
                    var msg = new AppMessage { Title = "Confirm Delete", Text = "Are you sure you want to Delete this List Item? Please select an action to take." };
                    msg.Commands.Add(new AppMessageCommand("Delete"));
                    msg.Commands.Add(AppMessage.CancelCommand);

                    var result = await App.ShowMessage(msg);

                    // Any command other than Cancel, which here means Delete, goes ahead with
                    // removal and commit.
                    if (result != AppMessage.CancelCommand)
                    {
                        editableList.Items.Remove(itemToDelete);
                        ListStateContainer.CommitTransaction(App.CurrentUser, CreateUpdateTransaction(editableList));

                        return true;
                    }
                }
            }

            return false;
        }

        public override ProjectFormViewModel GetEditableViewModel(SectionFieldOption option)
        {
            // Builds a one-section form: one field per list field, in Order, or a single text
            // field with Id -1 labelled "Name" when the list has no fields.
            var template = new Template { Name = "List Item" };
            var section = new TemplateSection { Name = "List Item" };
            template.Sections.Add(section);

            EnsureList();
            if (_listEntity != null)
            {
				if (HasFields)
				{
					foreach (var field in Fields)
					{
						section.Fields.Add(new TemplateSectionField
						{
							Id = field.Id,
							Uuid = field.Uuid,
							ControlType = field.ControlType,
							FieldType = field.FieldType,
                            DisplayName = field.DisplayName,
							Details = string.Join(",", field.ListItems),
							Order = field.Order,
							Mandatory = field.Mandatory,
							ReadOnly = field.ReadOnly,
							Hidden = field.Hidden
						});
					}
				}
				else
				{
					section.Fields.Add(new TemplateSectionField
						{
							Id = -1,
							ControlType = VelteVik.Data.Storage.Model.FieldBase.ControlTypes.CT_TEXT_FIELD,
							FieldType = VelteVik.Data.Storage.Model.FieldBase.FieldTypes.Text,
							DisplayName = "Name",
							Order = 1
						});
				}

                // Unlike Delete, both the Name and the Id are compared against option.Id.
                var listItem = _listEntity.Items.Values.FirstOrDefault(item => item.Name == option?.Id || item.Id.ToString() == option?.Id);
				var vm = new ListItemViewModel(option, App, ProjectStateContainer) { Template = template,
                    TemplatedItem = new Form { Id = listItem?.Id ?? 0}};
                vm.BuildSectionFields();

                if (listItem != null)
                {
                    var form = vm.TemplatedItem;
                    var values = (listItem as OrganisationListItem)?.Values;
                    if(HasFields && values != null) 
                    {
                        foreach (var fieldValue in values.Values)
                        {
                            // Each stored value is copied into the template field whose Id equals
                            // its FieldId.
                            form.SetFieldValue(template, item => item.Id == fieldValue.FieldId, fieldValue.Value);
                        }
                    }
                    else
                    {
						// Without custom fields, the item Name fills the synthetic field with Id
						// -1.
						form.SetFieldValue(template, item => item.Id == -1, listItem.Name);
                    }
                }

                return vm;
            }

            return null;
        }

        public override async Task<bool> SaveEditableViewModel(ProjectFormViewModel viewModel)
        {
            EnsureList();

            if (_listEntity == null)
                return false;

            var template = viewModel.Template;
            var form = viewModel.TemplatedItem;

            var editableList = CopyList();

			var itemToModify =
                editableList.Items.Values.FirstOrDefault(item => form.Id != 0 && item.Id == form.Id);

            if (itemToModify == null)
				itemToModify = new TItem();
            
            var fieldsModified = false;

            if (HasFields)
            {
				var first = true;
				foreach (var field in Fields)
				{
					// Fetches the item's value for this field, inserting an empty entry with the
					// field's Id and Uuid when none exists. This branch assumes TItem is an
					// OrganisationListItem.
					var fieldValue = (itemToModify as OrganisationListItem).Values.GetOrInsert(item =>
						item.FieldId == field.Id, new OrganisationListItemField  {FieldId = field.Id, Uuid = field.Uuid});

					// A null form value counts as empty, so an unset field and an empty stored
					// value are not reported as a change.
					var value = form.GetFieldValue(item => item.FieldId == field.Id) ?? string.Empty;
					if (fieldValue.Value != value)
						fieldsModified = true;

					fieldValue.Value = value;

					if (first)
					{
						// The first field in Order becomes the item Name, which drives the
						// empty-name and uniqueness checks below.
						itemToModify.Name = fieldValue.Value;
						first = false;
					}
				}
            }
            else
            {
				var name = form.GetFieldValue(item => item.FieldId == -1) ?? string.Empty;

				if (itemToModify.Name != name)
					fieldsModified = true;

				itemToModify.Name = name;
            }

			// Checks run in order: unchanged, then empty name, then duplicate name, then mandatory
			// fields. The first failure shows a message and returns false without committing.
			if (!fieldsModified)
			{
				await App.ShowMessage(new AppMessage { Text = "Nothing to update.", Title = "No Changes" });
				return false;
			}
            
			if (string.IsNullOrWhiteSpace(itemToModify.Name))
            {
                var fieldName = Fields?.FirstOrDefault()?.DisplayName ?? "Name";
                await App.ShowMessage(new AppMessage { Text = "The '" + fieldName + "' field can not be empty.", Title = "Missing Data" });
                return false;
            }

            // Reference inequality keeps the item from clashing with itself. A new item is not yet
            // in the list, so it is compared against every existing item.
            if (editableList.Items.Values.Any(item => item != itemToModify && item.Name == itemToModify.Name))
            {
                var fieldName = Fields?.FirstOrDefault()?.DisplayName ?? "Name";
                await App.ShowMessage(new AppMessage{Text = "The '" + fieldName + "' field must be unique in the list.", Title = "Duplicate Data" });
                return false;
            }

			if (HasFields)
			{
				var itemToModifyItem = (itemToModify as OrganisationListItem);
				foreach (var field in Fields.Where(field => field.Mandatory))
				{
					var value = itemToModifyItem.Values.Values.FirstOrDefault(item => item.FieldId == field.Id)?.Value;
					if (string.IsNullOrWhiteSpace(value))
					{
						await App.ShowMessage(new AppMessage { Text = "The '" + field.DisplayName + "' field can not be empty.", Title = "Missing Data" });
						return false;
					}
				}
			}

            // A new item is added only after every check has passed, just before the commit.
            if (itemToModify.Id == 0)
                editableList.Items.Add(itemToModify);

            ListStateContainer.CommitTransaction(App.CurrentUser, CreateUpdateTransaction(editableList));

            return true;
        }

        public override void Reset()
        {
            // Clearing the list makes the next EnsureList reload it. base.Reset then drops the
            // cached options.
            _listEntity = null;
            base.Reset();
        }
    }
}

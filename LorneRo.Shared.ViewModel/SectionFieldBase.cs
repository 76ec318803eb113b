/*
 * Holds the view-model for one templated form section or field, giving visibility, enabled state,
 * display value, inline images, validation and change comparison on top of the stored form data.
 * CreateForControlType picks the concrete subclass from the template control type and returns it
 * with no context set, so Form, Section, Field, FormField, Root and the rest must be assigned
 * afterwards. Visibility, enabled state and validation are decided per field by building a
 * FormStateField snapshot and passing it to Root.FormState or Root.FormValidator. Child items
 * added through AddItem follow their parent's collapse state, and the generic subclass adds a
 * typed value with change notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Extensions;

namespace LorneRo.Shared.ViewModel
{
	public abstract class SectionFieldBase : ObservableBase
	{
		#region Custom Form State Logic

		/// <summary>
		/// Built on the first read of Id and never reset, so Id keeps the Field, Section and row
		/// number seen at that first read.
		/// </summary>
		private Lazy<string> _id;

		// Must be assigned before an sub-instances are creating within sections/fields/cells
		public static Func<FormStateUser, Template, IFormBase, IFormState> FormStateEvaluator { get; set; }
		public static bool FormStateEvaluatorIsLazy { get; set; } = true;

		// Must be assigned before an sub-instances are creating within sections/fields/cells
		public static Func<FormStateUser, Template, IFormBase, IFormValidator> FormValidatorEvaluator { get; set; }

		/// <summary>
		/// Flattens a user into plain values for form state logic; the constructor needs a non-null
		/// user.
		/// </summary>
		public class FormStateUser
		{
			public int id { get; set; }
			public int user_type { get; set; }
			public bool can_approve { get; set; }

			public FormStateUser(IProjectStateContainer projectStateContainer, User user)
			{
				id = user.Id;
				user_type = (int)user.UserType;

				var projectMember = projectStateContainer.GetProjectMemberForUser(user);
				// A user with no project member record gets can_approve false.
				can_approve = projectMember?.CanApprove ?? false;
			}
		}

		/// <summary>
		/// Flattened snapshot of one section, template field and stored value, built fresh for each
		/// IFormState or IFormValidator query.
		/// </summary>
		public class FormStateField
		{
			public int section_id { get; set; }
			public int section_type { get; set; }
			public int section_order { get; set; }

			public int field_id { get; set; }
			public int field_type { get; set; }
			public int control_type { get; set; }
			public int field_order { get; set; }

			public int user_id { get; set; }
			public string value { get; set; }

			public FormStateField(SectionFieldBase sectionField) : this(sectionField.Section, sectionField.Field, sectionField.FormField) { }

			/// <summary>
			/// Finds the stored form field whose FieldId matches the template field's Id and casts
			/// it to FormFieldBase.
			/// </summary>
			public FormStateField(TemplateSection section, TemplateSectionFieldBase field, IFormBase form) : this(section, field,
				(FormFieldBase)form.GetField(item => item.FieldId == field.Id)) { }

			public FormStateField(TemplateSection section, TemplateSectionFieldBase field, FormFieldBase formField)
			{
				section_id = section.Id;
				section_type = (int)section.SectionType;
				section_order = section.Order;

				field_id = field.Id;
				field_type = (int)field.FieldType;
				control_type = (int)field.ControlType;
				field_order = field.Order;

				// A missing user becomes 0 and a null value becomes an empty string, so consumers
				// never receive null here.
				user_id = formField.UserId.GetValueOrDefault(0);
				value = formField.Value ?? string.Empty;
			}
		}

		public interface IFormState : IDisposable
		{
			bool IsReady { get; }
			
			// Hack: Other views depends on these properties, so marking as a method instead, which doesn't support binding
			bool IsVisible(FormStateField field);
			bool IsEnabled(FormStateField field);
			bool IsWriteable(FormStateField field);

			bool CanChangeImages();
		}

		public interface IFormValidator : IDisposable
		{
			bool IsReady { get; }
			bool EnforceValidation(FormStateField field);
		}

		#endregion
		#region Factory Methods

		/// <summary>
		/// A field that ApeCapabilities rejects becomes a StringSectionField flagged Unsupported
		/// before its control type is looked at.
		/// </summary>
		public static SectionFieldBase CreateForControlType(TemplateSection section, TemplateSectionFieldBase field)
		{
			if (!ApeCapabilities.SupportsField(field))
			{
				return new StringSectionField { Unsupported = true };
			}

			switch (field.ControlType)
			{
				case FieldBase.ControlTypes.CT_LIST:
				case FieldBase.ControlTypes.CT_LIST_MULTI:
					return new UserListSectionField();

				case FieldBase.ControlTypes.CT_ORG_LIST:
				case FieldBase.ControlTypes.Company:
				case FieldBase.ControlTypes.CT_ORG_LIST_MULTI:
					return new OrganisationListSectionField();

				case FieldBase.ControlTypes.CT_PROJECT_LIST:
				case FieldBase.ControlTypes.CT_PROJECT_LIST_MULTI:
					return new ProjectListSectionField();

				case FieldBase.ControlTypes.CT_YES_NO_QUESTION:
				case FieldBase.ControlTypes.CT_YES_NO_NA_QUESTION:
				case FieldBase.ControlTypes.CT_MULTIPLE_CHOICE_QUESTION:
				case FieldBase.ControlTypes.IndustryClassificationCodeSelect:
					return new ChoiceSectionField();

				case FieldBase.ControlTypes.CT_USER:
					return new UserSectionField();

				case FieldBase.ControlTypes.CT_WBS_ITEM:
					return new WorkBreakdownStructureSectionField();

				case FieldBase.ControlTypes.CT_COMPANY:
					return new CompanySectionField();

				case FieldBase.ControlTypes.CT_TIME:
					return new TimeSectionField();

				case FieldBase.ControlTypes.CT_DATE:
					return new DateSectionField();

				case FieldBase.ControlTypes.CT_DATETIME:
					return new DateTimeSectionField();

				case FieldBase.ControlTypes.CT_SIGNATURE_BOX:
					// The BtApproval signature selector has extra behaviour on it, so needs a different field class
					if (section != null && section.SectionType == TemplateSection.SectionTypes.Approval)
					{
						return new ApprovalSignatureSectionField();
					}

					return new SignatureSectionField();

				case FieldBase.ControlTypes.CT_NUMBER:
					return new NumericSectionField();

				case FieldBase.ControlTypes.CT_FORMULA:
					return new FormulaSectionField();

				case FieldBase.ControlTypes.CT_FILE_ATTACHMENT:
					return new FileAttachmentSectionField();

				case FieldBase.ControlTypes.CT_READONLY_TEXT:
					return new ReadOnlySectionField();

				case FieldBase.ControlTypes.CT_APPROVAL_STATUS:
					return new ApprovalStatusSectionField();

				case FieldBase.ControlTypes.CT_GEOLOCATION:
					return new GeolocationSectionField();

				case FieldBase.ControlTypes.CT_DIAGRAM:
					return new DiagramSectionField();

				case FieldBase.ControlTypes.METRO_TEMPLATE:
					return new TemplateSelectionSectionField();

				case FieldBase.ControlTypes.METRO_IMAGES:
					return new ImagesSectionField();

				case FieldBase.ControlTypes.METRO_DATE_RANGE:
					return new DateRangeSectionField();

				case FieldBase.ControlTypes.CT_PROJECT:
					return new ProjectSectionField();
				
				case FieldBase.ControlTypes.METRO_CUSTOM_FILTER:
					return new CustomFilterSectionField();

				// Any control type not listed above falls back to a plain string field.
				default:
					return new StringSectionField();
			}
		}

		#endregion
		#region Abstract Members

		public IFormBase Form { get; set; }
		public IProjectStateContainer ProjectStateContainer { get; set; }
		public Template Template { get; set; }
		public IProjectTemplatedItemViewModel TemplatedItem { get; set; }
		public TemplateSection Section { get; set; }
		public TemplateSectionFieldBase Field { get; set; }
		public FormSection FormSection { get; set; }
		public FormFieldBase FormField { get; set; }
		public FormSectionFieldBase FormSectionField => FormField as FormSectionFieldBase;
		public int? RowNumber { get; set; }
		public FormSectionFieldRow FormSectionRow { get; set; }
		public List<string> CellDependants { get; set; }
		public bool Unsupported { get; set; }

		/// <summary>
		/// With no Field or no positive limit the lifted comparison is false; file attachments
		/// never get inline images even when they have a limit.
		/// </summary>
		public bool SupportsInlineImages => Field?.InlineImageLimit > 0 && Field?.ControlType != FieldBase.ControlTypes.CT_FILE_ATTACHMENT;
		/// <summary>
		/// True when the template does not mark the field read-only, or when its control or field
		/// type is read-only anyway.
		/// </summary>
		public bool AllowCaptureInlineImages => SupportsInlineImages && (!(Field?.ReadOnly ?? false) || IsReadOnly());

		[DependsOn(nameof(InlineImages), nameof(IsEnabled))]
		public bool ShowCaptureImageButton => AllowCaptureInlineImages && ((InlineImages?.Count > 0 || FieldHasValue() || IsReadOnly()) && IsEnabled);

		[DependsOn(nameof(InlineImages))]
		public bool MaxInlineImagesReached => InlineImages?.Count >= Field?.InlineImageLimit.GetValueOrDefault();

		[DependsOn(nameof(MaxInlineImagesReached))]
		public bool CanAddMoreInlineImages => !MaxInlineImagesReached;

		/// <summary>
		/// Builds a new list on every read, ordered by Position; it is null when FormField is not a
		/// FormSectionFieldBase.
		/// </summary>
		public List<SectionFieldImage> InlineImages => FormSectionField?.InlineImageAssociations.GetItems()
			.OrderBy(item => item.Position).Select(item => new SectionFieldImage(
				ProjectStateContainer, FormSectionField.InlineImageAssociations, item)).ToList();

		/// <summary>
		/// Without a FormSection the getter reads false and a set value is not stored, but
		/// notifications still fire when the value differs.
		/// </summary>
		public bool Collapsed
		{
			get { return FormSection?.Collapsed ?? false; }
			set
			{
				if ((FormSection?.Collapsed ?? false) == value)
				{
					return;
				}

				if (FormSection != null)
				{
					FormSection.Collapsed = value;
				}

				// A child's IsVisible depends on its parent's Collapsed, so each child is told to
				// refresh.
				Items?.ForEach(item => item.OnPropertyChanged(nameof(IsVisible)));
				OnPropertyChanged(nameof(Collapsed));
				OnPropertyChanged(nameof(VisibleItems));
			}
		}

		/// <summary>
		/// A top-level section with a FormSection ignores collapse and shows when it has no items
		/// or any item passes form state. A child under a collapsed parent is hidden. Otherwise it
		/// needs no items or a visible item, plus form state approval when Field, Section and
		/// FormField are all set.
		/// </summary>
		public virtual bool IsVisible
		{
			get
			{
				if (Parent == null && Section != null && FormSection != null)
				{
					return Items.Count == 0 || Items.Any(item => item.IsFormStateVisible);
				}

				if (Parent != null && Parent.Collapsed)
				{
					return false;
				}

				var isVisible = Items.Count == 0 || Items.Any(item => item.IsVisible);

				// This is how the old app worked and needs to remain like this until we manually fix all of the templates
				return Field == null || Section == null || FormField == null ?
					isVisible :
					isVisible && IsFormStateVisible;
			}
		}

		/// <summary>
		/// Combines the template Hidden flag, a visible child for MultiImageGallery, and the
		/// FormState verdict; Root must be set once Field, Section and FormField are all set.
		/// </summary>
		public bool IsFormStateVisible
		{
			get
			{
				var visible = !(Field?.Hidden ?? false);

				if (Field?.ControlType == FieldBase.ControlTypes.MultiImageGallery)
				{
					visible = visible && Items.Any(item => item.IsFormStateVisible);
				}

				if (Field != null && Section != null && FormField != null)
				{
					visible = visible && Root.FormState.IsVisible(new FormStateField(this));
				}

				return visible;
			}
		}

		public virtual bool IsEnabled
		{
			// A field missing its template field, section or stored field counts as enabled
			// without asking the form state.
			get { return Field == null || Section == null || FormField == null || Root.FormState.IsEnabled(new FormStateField(this)); }
		}

		// Fields in the same section all have the same root
		public SectionsFieldsTree Root { get; set; }

		// Will always be null unless this is an ImageGallery > MultiImage
		public SectionFieldBase Parent { get; set; }
		/// <summary>
		/// Children must be added through AddItem so that Parent is set and collapse reaches them.
		/// </summary>
		private List<SectionFieldBase> _items = new List<SectionFieldBase>();
		public List<SectionFieldBase> Items => _items;
		public List<SectionFieldBase> VisibleItems => Items.Where(item => item.IsVisible).ToList();

		public void AddItem(SectionFieldBase item)
		{
			item.Parent = this;
			_items.Add(item);
		}

		public IApp App => ProjectStateContainer?.App as IApp;

		/// <summary>
		/// Field 42 with no row number on itself or its parent gives "42:1"; a section with no
		/// field gives the section id; with neither it is null.
		/// </summary>
		public string Id
		{
			get
			{
				_id = _id ?? new Lazy<string>(() =>
				{
					if (Field == null)
					{
						return Section == null ? null : Section.Id.ToString();
					}

					return Field.Id + ":" + FormulaRowNumber;
				});

				return _id.Value;
			}
		}

		/// <summary>
		/// Uses the item's own row, then the parent's, then 1; FormulaRowIndex is the zero-based
		/// form of the same value.
		/// </summary>
		public int FormulaRowNumber => RowNumber ?? Parent?.RowNumber ?? 1;
		public int FormulaRowIndex => FormulaRowNumber - 1;

		public string DisplayName => Field == null ? Section.Name : Field.DisplayName;
		public string DisplayNameWithMandatoryMarker => DisplayName + ((Field?.Mandatory ?? false) ? " *" : "");

		public bool IsForFilter => (Field?.FieldType).GetValueOrDefault() == FieldBase.FieldTypes.METRO_FILTER;
		/// <summary>
		/// Tests DisplayValue, so project and sequence number fields count as filled from derived
		/// values rather than FormField.Value.
		/// </summary>
		public bool HasValue => !string.IsNullOrWhiteSpace(DisplayValue);

		/// <summary>
		/// Project fields show the name of the form's project, or null if it is not found; sequence
		/// number fields show the form's sequence number; all others show the stored value.
		/// </summary>
		public virtual string DisplayValue
		{
			get
			{
				if (Field != null)
				{
					if (Field.FieldType == FieldBase.FieldTypes.FT_PROJECT) return ProjectStateContainer.CoreStateContainer.Projects.GetById(Form.ProjectId)?.Name;
					if (Field.FieldType == FieldBase.FieldTypes.FT_SEQUENCE_NUMBER) return Form.SequenceNumber.ToString();
				}

				return FormField?.Value;
			}
		}

		public virtual object GetRawValue()
		{
			return DisplayValue;
		}

		/// <summary>
		/// Changes no data; it only raises notifications so bindings re-read after the underlying
		/// form field has changed.
		/// </summary>
		public virtual void Reset()
		{
			OnPropertyChanged(nameof(DisplayValue));
			OnPropertyChanged(nameof(HasValue));

			if (SupportsInlineImages)
			{
				OnPropertyChanged(nameof(InlineImages));
			}
		}

		public virtual void Clear()
		{
			FormField?.Clear();
		}

		public virtual bool IsReadOnlyFieldType()
		{
			return Field?.FieldType == FieldBase.FieldTypes.FT_SEQUENCE_NUMBER ||
				   Field?.FieldType == FieldBase.FieldTypes.FT_PROJECT ||
				   Field?.FieldType == FieldBase.FieldTypes.CcmDescription ||
				   Field?.FieldType == FieldBase.FieldTypes.CcmClassification ||
				   Field?.FieldType == FieldBase.FieldTypes.CcmWbs ||
				   Field?.FieldType == FieldBase.FieldTypes.FormStatus;
		}

		public virtual bool IsReadOnly()
		{
			return Field?.ControlType == FieldBase.ControlTypes.CT_FORMULA ||
				   Field?.ControlType == FieldBase.ControlTypes.CT_READONLY_TEXT ||
				   Field?.ControlType == FieldBase.ControlTypes.CT_FILE_ATTACHMENT ||
				   IsReadOnlyFieldType();
		}

		/// <summary>
		/// Runs lazily as an iterator, so nothing is checked until the result is enumerated.
		/// Read-only field types are skipped, and the validator is asked only when Section is set.
		/// The mandatory check runs before subclass rules, and children are checked even when this
		/// item has no form or field.
		/// </summary>
		public IEnumerable<string> Validate(bool validateChildren = false)
		{
			if (Form != null && Field != null && FormField != null)
			{
				var validate = !IsReadOnlyFieldType();

				if (validate && Section != null)
				{
					validate = Root.FormValidator.EnforceValidation(new FormStateField(this));
				}

				if (validate)
				{
					if (Field.Mandatory && !FieldHasValue())
					{
						yield return $"'{Field.DisplayName}' must be completed";
					}

					foreach (var error in InternalValidate())
					{
						yield return error;
					}
				}
			}

			if (validateChildren)
			{
				foreach (var error in _items?.SelectMany(item => item.Validate(true)) ?? Enumerable.Empty<string>())
				{
					yield return error;
				}
			}
		}

		protected virtual IEnumerable<string> InternalValidate()
		{
			yield break;
		}

		/// <summary>
		/// Reads FormField.Value directly, so FormField must be set before this is called.
		/// </summary>
		public virtual bool FieldHasValue()
		{
			return !string.IsNullOrWhiteSpace(FormField.Value);
		}

		/// <summary>
		/// Values are compared trimmed with null treated as empty, so "abc " and "abc" count as the
		/// same.
		/// </summary>
		public virtual bool HasDifferentValue(SectionFieldBase other)
		{
			if (IsReadOnly() && other.IsReadOnly())
			{
				// Readonly fields can't have a meaningful value
				return false;
			}

			return (DisplayValue ?? string.Empty).Trim() != (other.DisplayValue ?? string.Empty).Trim() ||
				   HasDifferentSignatures(other) ||
				   (SupportsInlineImages && HasDifferentInlineImages(other));
		}

		/// <summary>
		/// True only when this side has a signature with a positive id that differs from the
		/// other's; a signature present only on the other side gives false.
		/// </summary>
		public virtual bool HasDifferentSignatures(SectionFieldBase other)
		{
			return FormField?.SignatureFile?.Id != other.FormField?.SignatureFile?.Id &&
				   FormField?.SignatureFile?.Id > 0;
		}

		/// <summary>
		/// Images are compared by the MD5 of their blob data, not by association identity; if
		/// either side has no associations the result is false.
		/// </summary>
		public virtual bool HasDifferentInlineImages(SectionFieldBase other)
		{
			var existing = FormSectionField?.InlineImageAssociations.Values;
			var otherHashes = other?.FormSectionField?.InlineImageAssociations.Values
				.Select(a => a.BlobFile?.DataMD5)
				.ToList();

			if (existing == null || otherHashes == null)
			{
				return false;
			}

			return existing.Count != otherHashes.Count ||
					existing.Any(a => !otherHashes.Contains(a.BlobFile?.DataMD5));
		}

		public virtual string GetFilterValue()
		{
			return FormField?.Value;
		}

		public virtual void PreSave()
		{
		}

		public virtual FormulaResult GenerateFormulaResult(string prop)
		{
			return null;
		}

		public override string ToString()
		{
			return DisplayName ?? base.ToString();
		}

		#endregion
	}

	/// <summary>
	/// Adds a strongly typed value for subclasses, which supply the get and set through
	/// GetTypedValue and SetTypedValue.
	/// </summary>
	public abstract class SectionFieldBase<T> : SectionFieldBase
	{
		#region Abstract Members

		protected abstract T GetTypedValue();
		protected abstract void SetTypedValue(T value);

		// Need GetTypedValue<T>() and SetTypedValue<T>() for templated filter fields
		public T TypedValue
		{
			get { return GetTypedValue(); }
			set
			{
				// Setting an equal value does nothing, so no change notifications fire.
				if (TypedValuesAreEqual(value, GetTypedValue()))
				{
					return;
				}

				SetTypedValue(value);
				OnPropertyChanged(nameof(TypedValue));
				OnPropertyChanged(nameof(DisplayValue));
				OnPropertyChanged(nameof(HasValue));
				// The button depends on FieldHasValue, which the new value can change.
				OnPropertyChanged(nameof(ShowCaptureImageButton));
			}
		}

		/// <summary>
		/// Override for types where Equals does not match the intended notion of an unchanged
		/// value.
		/// </summary>
		protected virtual bool TypedValuesAreEqual(T value1, T value2)
		{
			return Equals(value1, value2);
		}

		public override object GetRawValue()
		{
			return TypedValue;
		}

		/// <summary>
		/// Refreshes TypedValue first, then the base display notifications.
		/// </summary>
		public override void Reset()
		{
			OnPropertyChanged(nameof(TypedValue));
			base.Reset();
		}

		#endregion
	}
}

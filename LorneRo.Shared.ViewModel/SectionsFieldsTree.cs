/*
 * Holds the top-level sections and fields of a templated project form, sets this tree as the Root
 * of each item it can reach, and builds form state and validator objects from the view model's
 * template, form and current user. Validation can write candidate values into fields, rebuild the
 * validator, validate the top-level items, then put the old values back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Common;

namespace LorneRo.Shared.ViewModel
{
	public class SectionsFieldsTree: List<SectionFieldBase>, IDisposable
	{
		SectionFieldBase.IFormState _formState;
		public IProjectTemplatedItemViewModel ViewModel { get; protected set; }
		/// <summary>
		/// Built on first read and cached, unless the constructor already built it because the
		/// evaluator is not lazy.
		/// </summary>
		public SectionFieldBase.IFormState FormState => _formState = _formState ?? SectionFieldBase.FormStateEvaluator(FormUser, ViewModel.Template, ViewModel.Form);
		public SectionFieldBase.IFormValidator FormValidator { get; private set; }
		
		/// <summary>
		/// A new user object is made on each read.
		/// </summary>
		private SectionFieldBase.FormStateUser FormUser => new SectionFieldBase.FormStateUser(ViewModel.ProjectStateContainer, Container.Get<IApp> ().CurrentUser);

		public SectionsFieldsTree (IProjectTemplatedItemViewModel viewModel, IEnumerable<SectionFieldBase> items)
		{
			ViewModel = viewModel;
			// Only items that Flatten reaches get their Root set.
			AddRange(items);
			//set Root property value
			Flatten().ForEach(item => item.Root = this);

			//set FormState value
			if (!SectionFieldBase.FormStateEvaluatorIsLazy) {
				_formState = SectionFieldBase.FormStateEvaluator (FormUser, ViewModel.Template, ViewModel.Form);
			}
		}
		public List<SectionFieldBase> Flatten()
		{
			// Each SelectMany adds one level of children, so items from the roots down to four
			// levels deep are returned; Distinct drops the repeats that later passes produce.
			return this
				.SelectMany(item => new[] { item }.Union(item.Items))
				.SelectMany(item => new[] { item }.Union(item.Items))
				.SelectMany(item => new[] { item }.Union(item.Items))
				.SelectMany(item => new[] { item }.Union(item.Items))
				.Distinct()
				.ToList();
		}

		public void EnsureValidator()
		{
			FormValidator = FormValidator ?? SectionFieldBase.FormValidatorEvaluator(FormUser, ViewModel.Template, ViewModel.Form);
		}

		public Task<List<string>> Validate(Func<SectionsFieldsTree, IEnumerable<ValidationChange>> withChanges = null)
		{
			// A non-lazy evaluator runs validation on the thread pool; a lazy one runs it on the
			// caller's thread inside a completed task.
			if (!SectionFieldBase.FormStateEvaluatorIsLazy)
			{
				return Task.Run(() => ValidateSync(withChanges));
			}

			return Task.FromResult(ValidateSync(withChanges));
		}
		public ValidationChange CreateChange(SectionFieldBase field, object newValue)
		{
			// First throws if no item in the tree has the field's Uuid.
			return new ValidationChange(
				Flatten().First(item => item.Field?.Uuid == field.Field.Uuid),
				newValue
			);
		}
		protected List<string> ValidateSync(Func<SectionsFieldsTree, IEnumerable<ValidationChange>> withChanges = null)
		{
			var changes = withChanges?.Invoke(this)?.ToList();

			changes?.ForEach(item => item.Apply());

			// The validator is rebuilt so it sees the values just applied.
			FormValidator?.Dispose();
			FormValidator = null;

			EnsureValidator();
			// Blocks the thread, polling every 10 ms.
			while (!FormValidator.IsReady)
			{
				Task.Delay(10).Wait();
			}

			var result = this
				.SelectMany(item => item.Validate(true))
				.ToList();

			// Fields get back the values captured when each change was created.
			changes?.ForEach(item => item.Restore());

			return result;
		}

		public void PreSave()
		{
			Flatten().ForEach(item => item.PreSave());
		}


		public class ValidationChange
		{
			public SectionFieldBase Field { get; private set; }
			public string NewValue { get; private set; }
			public string OldValue { get; private set; }
			public ValidationChange(SectionFieldBase field, object newValue)
			{
				Field = field;
				// A null value becomes an empty string.
				NewValue = (newValue ?? string.Empty).ToString();
				OldValue = field.FormField.Value;
			}

			public void Apply()
			{
				Field.FormField.Value = NewValue;
			}
			public void Restore()
			{
				Field.FormField.Value = OldValue;
			}
		}

		public void Dispose()
		{
			_formState?.Dispose();
			FormValidator?.Dispose();
		}
	}
}

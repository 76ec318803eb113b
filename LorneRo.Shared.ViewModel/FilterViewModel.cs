/*
 * Form view model used as a filter: it builds section fields from Template once, caches them, and
 * subscribes to each field's PropertyChanged. Any DisplayValue change raises FilterChanged with
 * the current TemplatedItem. ClearFilter clears the stored form fields and then resets the filter
 * and search fields. CloseModal dismisses the app modal, and no form cloning happens here.
 */
using System;
using System.Collections.Generic;
using VelteVik.Common;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System.Linq;

namespace LorneRo.Shared.ViewModel
{
    public class FilterViewModel : ProjectFormViewModel
    {
        private SectionsFieldsTree _secitonFields;

        private WeakEventSourceWithArgs<Form> _filterChanged = new WeakEventSourceWithArgs<Form>();
        public event EventHandler<Form> FilterChanged
        {
            add { _filterChanged.Subscribe(value); }
            remove { _filterChanged.Unsubscribe(value); }
        }

        /// <summary>
        /// Items of the first section whose name contains "Filter"; a new empty list when there is
        /// none.
        /// </summary>
        public List<SectionFieldBase> FilterSectionFields => SectionFields?.Where(item => item.DisplayName.Contains("Filter")).FirstOrDefault()?.Items ?? new List<SectionFieldBase>();

        /// <summary>
        /// The first field in any section named exactly "Search"; if none is found or it is not a
        /// StringSectionField, a fresh unattached field is returned, and resetting it does not
        /// touch the form.
        /// </summary>
        public StringSectionField SearchSectionField => SectionFields?.SelectMany(item => item.Items).FirstOrDefault(item => item.DisplayName== "Search") as StringSectionField ?? new StringSectionField();

        public FilterViewModel(IApp app, IProjectStateContainer projectStateContainer) : base(app, projectStateContainer)
        {
            Commands["ClearFilter"] = new DelegateCommand(() => true, () => ClearFilter());
        }

        protected void ClearFilter()
        {
            // Clears the underlying form fields first, then resets the UI fields built from them.
            TemplatedItem.Sections.GetItems().SelectMany(item => item.Fields.GetItems()).ToList()
                .ForEach(item => item.Clear());
            FilterSectionFields.ToList().ForEach(item => item.Reset());
            SearchSectionField?.Reset();
        }

        public override void CloseModal()
            => _app.DismissModal();

        public override void EnsureFormClonedForEditing(Action<VelteVik.Data.Storage.Model.Form> setter = null)
        {
            // There's currently no need to clone form here. This may change in the future
            // when we may handle a persisted form for example.
        }

        protected override SectionsFieldsTree CreateSectionFields(Form templatedItem, bool forUi)
        {
            // Once a tree is built, later calls return it whatever arguments they pass; a null
            // result is not cached, so building is tried again.
            if (_secitonFields != null) return _secitonFields;


            templatedItem?.Materialize();

            if (Template != null && templatedItem != null)
            {
                Template.Materialize();

                var sectionFields = Template.Sections.Values.OrderBy(item => item.Order).Select(item => CreateSectionFieldForSection(templatedItem, item, forUi)).ToList();
                var allItems = sectionFields.SelectMany(item => item.Items).ToList();
                // Handlers are attached only when the tree is built, and the tree is cached, so
                // each field is subscribed once.
                allItems?.ForEach(item => item.PropertyChanged += OnFilterItemPropertyChanged);
                return _secitonFields = new SectionsFieldsTree(this, sectionFields).DisposeWith(this);
            }
            return null;
        }

        private void OnFilterItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DisplayValue")
            {
                this.OnFilterChanged();
            }
        }
        public void OnFilterChanged()
        {
            // Listeners receive the templated item holding the current filter values.
            _filterChanged.Raise(this, TemplatedItem);
        }
    }
}

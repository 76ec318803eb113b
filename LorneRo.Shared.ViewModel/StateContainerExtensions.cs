/*
 * Creates the view model class that matches a form's runtime type and passes it the form and its
 * template, looked up by template id in the container's template store. Null arguments are
 * rejected up front.
 */
using System;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.ViewModel
{
    public static class StateContainerExtensions
    {
        public static IProjectTemplatedItemViewModel GetTemplatedItemViewModelForForm(this IProjectStateContainer projectStateContainer, IFormBase form)
        {
            if (projectStateContainer == null)
            {
                throw new ArgumentNullException(nameof(projectStateContainer));
            }
            if (form == null)
            {
                throw new ArgumentNullException(nameof(form));
            }

            var app = Container.Get<IApp>();

            var type = form.GetType();
            var template = projectStateContainer.CoreStateContainer.Templates.GetById(form?.TemplateId);

            if (form == null) { throw new NullReferenceException($"Could not get Tempalte for {type}");}

            // The types are compared exactly, so a subclass of Form, ApeAction or Memo matches
            // none of these branches and reaches the exception at the end.
            if (type == typeof(Form))
            {
                return new ProjectFormViewModel(app, projectStateContainer) { Form = form, Template= template };
            }

            if (type == typeof(ApeAction))
            {
                return new ProjectActionViewModel(app, projectStateContainer) { Form = form, Template= template };
            }

            if (type == typeof(Memo))
            {
                return new ProjectMemoViewModel(app, projectStateContainer) { Form = form, Template = template };
            }
            throw new Exception($"Unexpected form type {type}");
        }
    }
}

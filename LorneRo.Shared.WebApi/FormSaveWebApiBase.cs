/*
 * Generic save endpoint for /{register}/{id} and /{register}. It stores each base64 data-URL
 * property in the request body as an attachment, then parses the embedded "json" form payload. The
 * entity comes from, in order: a materialized clone of the stored entity, the last unsubmitted
 * copy for ids below -1, or a new item built from the template. The payload is applied to it and
 * committed as a new or update transaction. Subclasses supply the view model and entity container,
 * and the punch-list and memo variants replace or extend the commit step.
 */
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace LorneRo.Shared.WebApi
{
    // /forms/{id}
    // /actions/{id}
    // /memos/{id}
    public abstract class FormSaveWebApiBase<TEntity, TViewModel> : WebApiBase
        where TEntity : EntityRoot, IFormBase, ILazyEntityRoot
    {
        /// <summary>
        /// Methods this endpoint advertises; GET is not among them.
        /// </summary>
        private static readonly WebApiRequestMethod[] _supportedMethods = new WebApiRequestMethod[] {
           WebApiRequestMethod.Post,
           WebApiRequestMethod.Put,
           WebApiRequestMethod.Patch
        };

        public override WebApiRequestMethod[] SupportedMethods
        {
            get { return _supportedMethods; }
        }

        /// <summary>
        /// Supplies the view model that builds new entities and picks transaction types; the
        /// punch-list variant returns BoundViewModel instead of a new one.
        /// </summary>
        protected abstract LorneRo.Shared.ViewModel.ProjectTemplatedItemViewModelBase<TEntity> CreateViewModel();

        /// <summary>
        /// The register searched for existing entities and passed to the transaction; it may be
        /// null, as in the punch-list variant.
        /// </summary>
        protected abstract EntityContainer<TEntity> GetEntityContainer();

        protected VelteVik.Data.Storage.IProjectStateContainer ProjectStateContainer { get; set; }

        /// <summary>
        /// Set from outside; it is disposed before a commit, used as the view model by the
        /// punch-list variant, and read by the memo variant after saving.
        /// </summary>
        public LorneRo.Shared.ViewModel.ProjectTemplatedItemViewModelBase<TEntity> BoundViewModel { get; set; }

        /// <summary>
        /// With registerName "forms" the main regex matches /forms/12 or /forms/-3?x=1, and the
        /// alternate regex matches /forms with no id.
        /// </summary>
        public FormSaveWebApiBase(string registerName, VelteVik.Data.Storage.IProjectStateContainer projectStateContainer)
            : base(string.Concat("^/", registerName, "/(?<id>-{0,1}\\d+)(?<queryString>\\?.+){0,1}$"))
        {
            this.AddAlternateUriRegex(string.Concat("^/", registerName, "(?<queryString>\\?.+){0,1}$"));

            this.ProjectStateContainer = projectStateContainer;
        }

        protected override WebApiResponse HandlePost(WebApiRequest request)
        {
            // POST is routed through PATCH, so creating and updating share one path.
            return HandlePatch(request);
        }

        protected override WebApiResponse HandlePatch(WebApiRequest request)
        {
            var matches = GetMatchingRegexParameters(request);

            // When there is no id, the lookup below is skipped and a new entity is built from the
            // template.
            int? id = matches["id"].FirstOrDefault().ToInt32();
            
            // Body looks like
            // {
            //   "json": String,
            //   ...images: base-64 encoded string
            // }

            var oJson = JObject.Parse(request.Options.Body);

            // Every string property other than "json" is a possible attachment, but only values
            // starting with "data:" are decoded.
            foreach (JProperty oImage in oJson.Children<JProperty>().Where(item => item.Value.Type == JTokenType.String && item.Name != "json"))
            {
                string imageValue = oImage.Value.Value<string>();
                if (imageValue.StartsWith("data:"))
                {
                    String imageKey = oImage.Name;

                    // Splits at the first comma only, so "data:image/png;base64,AAAA" yields
                    // "AAAA" as the base64 payload.
                    Byte[] imageBytes = System.Convert.FromBase64String(imageValue.Split(new char[] { ',' }, 2)[1]);

                    var attachment = new VelteVik.Data.Storage.Model.File()
                    {
                        ClientReference = imageKey
                    };

                    // An empty payload or a failed save throws before any entity is touched;
                    // .Result blocks until the asynchronous save finishes.
                    if (imageBytes?.Length == 0 || !ProjectStateContainer.SaveAttachment(attachment, imageBytes).Result)
                    {
                        throw new Exception(string.Format("Could not save attachment name={0}, length={1}", imageKey, imageBytes?.Length));
                    }
                }
            }

            // The "json" property holds JSON as a string, so it is parsed a second time.
            var completedForm = JObject.Parse(oJson["json"].Value<string>());

            var viewModel = CreateViewModel();

            TEntity entity = default(TEntity);

            // Try to find an existing Unsubmitted copy of this entity

            if(id != null)
            {
                // The stored entity is cloned, so edits apply to a copy until the commit. For ids
                // below -1 with no stored match, the last entity whose UnsubmittedId equals the id
                // is cloned instead.
                entity = (GetEntityContainer()?.GetById(id) as ILazyEntityRoot)?.MaterializeClone() as TEntity;

                // This entity may not exist in the Tracker, but there may be a usable copy sitting in the Unsubmitted list.
                if(entity == null && id < -1)
                    entity = (GetEntityContainer().Values.LastOrDefault(item => item.UnsubmittedId == id) as ILazyEntityRoot)?.MaterializeClone() as TEntity;
            }

            // Try to create an entirely new entity

            if (entity == null)
            {
                // Keeps a template the view model already has, such as one on a bound view model,
                // and otherwise uses the payload's template_id.
                viewModel.Template =
                    viewModel.Template ??
                    ProjectStateContainer.CoreStateContainer.Templates.GetById(completedForm["template_id"].Value<int>());

                // Building the section fields is what fills TemplatedItem, which becomes the new
                // entity.
                viewModel.BuildSectionFields();

                entity = viewModel.TemplatedItem;
            }

            // Use the form input values to build an entity object

            WebJsonApplyStateContainer.Instance.ApplyJObjectToModel(null, completedForm, entity);

            // Save the object

            return CreateAndCommitTransaction(viewModel, entity);
        }
        
        /// <summary>
        /// A new transaction type is used only when the entity has no committed and no unsubmitted
        /// transaction ids (0 + 0); one unsubmitted transaction makes it an update. When
        /// commitedEntityOut is a one-element array, it receives the committed entity.
        /// </summary>
        protected virtual WebApiResponse CreateAndCommitTransaction(LorneRo.Shared.ViewModel.ProjectTemplatedItemViewModelBase<TEntity> viewModel, TEntity entity, TEntity[] commitedEntityOut = null)
        {
            TransactionType transactionType
                        = (entity.TransactionIds.Count + entity.UnsubmittedTransactionIds.Count == 0)
                        ? viewModel.NewTransactionType : viewModel.UpdateTransactionType;

            var tx = ProjectStateContainer.CreateTransaction(transactionType, this.GetEntityContainer(), entity);

            // Note: If we don't do this, this entity will have two copies being edited, one from this
            // save action and the active view.
            if (BoundViewModel != null)
            {
                BoundViewModel.Dispose(@"CheckForm");
                BoundViewModel.SuppressUnsavedChangesOnNavigateAway = true;
            }

            // The commit runs as the app's current user; the first returned entity is taken as the
            // saved one.
            var commitedEntity = this.ProjectStateContainer.CommitTransaction(LorneRo.Shared.ViewModel.Container.Get<LorneRo.Shared.ViewModel.IApp>().CurrentUser, tx).FirstOrDefault() as TEntity;

            if(commitedEntityOut != null && commitedEntityOut.Length == 1)
                commitedEntityOut[0] = commitedEntity;

            // Reports the saved identity and version, with saveToUnsubmitted set to true.
            return new WebApiResponse { Body =
                new {
                    id = (int)commitedEntity.Id,
                    lock_version = (int)commitedEntity.LockVersion,
                    sequence_number = (int?)commitedEntity.SequenceNumber,
                    name = (string)commitedEntity.Name,
                    saveToUnsubmitted = true
                }.AsJson()
            };
        }
    }

    /// <summary>
    /// Binds the "forms" register to the Forms container, with a new form view model for each
    /// request.
    /// </summary>
    public class FormSaveWebApi : FormSaveWebApiBase<VelteVik.Data.Storage.Model.Form, LorneRo.Shared.ViewModel.ProjectFormViewModel>
    {
        public FormSaveWebApi(VelteVik.Data.Storage.IProjectStateContainer projectStateContainer)
           : base("forms", projectStateContainer)
        {
        }

        protected override LorneRo.Shared.ViewModel.ProjectTemplatedItemViewModelBase<VelteVik.Data.Storage.Model.Form> CreateViewModel()
        {
            return new LorneRo.Shared.ViewModel.ProjectFormViewModel(LorneRo.Shared.ViewModel.Container.Get<LorneRo.Shared.ViewModel.IApp>(), ProjectStateContainer);
        }

        protected override VelteVik.Data.Storage.Model.EntityContainer<VelteVik.Data.Storage.Model.Form> GetEntityContainer()
        {
            return ProjectStateContainer.Forms;
        }
    }

    /// <summary>
    /// Uses the already-bound view model and has no container, so no stored entity is found and the
    /// entity is built from BoundViewModel. Instead of a commit, it runs the view model's
    /// CreatePunchList command.
    /// </summary>
    public class CreatePunchListSaveWebApi : FormSaveWebApiBase<VelteVik.Data.Storage.Model.Form, LorneRo.Shared.ViewModel.FilterViewModel>
    {
        public CreatePunchListSaveWebApi(VelteVik.Data.Storage.IProjectStateContainer projectStateContainer)
           : base("createpunchlist", projectStateContainer)
        {
        }

        protected override LorneRo.Shared.ViewModel.ProjectTemplatedItemViewModelBase<VelteVik.Data.Storage.Model.Form> CreateViewModel()
        {
            // BoundViewModel must be set before a request arrives; there is no other source for
            // the view model here.
            return this.BoundViewModel;
        }

        protected override VelteVik.Data.Storage.Model.EntityContainer<VelteVik.Data.Storage.Model.Form> GetEntityContainer()
        {
            return null;
        }

        protected override WebApiResponse CreateAndCommitTransaction(LorneRo.Shared.ViewModel.ProjectTemplatedItemViewModelBase<VelteVik.Data.Storage.Model.Form> viewModel, VelteVik.Data.Storage.Model.Form entity, VelteVik.Data.Storage.Model.Form[] commitedEntityOut = null)
        {
            viewModel.BuildSectionFields();
            viewModel.Commands["CreatePunchList"].Execute(null);

            // No entity data is returned, and saveToUnsubmitted is false.
            return new WebApiResponse { Body =
                new {
                    saveToUnsubmitted = false
                }.AsJson()
            };
        }
    }

    /// <summary>
    /// Binds the "actions" register to the Actions container, with a new action view model for each
    /// request.
    /// </summary>
    public class ActionSaveWebApi : FormSaveWebApiBase<VelteVik.Data.Storage.Model.ApeAction, LorneRo.Shared.ViewModel.ProjectActionViewModel>
    {
        public ActionSaveWebApi(VelteVik.Data.Storage.IProjectStateContainer projectStateContainer)
           : base("actions", projectStateContainer)
        {
        }

        protected override LorneRo.Shared.ViewModel.ProjectTemplatedItemViewModelBase<VelteVik.Data.Storage.Model.ApeAction> CreateViewModel()
        {
            return new LorneRo.Shared.ViewModel.ProjectActionViewModel(LorneRo.Shared.ViewModel.Container.Get<LorneRo.Shared.ViewModel.IApp>(), ProjectStateContainer);
        }

        protected override VelteVik.Data.Storage.Model.EntityContainer<VelteVik.Data.Storage.Model.ApeAction> GetEntityContainer()
        {
            return ProjectStateContainer.Actions;
        }
    }

    /// <summary>
    /// Binds the "memos" register to the Memos container and, after saving, may start PDF
    /// generation for the memo.
    /// </summary>
    public class MemoSaveWebApi : FormSaveWebApiBase<VelteVik.Data.Storage.Model.Memo, LorneRo.Shared.ViewModel.ProjectMemoViewModel>
    {
        public MemoSaveWebApi(VelteVik.Data.Storage.IProjectStateContainer projectStateContainer)
           : base("memos", projectStateContainer)
        {
        }

        protected override LorneRo.Shared.ViewModel.ProjectTemplatedItemViewModelBase<VelteVik.Data.Storage.Model.Memo> CreateViewModel()
        {
            return new LorneRo.Shared.ViewModel.ProjectMemoViewModel(LorneRo.Shared.ViewModel.Container.Get<LorneRo.Shared.ViewModel.IApp>(), ProjectStateContainer);
        }

        protected override VelteVik.Data.Storage.Model.EntityContainer<VelteVik.Data.Storage.Model.Memo> GetEntityContainer()
        {
            return ProjectStateContainer.Memos;
        }

        protected override WebApiResponse CreateAndCommitTransaction(LorneRo.Shared.ViewModel.ProjectTemplatedItemViewModelBase<VelteVik.Data.Storage.Model.Memo> viewModel, VelteVik.Data.Storage.Model.Memo entity, VelteVik.Data.Storage.Model.Memo[] commitedEntityOut = null)
        {
            // A one-element array is passed so that the base commit hands back the committed memo.
            commitedEntityOut = new Memo[1];

            var retval = base.CreateAndCommitTransaction(viewModel, entity, commitedEntityOut);

            // If the save was followed by a Prepare To Send, generate the memo's PDF file.
            var memoViewModel = BoundViewModel as LorneRo.Shared.ViewModel.ProjectMemoViewModel;
            // Runs only when the bound memo view model marks this save as started by
            // "SaveAndPrepareToSend".
            if(memoViewModel != null && memoViewModel.ExtendedProperties["SaveInitiatedBy"] == "SaveAndPrepareToSend")
            {
                // Points the view model at the committed memo before generating the PDF.
                memoViewModel.TemplatedItem = commitedEntityOut[0];
                // The PDF is generated on a background task, so the response returns without
                // waiting for it.
                System.Threading.Tasks.Task.Run(() => memoViewModel.GetPdf().Wait());
            }

            return retval;
        }
    }
}

/*
 * Hosts a web-page form editor for one templated project item. It writes the template, the item,
 * the project, the current user and the organisation as HTML-encoded JSON into hidden textareas.
 * It registers the web APIs the page calls and builds the action bar from the view model's
 * commands. Each menu action drives the page by evaluating JavaScript that clicks hidden page
 * buttons or calls page functions. Page notifications arrive through HandleHostNotification, and
 * the FormState* types write changes back into the view model before asking its state saver to
 * persist them. Linked forms open as drill-down view models, and saving a newly created child form
 * writes its id back into the parent page.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Android.Content.PM;
using Android.Graphics;
using Android.Webkit;
using Android.Widget;
using LorneRo.Andriod.Controls;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using VelteVik.Common;
using VelteVik.Data;
using VelteVik.Data.Extensions;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using AttributeTargets = System.AttributeTargets;
using DateTime = System.DateTime;
using File = VelteVik.Data.Storage.Model.File;
using IMenu = Android.Views.IMenu;
using IMenuItem = Android.Views.IMenuItem;
using IMenuItemOnMenuItemClickListener = Android.Views.IMenuItemOnMenuItemClickListener;
using ISubMenu = Android.Views.ISubMenu;
using MenuItem = Android.Views.IMenuItem;
using ShowAsAction = Android.Views.ShowAsAction;
using Uri = Android.Net.Uri;
using ViewStates = Android.Views.ViewStates;

namespace LorneRo.Andriod.Views {
    /// <summary>
    ///     Base class for a web view allowing editing of an <see cref="Form" /> through JSD.
    ///     Handles web view requests related to basic field operations, and other common actions (such as Save).
    /// </summary>
    public abstract class ProjectItemTemplatedWebViewBase<TEntity> : WebViewBase<ProjectTemplatedItemViewModelBase<TEntity>>
        where TEntity : EntityRoot, IFormBase, ILazyEntityRoot {
        /// <summary>
        /// Route segment for this kind of item. GetBaseUrl uses it for existing items, and
        /// InitializeWebApis uses it in the route pattern that sends the view model Back.
        /// </summary>
        protected string Register { get; set; }

        /// <summary>
        /// Becomes true on the first notification from the page. Until then the Edit menu action
        /// ignores taps, so editing cannot start before the page has reported in.
        /// </summary>
        bool _hasReceivedNotification;

        /// <summary>
        /// Holds one SectionFieldFileAndroid per attachment, so repeated views reuse the same field
        /// and its OnStateChanged callback. Keys are either a file id or the hash code of a blob's
        /// ClientReference, and both kinds share this one dictionary.
        /// </summary>
        readonly Dictionary<int, SectionFieldFileAndroid> _fileFieldCache = new Dictionary<int, SectionFieldFileAndroid>();

        /// <summary>
        /// When set, CreateOptionsMenu shows only the image-viewer actions (Save and an optional
        /// Done) and OnShowing hides the radio buttons container.
        /// </summary>
        SectionFieldsImagesViewModel _sectionFieldsImagesViewModel;

        /// <summary>
        /// Static, so every instance shares it. It holds recent (template ApplyVersion, compressed
        /// template JSON) pairs, capped at five, so a page for a recently used template version
        /// skips re-serialising the template.
        /// </summary>
        private static readonly Queue<Tuple<Guid, byte[]>> PreparedTemplatesQueue = new Queue<Tuple<Guid, byte[]>>();

        public ProjectItemTemplatedWebViewBase( string register, ViewModelBase viewModel ) : base( viewModel ) {
            this.Register = register;

            // The restore hook is only attached when a view model was supplied.
            if ( this.ViewModel != null ) {
                // When a recovered form state is restored, the page is told through
                // window.restoredForms keyed by the item id, or 0 when there is no item. For
                // example, item 42 yields window.restoredForms[42] = true. The event is also sent
                // to analytics.
                this.ViewModel.OnFormStateRestored = v => {
                    this.EvaluateJavascriptWhenReady( "window.restoredForms = window.restoredForms||{};" + string.Format( "window.restoredForms[{0}] = true", this.ViewModel?.TemplatedItem?.Id ?? 0 ) );

                    Analytics.TrackEvent(
                        nameof(ProjectItemTemplatedWebViewBase<TEntity>),
                        new Dictionary<string, string> {
                            { "last_ui_action", "restored_recovered_form" }
                        }
                    );
                };
            }
        }

        public override void OnNavigatedTo( AndroidX.AppCompat.App.AppCompatActivity activity ) {
            base.OnNavigatedTo( activity );

            // The notifier is built on the project state container and handed to the view model
            // under the key "WebViewTransactionNotifier" through SwapAndHoldDisposable, so every
            // navigation registers it under that same key.
            new WebViewTransactionNotifier( this, this.ViewModel.ProjectStateContainer ).SwapAndHoldDisposable( this.ViewModel, nameof(WebViewTransactionNotifier) );
        }

        protected override bool CanCreateOptionsMenu( IMenu menu ) {
            // A writeable item gets a menu only once its section fields' form state reports
            // IsReady. Read-only items defer to the base rule.
            if ( this.ViewModel.Writeable ) {
                return this.ViewModel?.SectionFields?.FormState?.IsReady == true;
            }

            return base.CanCreateOptionsMenu( menu );
        }

        protected override void CreateOptionsMenu( IMenu menu ) {
            // Image-viewer mode replaces the whole normal menu. It shows Save from the images view
            // model's commands and, when that command can run, a Done action.
            if ( this._sectionFieldsImagesViewModel != null ) {
                menu.Add( this._sectionFieldsImagesViewModel.Commands, "Save", ApeAndriodApp.PrimaryButtonColor )
                    ?.SetShowAsAction( ShowAsAction.Always | ShowAsAction.WithText );

                if ( this._sectionFieldsImagesViewModel.Commands[ "Done" ].CanExecute( null ) ) {
                    menu.AddDone( () => {
                        // Done closes the image viewer through a page function; it does not run a
                        // view model command.
                        this.AssignedWebView.EvaluateJavascript( "document.ApeCloseImageViewer();", null );
                    } );
                }
            } else {
                base.CreateOptionsMenu( menu );

                // Edit is offered only when the view model has an "Edit" command and that command
                // can execute right now.
                if ( this.ViewModel?.Commands?.ContainsKey( "Edit" ) == true && this.ViewModel.Commands[ "Edit" ].CanExecute( null ) ) {
                    IMenuItem edit = menu.Add( "Edit", ApeAndriodApp.SecondaryButtonColor );
                    edit.SetShowAsAction( ShowAsAction.Always | ShowAsAction.WithText );
                    edit.SetOnMenuItemClickListener( new OnClickListenerDelegate<IMenuItem>( async () => {
                        // Taps before the page's first notification do nothing.
                        if ( !this._hasReceivedNotification ) {
                            return;
                        }

                        // Editing stops here when the template is not supported for editing on
                        // this device.
                        if ( !await ApeCapabilities.SupportsTemplate( this.ViewModel.Template, ApeCapabilitiesAction.Edit, true ) ) {
                            return;
                        }

                        // The item is disabled first so a second tap cannot re-run the switch.
                        // Writeable is set before the page's Edit button is clicked, and the menu
                        // is then invalidated so CanCreateOptionsMenu re-checks the now-writeable
                        // item against its form state.
                        edit.SetEnabled( false );

                        this.ViewModel.Writeable = true;

                        this.AssignedWebView.EvaluateJavascript( $"document.getElementById('Edit-{this.ViewModel?.Form?.Id}').click();", null );

                        this.Activity.InvalidateOptionsMenu();

                        Analytics.TrackEvent(
                            nameof(this.CreateOptionsMenu),
                            new Dictionary<string, string> {
                                { "last_ui_action", "edit_form" }
                            }
                        );
                    } ) );
                }

                // A punch-list item is shown labelled "Save", but it clicks the page's
                // SaveToProject button for this form id.
                if ( this.ViewModel?.Commands?.ContainsKey( "CreatePunchList" ) == true && this.ViewModel.Commands[ "CreatePunchList" ].CanExecute( null ) ) {
                    IMenuItem edit = menu.Add( "Save", ApeAndriodApp.PrimaryButtonColor );
                    edit.SetShowAsAction( ShowAsAction.Always | ShowAsAction.WithText );
                    edit.SetOnMenuItemClickListener( new OnClickListenerDelegate<IMenuItem>( () => {
                        edit.SetEnabled( false );
                        this.AssignedWebView.EvaluateJavascript( $"document.getElementById('SaveToProject-{this.ViewModel?.Form?.Id}').click();", null );

                        Analytics.TrackEvent(
                            nameof(this.CreateOptionsMenu),
                            new Dictionary<string, string> {
                                { "last_ui_action", "create_punch_list" }
                            }
                        );
                    } ) );
                }

                // Collects the Save, SaveToProject and SaveAndPrepareToSend entries that can
                // currently execute, in that order. For example, with Save and
                // SaveAndPrepareToSend executable the count is 2, which leads to the submenu
                // branch below.
                var saveCommands = this.ViewModel?.Commands?.Where( item => item.Key == "Save" )
                                       .Union( this.ViewModel?.Commands?.Where( item => item.Key == "SaveToProject" ) )
                                       .Union( this.ViewModel?.Commands?.Where( item => item.Key == "SaveAndPrepareToSend" ) )
                                       .Select( item => item )
                                       .Where( item => item.Value.CanExecute( null ) )
                                       .ToList();

                if ( saveCommands.Count > 0 ) {
                    // Add Image appears only when a save is possible and the template enables form
                    // images. Its enabled state follows the first images section field, and it is
                    // enabled when there is no such field.
                    if ( ViewModel.Template.FormImagesEnabled ) {
                        bool isAddEnabled = ViewModel.SectionFields.Flatten().OfType<ImagesSectionField>().FirstOrDefault()?.IsEnabled ?? true;
                        IMenuItem newImageSectionControl = menu.Add( "Add Image", ApeAndriodApp.SecondaryButtonColor );

                        newImageSectionControl.SetIcon( Resource.Drawable.CameraIconWhite );
                        newImageSectionControl.SetEnabled( isAddEnabled );
                        newImageSectionControl.SetShowAsAction( ShowAsAction.Always | ShowAsAction.WithText );
                        newImageSectionControl.SetOnMenuItemClickListener( new OnClickListenerDelegate<IMenuItem>( () => {
                            // Clicks the last image-upload label that is not minimised. When none
                            // is left, the page shows an alert that the image limit has been
                            // reached.
                            this.AssignedWebView.EvaluateJavascript( @"(function(){var imageSelector = [].slice.call(document.querySelectorAll('.image-upload:not(.minimise) label')).pop();" +
                                                                     "if(imageSelector){imageSelector.click()}" +
                                                                     "else{alert('The maximum number of images has been reached.')}})();", null );


                            Analytics.TrackEvent(
                                nameof(this.CreateOptionsMenu),
                                new Dictionary<string, string> {
                                    { "last_ui_action", "add_global_image" }
                                }
                            );
                        } ) );
                    }

                    // With exactly one save command, a single Save button goes straight to the
                    // matching page button.
                    if ( saveCommands.Count == 1 ) {
                        var item = saveCommands[ 0 ];

                        // "Save" maps to the page's SaveToDraft button. Both SaveToProject and
                        // SaveAndPrepareToSend map to its SaveToProject button.
                        string command = item.Key == "Save" ? "SaveToDraft" : "SaveToProject";

                        IMenuItem edit = menu.Add( "Save", ApeAndriodApp.PrimaryButtonColor );
                        edit.SetShowAsAction( ShowAsAction.Always | ShowAsAction.WithText );
                        edit.SetOnMenuItemClickListener( new OnClickListenerDelegate<IMenuItem>( () => {
                            // Disabled on tap so the page's save button is not clicked twice.
                            edit.SetEnabled( false );
                            this.AssignedWebView.EvaluateJavascript( $"document.getElementById('{command}-{this.ViewModel?.Form?.Id}').click();", null );

                            Analytics.TrackEvent(
                                nameof(this.CreateOptionsMenu),
                                new Dictionary<string, string> {
                                    { "last_ui_action", "save_form" }
                                }
                            );
                        } ) );
                    } else {
                        // With several save commands, a Save submenu lists one entry per command,
                        // labelled from the command. This relies on each command being a
                        // DelegateCommand, because of the cast.
                        var saveItem = menu.AddSubMenu( "Save", ApeAndriodApp.PrimaryButtonColor );
                        saveItem.Item.SetShowAsAction( ShowAsAction.Always | ShowAsAction.WithText );
                        saveCommands.ForEach( item => {
                            string command = item.Key == "Save" ? "SaveToDraft" : "SaveToProject";
                            string label = ( (DelegateCommand) item.Value ).Label;
                            saveItem.Add( label ).SetOnMenuItemClickListener( new OnClickListenerDelegate<IMenuItem>( () => {
                                // Disabling the submenu's own item blocks all save choices at once
                                // while a save runs.
                                saveItem.Item.SetEnabled( false );
                                // Records which command started the save. SaveToProject and
                                // SaveAndPrepareToSend click the same page button, so this key is
                                // the only thing that tells them apart.
                                this.ViewModel.ExtendedProperties[ "SaveInitiatedBy" ] = item.Key;
                                this.AssignedWebView.EvaluateJavascript( $"document.getElementById('{command}-{this.ViewModel?.Form?.Id}').click();", null );
                                Analytics.TrackEvent(
                                    nameof(this.CreateOptionsMenu),
                                    new Dictionary<string, string> {
                                        { "last_ui_action", "save_form" }
                                    }
                                );
                            } ) );
                        } );
                    }
                }
            }
        }

        protected override string GetBaseUrl() {
            // Every route needs the item, so a missing item throws before anything else.
            if ( this.ViewModel.TemplatedItem == null ) {
                throw new ArgumentNullException( nameof(this.ViewModel.TemplatedItem), $"{nameof(this.ViewModel.TemplatedItem)} required to get BaseUrl()" );
            }

            this.ViewModel.TemplatedItem.AllFieldsAndColumns( this.ViewModel.Template ).ToList();

            var form = this.ViewModel.TemplatedItem as Form;

            // The checks run in order. A Drawing form with template 7 gives /drawings/7. A new
            // item (id -1) gives /templates/7/new_base_form, unless the view model is a
            // FilterViewModel. Otherwise, with register "forms" and id 12, the result is /forms/12
            // or /forms/12/edit when writeable.
            if ( form != null && form.Type == "Drawing" ) {
                return $"/drawings/{this.ViewModel.Template.Id}";
            }

            if ( this.ViewModel.TemplatedItem.Id == -1 && ! ( this.ViewModel is FilterViewModel ) ) {
                return $"/templates/{this.ViewModel.Template.Id}/new_base_form";
            }

            return $"/{this.Register}/{this.ViewModel.TemplatedItem.Id}{( this.ViewModel.Writeable ? "/edit" : "" )}";
        }

        protected override void GenerateBasePageBody( TextWriter container ) {
            // The page script mounts into this div and reads each hidden textarea below by its id.
            container.AppendLine( $"<div id='form-editor'></div>" );

            IProjectStateContainer projectStateContainer = this.ViewModel.ProjectStateContainer;
            StateContainerBase coreStateContainer = projectStateContainer.CoreStateContainer;

            TEntity baseForm = this.ViewModel.TemplatedItem;

            var jsonSerialisationStateContainer = new WebJsonSerialisationStateContainer( projectStateContainer );

            // Prefers the template stored for the item's TemplateId and falls back to the view
            // model's template when the store has none.
            Template template = coreStateContainer.Templates.GetById( baseForm.TemplateId ) ?? this.ViewModel.Template;
            // Gives "true" for positive template ids and "false" otherwise. The value goes into
            // data-validate on both the template and the data textareas.
            string validate = ( template.Id > 0 ).ToString().ToLowerInvariant();

            // The template is materialised before its ApplyVersion is used as the cache key and
            // before it is serialised.
            template.Materialize();

            byte[] compressedData;
            // Looks for a cached entry for this template's ApplyVersion.
            var tuple = PreparedTemplatesQueue.FirstOrDefault( item => item.Item1 == template.ApplyVersion );

            // A cache miss, or any run with a debugger attached, serialises afresh and enqueues a
            // new entry. Adding a sixth entry evicts the oldest, so at most five stay cached.
            if ( tuple == null || Debugger.IsAttached ) {
                string serializedData = jsonSerialisationStateContainer.SerializeForWebApi( template );
                compressedData = serializedData.Compress();

                PreparedTemplatesQueue.Enqueue( Tuple.Create( template.ApplyVersion, compressedData ) );
                if ( PreparedTemplatesQueue.Count > 5 ) {
                    PreparedTemplatesQueue.Dequeue();
                }
            } else {
                compressedData = tuple.Item2;
            }

            // The cache stores compressed JSON, so each page decompresses it again before
            // HTML-encoding it into the textarea.
            container.AppendFormat( "<textarea id=\"form-template-json\" data-validate=\"{1}\" style=\"display: none\">{0}</textarea>", HttpUtility.HtmlEncode( compressedData.Decompress() ), validate );
            container.AppendLine( "" );

            baseForm.Materialize();

            // Writes the item's SequenceNumber into the sequence-number field before serialising,
            // so the page receives the current number.
            baseForm.SetFieldValue( template, field => field.FieldType == TemplateSectionFieldBase.FieldTypes.FT_SEQUENCE_NUMBER, baseForm.SequenceNumber.ToString() );

            string jsonData = jsonSerialisationStateContainer.SerializeForWebApi( baseForm );

            container.AppendFormat( "<textarea id=\"form-data-json\" data-validate=\"{1}\" style=\"display: none\">{0}</textarea>", HttpUtility.HtmlEncode( jsonData ), validate );
            container.AppendLine( "" );

            // Uses the project stored for the item's ProjectId and falls back to the container's
            // current project.
            string projectJsonData = JsonConvert.SerializeObject( coreStateContainer.Projects.GetById( baseForm.ProjectId ) ?? projectStateContainer.Project );
            container.AppendFormat( "<textarea id=\"form-project-json\" style=\"display: none\">{0}</textarea>", HttpUtility.HtmlEncode( projectJsonData ) );
            container.AppendLine( "" );

            //GENERATE OTHER DATA NEEDED ON FORM
            var currentUser = projectStateContainer.CoreStateContainer.GetUserFromEmail( projectStateContainer.ServerApi.ConnectedEmail );
            var currentProjectMember = projectStateContainer.GetProjectMemberForUser( currentUser );
            // Sends only a subset of user data. CanApprove comes from the user's project
            // membership; the other values come from the user found by the connected email.
            string currentUserJson = JsonConvert.SerializeObject( new {
                currentUser.Id, currentUser.Name, currentUser.CanViewDiagnostics,
                currentUser.UserType, currentProjectMember.CanApprove, currentUser.CanManageCompanies
            } );

            container.AppendFormat( "<textarea id=\"form-current-user-json\" style=\"display: none\">{0}</textarea>", HttpUtility.HtmlEncode( currentUserJson ) );
            container.AppendLine( "" );

            // The editable flag sent to the page is always true here.
            string currentFormEditable = JsonConvert.SerializeObject( new {
                IsEditable = true
            } );

            container.AppendFormat( "<textarea id=\"current-form-editable-json\" style=\"display: none\">{0}</textarea>", HttpUtility.HtmlEncode( currentFormEditable ) );
            container.AppendLine( "" );

            string organisationJson = JsonConvert.SerializeObject( this.ViewModel.ProjectStateContainer.CoreStateContainer.Organisation );
            container.AppendFormat( "<textarea id=\"organisation-json\" style=\"display: none\">{0}</textarea>", HttpUtility.HtmlEncode( organisationJson ) );
            container.AppendLine( "" );

            // The changelog is always an empty array.
            container.AppendFormat( "<textarea id=\"form-changelog-json\" style=\"display: none\">{0}</textarea>", JsonConvert.SerializeObject( new object[] { } ) );
            container.AppendLine( "" );
        }

        protected override List<WebApiBase> InitializeWebApis() {
            // Finds the first project-select dialog in the shell's main menu. When there is none,
            // SyncProjectWebApi receives null.
            var dialog = ShellView.Current.ViewModel.MainMenu
                                  .Where( m => m.HasDialog )
                                  .Select( m => m.Dialog )
                                  .FirstOrDefault( d => d is ProjectSelectViewModel );

            // Each entry handles the page requests whose route it matches. Most of them work
            // against the project or core state containers.
            var result = new List<WebApiBase> {
                new UsersWebApi( this.ViewModel.ProjectStateContainer.CoreStateContainer ),
                new ProjectMembersWebApi( this.ViewModel.ProjectStateContainer ),
                new ImageAssociationsWebApi<TEntity, ProjectTemplatedItemViewModelBase<TEntity>>( this.ViewModel ),
                new WbsItemsWebApi( this.ViewModel.ProjectStateContainer ), new WbsItemWebApi( this.ViewModel.ProjectStateContainer ),
                new OrganisationListsWebApi( this.ViewModel.ProjectStateContainer.CoreStateContainer ), new OrganisationListWebApi( this.ViewModel.ProjectStateContainer.CoreStateContainer ),
                new ProjectListWebApi( this.ViewModel.ProjectStateContainer ),
                new CaptureDeviceFileWebApi( this.ViewModel.ProjectStateContainer ), new GetAttachmentWebApi( this.ViewModel.ProjectStateContainer ),
                new StoredFilesWebApi<TEntity, ProjectTemplatedItemViewModelBase<TEntity>>( this.ViewModel ),
                new DelegateRouteWebApi( $"^/{this.Register}", request => {
                    // A page request matching ^/{Register} navigates the view model back, blocking
                    // until Back completes.
                    this.ViewModel.Back().Wait();
                } ),
                new UpdateListItemsWebApi( this.ViewModel.ProjectStateContainer ),
                new CompaniesWebApi( this.ViewModel.ProjectStateContainer.CoreStateContainer ),
                new CompanyUpdateWebApi( this.ViewModel.ProjectStateContainer.CoreStateContainer ),
                new GetLocationWebApi(this.ViewModel),
                new TemplateSupportedWebApi(this.ViewModel.ProjectStateContainer),
                new PermissionsWhenLinkedWebApi(this.ViewModel.ProjectStateContainer),
                new ProjectStandardProjectsWebApi(this.ViewModel.ProjectStateContainer.CoreStateContainer,false),
                new SyncProjectWebApi(dialog as ProjectSelectViewModel, this.ViewModel),
                new ProjectCurrentProjectWebApi(this.ViewModel.ProjectStateContainer),
                new ApeUploadsWebApi(this.ViewModel.ProjectStateContainer),
                new FormBaseJsonWebApi(this.ViewModel.ProjectStateContainer),
                new SessionContextWebApi(this.ViewModel.ProjectStateContainer)
            };

            return result;
        }

        public override void OnShowing() {
            base.OnShowing();

            // In image-viewer mode the radio buttons container is hidden, but it keeps its space
            // because the visibility is Invisible rather than Gone.
            if ( this._sectionFieldsImagesViewModel != null ) {
                this.Activity.FindViewById<LinearLayout>( Resource.Id.RadioButtonsContainer ).Visibility = ViewStates.Invisible;
            }
        }

        public IProjectTemplatedItemViewModel GetItemViewModelForTemplate( Template template ) {
            return this.GetItemViewModelForClass( template.BaseFormClassType );
        }

        /// <summary>
        /// Matches the exact runtime type: Form, ApeAction or Memo each get their own view model.
        /// Any other type, including subclasses, throws.
        /// </summary>
        public IProjectTemplatedItemViewModel GetItemViewModelForClass( Type formType ) {
            IApp app = Container.Get<IApp>();

            if ( formType == typeof(Form) ) {
                return new ProjectFormViewModel( app, this.ViewModel.ProjectStateContainer );
            }

            if ( formType == typeof(ApeAction) ) {
                return new ProjectActionViewModel( app, this.ViewModel.ProjectStateContainer );
            }

            if ( formType == typeof(Memo) ) {
                return new ProjectMemoViewModel( app, this.ViewModel.ProjectStateContainer );
            }

            throw new Exception( $"Unexpected form type {formType}" );
        }

        /// <summary>
        /// Looks up the linked item by id and its template. It navigates only when the item's
        /// runtime type equals the template's class type; on a mismatch nothing happens.
        /// </summary>
        public void OpenLinkedForm( int baseFormId, bool shouldEdit ) {
            IApp app = Container.Get<IApp>();
            var baseForm = this.ViewModel.ProjectStateContainer.GetFormBaseById( baseFormId );

            var template = this.ViewModel.ProjectStateContainer.CoreStateContainer.Templates[ baseForm.TemplateId ];

            if ( baseForm.GetType() == template.BaseFormClassType ) {
                IProjectTemplatedItemViewModel itemViewModel = this.GetItemViewModelForClass( template.BaseFormClassType );

                itemViewModel.Form = baseForm;
                itemViewModel.Template = template;
                // shouldEdit false opens the linked item read-only.
                itemViewModel.ReadOnly = !shouldEdit;

                { app.NavigateShellFrameDrillDown( itemViewModel as ViewModelBase ); }
            }
        }

        public void CreatedLinkedFormForTemplate( int templateId, string parentFieldUuid, int? fieldRowIndex = null ) {
            IApp app = Container.Get<IApp>();

            // New linked items always use the latest published version of the template.
            var template = this.ViewModel.ProjectStateContainer.CoreStateContainer.GetLatestPublishedTemplate( templateId );
            IProjectTemplatedItemViewModel itemViewModel = this.GetItemViewModelForClass( template.BaseFormClassType );

            // The parent field and table row are stored on the child view model, so
            // LinkedViewModel_PostSave can later tell the parent page where the child belongs.
            if ( !String.IsNullOrEmpty( parentFieldUuid ) ) {
                itemViewModel.ExtendedProperties[ "parentFieldUuid" ] = parentFieldUuid;
            }

            if ( fieldRowIndex != null ) {
                itemViewModel.ExtendedProperties[ "fieldRowIndex" ] = fieldRowIndex.ToString();
            }

            itemViewModel.Template = template;
            itemViewModel.ReadOnly = false;

            // Section fields are built before the prefill and formula steps below, which work on
            // them.
            itemViewModel.BuildSectionFields();

            // Subscribing here is what lets a save of the child update the parent page.
            itemViewModel.PostSave += this.LinkedViewModel_PostSave;

            itemViewModel.FormOpenedFrom = FormOpenedFromSource.QuestionLink;

            // For actions created from a parent field, the parent template field is looked up by
            // uuid and its action prefills are copied in. A uuid that is not a valid Guid makes
            // the Guid constructor throw.
            if ( template.BaseFormClassType == typeof(ApeAction) && !String.IsNullOrEmpty( parentFieldUuid ) ) {
                var guid = new Guid( parentFieldUuid );
                var attachedField = this.ViewModel.Template.GetAllFieldsAndColumns().FirstOrDefault( f => f.Uuid == guid );

                if ( attachedField != null ) {
                    template.Materialize();
                    this.PrefillAttachedActionFields( template, (ApeAction) itemViewModel.Form, attachedField );
                }
            }

            // Formulas are evaluated after the prefill, so they see the prefilled values.
            itemViewModel.EvaluateAllFormulas( itemViewModel.SectionFields );

            { app.NavigateShellFrameDrillDown( itemViewModel as ViewModelBase ); }
        }

        /// <summary>
        /// Copies the parent field's five ActionPrefills values into the action's type,
        /// description, short description, action required and external reference fields. When the
        /// field has no ActionPrefills, each value passed is null.
        /// </summary>
        void PrefillAttachedActionFields( Template template, ApeAction action, TemplateSectionFieldBase field) {
            action.SetFieldValue( template, item => item.FieldType == TemplateSectionFieldBase.FieldTypes.FT_TYPE, field.ActionPrefills?.ActionType );
            action.SetFieldValue( template, item => item.FieldType == TemplateSectionFieldBase.FieldTypes.FT_DESCRIPTION, field.ActionPrefills?.Description );
            action.SetFieldValue( template, item => item.FieldType == TemplateSectionFieldBase.FieldTypes.ReceiveActionDescription, field.ActionPrefills?.ShortDescription );
            action.SetFieldValue( template, item => item.FieldType == TemplateSectionFieldBase.FieldTypes.FT_ACTION_REQUIRED, field.ActionPrefills?.ActionRequired );
            action.SetFieldValue( template, item => item.FieldType == TemplateSectionFieldBase.FieldTypes.FT_EXTERNAL_REFERENCE, field.ActionPrefills?.ExternalReference );
        }

        /// <summary>
        /// Reads parentFieldUuid and fieldRowIndex back from the child's extended properties and
        /// the new id from the event's form_id. For example, uuid u, row 2 and form 55 give
        /// updateParentFieldWithChildFormId('u', 2, 55); with no row the index is written as null.
        /// </summary>
        void LinkedViewModel_PostSave( object sender, Dictionary<string, object> e ) {
            var linkedViewModel = sender as IProjectTemplatedItemViewModel;

            if ( linkedViewModel.ExtendedProperties[ "parentFieldUuid" ] != null ) {
                string parentFieldUuid = linkedViewModel.ExtendedProperties[ "parentFieldUuid" ];

                var formId = Convert.ToInt32( e[ "form_id" ] );

                int? fieldRowIndex = null;

                if ( linkedViewModel.ExtendedProperties[ "fieldRowIndex" ] != null ) {
                    fieldRowIndex = Convert.ToInt32( linkedViewModel.ExtendedProperties[ "fieldRowIndex" ] );
                }

                string fieldRowIndexString = fieldRowIndex == null ? "null" : fieldRowIndex.ToString();

                string[] js = {
                    $"var o = (window._tableStack && window._tableStack[0]) || window._forms['{this.ViewModel.Form.Id}']",
                    $"o.actions.updateParentFieldWithChildFormId('{parentFieldUuid}', {fieldRowIndexString}, {formId})"
                };

                this.AssignedWebView.EvaluateJavascript( string.Join( ";", js ), null );
            }
        }

        async protected Task HandleViewFileAttachment( int associationId, int? fileId, File blobFile ) {
            SectionFieldFileAndroid sectionField = null;

            // A file id takes priority over a blob. With neither, nothing is shown.
            if ( fileId.HasValue ) {
                sectionField = this.DequeueSectionFieldFile( associationId, fileId.Value );
            } else if ( blobFile != null ) {
                sectionField = this.DequeueSectionFieldFile( associationId, blobFile );
            }

            if ( sectionField != null ) {
                await sectionField.ViewFile();
            }
        }

        protected SectionFieldFileAndroid DequeueSectionFieldFile( int associationId, int fileId ) {
            // A repeat request returns the cached field. On a miss, the attachment found for the
            // id, possibly null, is wrapped and cached.
            if ( this._fileFieldCache.ContainsKey( fileId ) ) {
                return this._fileFieldCache[ fileId ];
            }

            var attachment = this.ViewModel.FindFileWithId( fileId )?.Item2;
            return this._fileFieldCache[ fileId ] = this.FileFieldFromFile( associationId, attachment );
        }

        protected SectionFieldFileAndroid DequeueSectionFieldFile( int associationId, File blobFile ) {
            // The cache key is the hash code of the blob's ClientReference, stored in the same
            // dictionary that file ids use.
            int key = blobFile.ClientReference.GetHashCode();

            if ( this._fileFieldCache.ContainsKey( key ) ) {
                return this._fileFieldCache[ key ];
            }

            return this._fileFieldCache[ key ] = this.FileFieldFromFile( associationId, blobFile );
        }

        protected SectionFieldFileAndroid FileFieldFromFile( int associationId, File blobFile ) {
            var result = new SectionFieldFileAndroid( blobFile, this.ViewModel.ProjectStateContainer ) {
                OnStateChanged = args => {
                    // Every state change is serialised to JSON and passed to the page callback
                    // registered for the association. For example, association 9 calls
                    // window.fileLinks['file:9'](json).
                    string value = JsonConvert.SerializeObject( args );
                    string fileName = $"file:{associationId}";
                    this.AssignedWebView.EvaluateJavascript( "window.fileLinks['" + fileName + "'](" + value + ")", null );
                }
            };

            // The attachment status is checked once, when the field is created.
            result.CheckAttachmentStatus();
            return result;
        }

        // The page's notifications: the FormState* ones keep the form in step, the others are named as the handler they reach.
        public override void HandleHostNotification( string type, Dictionary<string, object> data ) {
            // The base handler runs first. Any notification at all then marks the page as having
            // reported in.
            base.HandleHostNotification( type, data );

            this._hasReceivedNotification = true;

            // Every FormState* type is handled by HandleFormStateNotification, and nothing else
            // runs for those types.
            if ( type.StartsWith( "FormState" ) ) {
                this.HandleFormStateNotification( type, data );
                return;
            }

            switch ( type ) {
                case "OpenLinkedForm":
                    // A shouldEdit value that is missing or not a boolean parses as false, so the
                    // form opens read-only.
                    bool.TryParse( data.GetAsString( "shouldEdit" ), out bool shouldEdit );
                    // A missing id becomes -1.
                    this.OpenLinkedForm( data.GetAsInt( "baseFormId" ) ?? -1, shouldEdit );
                    break;
                case "CreatedLinkedFormForTemplate":
                    this.CreatedLinkedFormForTemplate( data.GetAsInt( "templateId" ) ?? -1, data.GetAsString( "parentFieldUuid" ), data.GetAsInt( "fieldRowIndex" ) );
                    break;
                case "ViewFileAttachment":
                    string blobFileJson = data.GetAsString( "blobFile" );
                    var blobFile = blobFileJson == null ? null : JsonConvert.DeserializeObject<File>( blobFileJson );
                    // The view runs without being awaited, and a faulted task is logged through
                    // the continuation instead of being lost.
                    this.HandleViewFileAttachment( data.GetAsInt( "associationId" ) ?? -1, data.GetAsInt( "fileId" ), blobFile ).ContinueWith( task => {
                        if ( task.IsFaulted ) {
                            Log.Exception( task.Exception );
                        }
                    } );
                    break;
            }
        }

        public void HandleFormStateNotification( string type, Dictionary<string, object> data ) {
            // Every recognised case changes the view model only when its key is present.
            // Unrecognised types change nothing but still reach the save at the end.
            switch ( type ) {
                case "FormStateLinkedTemplateItemUpdated":
                    if ( data.ContainsKey( "id" ) ) {
                        int? _formFieldId = data.GetAsInt( "id" );
                        // A missing id is looked up as -1.
                        var field = this.ViewModel.FormFieldForId( _formFieldId.HasValue ? _formFieldId.GetValueOrDefault() : -1 );

                        int? _linkedBaseFormId = data.GetAsInt( "linked_base_form_id" );
                        // A null linked_base_form_id clears the field's link. Otherwise the link
                        // is set to a reference with that id.
                        field.LinkedBaseFormId = _linkedBaseFormId == null ? null : new EntityReference {
                            Id = _linkedBaseFormId
                        };
                    }

                    break;
                case "FormStateDetailsUpdated":
                    // The whole details block is applied only when wbs_item_id is present, and
                    // then every detail field is overwritten. A missing owner becomes user 0, and
                    // DateTime.Parse reads date_raised as sent.
                    if ( data.ContainsKey( "wbs_item_id" ) ) {
                        var baseForm = this.ViewModel.TemplatedItem;
                        baseForm.WbsItemId = data.GetAsInt( "wbs_item_id" );
                        baseForm.Name = data.GetAsString( "data_name" );
                        baseForm.SequenceNumber = data.GetAsInt( "sequence_number" );
                        baseForm.DateRaised = DateTime.Parse( data.GetAsString( "date_raised" ) );
                        int? _ownedByUserId = data.GetAsInt( "owned_by_user_id" );
                        baseForm.OwnedByUserId = _ownedByUserId.GetValueOrDefault();

                        // Memos also take the recipient name and email.
                        if ( baseForm is Memo ) {
                            var memo = baseForm as Memo;
                            memo.RecipientName = data.GetAsString( "recipient_name" );
                            memo.RecipientEmail = data.GetAsString( "recipient_email" );
                        }

                        // Actions also take the company, converted from an int through the cast to
                        // EntityReference.
                        if ( baseForm is ApeAction ) {
                            ( baseForm as ApeAction ).CompanyId = (EntityReference) data.GetAsInt( "company_id" );
                        }
                    }

                    break;
                case "FormStateSignatureUpdated":
                    if ( data.ContainsKey( "id" ) ) {
                        int? _formFieldId = data.GetAsInt( "id" );
                        var field = this.ViewModel.FormFieldForId( _formFieldId.HasValue ? _formFieldId.GetValueOrDefault() : -1 );

                        // The signature arrives as a data URL. Its bytes become the field's new
                        // signature file, which is then saved as an attachment.
                        var signatureData = new DataUrl( data.GetAsString( "signature_file_data" ) );
                        field.SignatureFile = new File().ApplyData( signatureData.Data );

                        this.ViewModel.ProjectStateContainer.SaveAttachment( field.SignatureFile, signatureData.Data );
                    }

                    break;
                case "FormStateUpdated":
                    if ( data.ContainsKey( "id" ) ) {
                        int? _formFieldId = data.GetAsInt( "id" );

                        int formFieldId = _formFieldId.HasValue ? _formFieldId.GetValueOrDefault() : -1;

                        // The field changes only when a "value" key is sent. json_value is passed
                        // along as it is, possibly null.
                        if ( data.ContainsKey( "value" ) ) {
                            string value = data.GetAsString( "value" );
                            string jsonValue = data.GetAsString( "json_value" );

                            this.ViewModel.UpdateValueById( formFieldId, value, jsonValue );
                        }
                    }

                    break;
                case "FormStateAssociationUpdated":
                    if ( data.ContainsKey( "id" ) ) {
                        int? _formFieldId = data.GetAsInt( "id" );
                        int formFieldId = _formFieldId.HasValue ? _formFieldId.GetValueOrDefault() : -1;
                        string associationName = data.GetAsString( "associationName" );
                        string associationJson = data.GetAsString( "associations" );
                        // Names starting with "file" carry file attachment associations; all
                        // others carry inline image associations. In both cases only the
                        // dictionary's values are kept, not its keys.
                        if ( associationName.StartsWith( "file" ) ) {
                            var associations =
                                JsonConvert.DeserializeObject<Dictionary<string, FileAttachmentAssociation>>( associationJson );

                            this.ViewModel.UpdateAssociationsForField( formFieldId, associations.Values.ToList() );
                        } else {
                            var associations =
                                JsonConvert.DeserializeObject<Dictionary<string, InlineImageAssociation>>( associationJson );

                            this.ViewModel.UpdateAssociationsForField( formFieldId, associations.Values.ToList() );
                        }
                    }

                    break;
                case "FormStateImagesUpdated":
                    if ( data.ContainsKey( "image_associations" ) ) {
                        // The page sends the full list, so the item's image associations are
                        // replaced entirely rather than merged.
                        var imageAssociations = JsonConvert.DeserializeObject<List<ImageAssociation>>( data.GetAsString( "image_associations" ) );

                        var entityContainer = new EntityContainer<ImageAssociation>();

                        foreach (var imageAssociation in imageAssociations) {
                            entityContainer.Add( imageAssociation );
                        }

                        this.ViewModel.TemplatedItem.ImageAssociations = entityContainer;
                    }

                    break;
                case "FormStateRowDeleted":
                    if ( data.ContainsKey( "id" ) ) {
                        int? _formFieldId = data.GetAsInt( "id" );
                        int formFieldId = _formFieldId.HasValue ? _formFieldId.GetValueOrDefault() : -1;
                        // A missing delete_index deletes the first row.
                        int deleteIndex = data.GetAsInt( "delete_index" ) ?? 0;

                        var rows = ( (FormSectionField) this.ViewModel.FormFieldForId( formFieldId ) ).FieldValueRows.Values
                            .OrderBy( r => r.RowNumber ).ToList();

                        // The row is not removed. It moves to the end, every row is renumbered
                        // from 1, and its cells are cleared. For example, rows A, B, C with index
                        // 0 become B=1, C=2, A=3 with A emptied.
                        FormSectionFieldRow row = rows[ deleteIndex ];
                        rows.Remove( row );
                        rows.Add( row );

                        rows.Select( ( row1, rowIndex ) => new { row = row1, rowIndex } ).ToList()
                            .ForEach( item => { item.row.RowNumber = item.rowIndex + 1; } );

                        row.ColumnValues.ToList()
                            .ForEach( kv => { ( (FormSectionFieldRowField) kv.Value ).Clear(); } );

                        Analytics.TrackEvent(
                            nameof(this.HandleFormStateNotification),
                            new Dictionary<string, string> {
                                { "last_ui_action", "delete_table_row" }
                            }
                        );
                    }

                    break;
            }

            // The save is started but not awaited, and it is skipped when there is no state saver.
            this.ViewModel.StateSaver?.SaveAsync();
        }

        protected void CallImageMapMethod( string method, object[] args ) {
            // Each argument is JSON-serialised and the results are joined with commas, and null
            // args means no arguments. For example, "zoom" with (2, "a") calls
            // documentMap.zoom(2,"a") on the image viewer.
            string argsString = string.Join( ",", ( args ?? new object[] { } ).Select( item => JsonConvert.SerializeObject( item ) ) );

            this.AssignedWebView.EvaluateJavascript( $"document.getElementById('image-viewer').documentMap.{method}({argsString})", null );
        }

        protected void CreateSectionFieldsImagesViewModelOptionsMenu( IMenu menu ) {
            // Adds the images view model's Save command with a transparent colour.
            menu.Add( this._sectionFieldsImagesViewModel.Commands, "Save", Color.Transparent );
        }

        public override void Dispose() {
            if ( this.AssignedWebView != null ) {
                // Clears the page's form registry before the base disposal, but only while a web
                // view is still assigned.
                this.AssignedWebView.EvaluateJavascript( "window._forms = null;", null );
            }

            base.Dispose();
        }
    }
}

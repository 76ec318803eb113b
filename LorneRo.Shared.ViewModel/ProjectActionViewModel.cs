/*
 * Presents one project action (ApeAction) as a view model. It builds the action's display text,
 * company name and icon from the wrapped item, and registers named commands. Each command's
 * can-execute check combines project sync state, the item's error state, the item's status and the
 * current user's permissions. Status changes go through Mark, SaveToDraft or SaveToProject. Each
 * of these calls EnsureFormClonedForEditing, sets Status and then awaits the base Save. The base
 * class uses the overrides here to create new entities, build view models for existing entities
 * and reach the project's action container and list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Common;

namespace LorneRo.Shared.ViewModel
{
    public class ProjectActionViewModel : ProjectTemplatedItemViewModelBase<ApeAction>
    {
        public override string Header
        {
            get
            {
                // ActionType is appended with a single space only when it is not blank. For
                // example, base header "H" with ActionType "Snag" gives "H Snag"; a blank or
                // missing type returns the base header unchanged.
                return base.Header + (string.IsNullOrWhiteSpace(TemplatedItem?.ActionType) ? "" : " " + TemplatedItem?.ActionType);
            }
        }

        public string StatusLine1
        {
            get
            {
                // If OwnedBy is null, the interpolation leaves the name empty, so the text ends
                // with "Owned by ".
                return $"{ this.Status} - Owned by {this.OwnedBy?.Name}";
            }
        }

        public string StatusLine2
        {
            get
            {
                // DateRaised goes through ToDisplayTime and is then formatted as weekday, day,
                // short month and four-digit year. A null TemplatedItem leaves the date part
                // empty.
                return $"Raised on {this.TemplatedItem?.DateRaised.ToDisplayTime():dddd dd MMM yyyy} by { this.CreatedBy?.Name}";
            }
        }

        public string Company
        {
            get
            {
                // The explicit cast throws InvalidCastException if the core container is not a
                // StateContainerBase.
                var projectStateContainer = (StateContainerBase) this._projectStateContainer.CoreStateContainer;
                // Yields null when there is no item or no company matches the reference.
                return projectStateContainer.FindEntityForEntityReference(projectStateContainer.Companies, this.TemplatedItem?.CompanyId)?.Name;
            }
        }

        public override string Status
        {
            get
            {
                return this.TemplatedItem?.Status.ToDisplayString();
            }
        }


        public override string ShortDesc
        {
            get
            {
                // A non-blank base short description takes priority; otherwise the action's
                // Description is shown.
                if (!string.IsNullOrWhiteSpace(base.ShortDesc))
                {
                    return base.ShortDesc;
                }
                return TemplatedItem?.Description;
            }
        }

        /// <summary>
        /// These three overrides give the base class the transaction kind to record for creating,
        /// updating and deleting actions.
        /// </summary>
        public override TransactionType NewTransactionType
        {
            get
            {
                return TransactionType.NEW_ACTION;
            }
        }

        public override TransactionType UpdateTransactionType
        {
            get
            {
                return TransactionType.UPDATE_ACTION;
            }
        }

        public override TransactionType DeleteTransactionType
        {
            get
            {
                return TransactionType.DELETE_ACTION;
            }
        }

        public ProjectActionViewModel(IApp app, IProjectStateContainer projectStateContainer)
            : base(app, projectStateContainer)
        {

        }

        /// <summary>
        /// The copy gets the same app and state container, plus this view model's Template and
        /// TemplatedItem.
        /// </summary>
        protected override ProjectTemplatedItemViewModelBase<ApeAction> Clone()
        {
            return new ProjectActionViewModel(this._app, this.ProjectStateContainer)
            {
                Template = this.Template,
                TemplatedItem = this.TemplatedItem
            };
        }

        protected override void EnsureActions()
        {
            base.EnsureActions();

            // The project counts as synced only if a subscription for this project exists on the
            // current server and its SyncCompleted is true. A missing subscription gives false.
            Func<bool> isProjectSynced = () => this._app.GetSubscribedProjectsForServer(this._projectStateContainer.ServerApi).FirstOrDefault(item => item.ProjectId == this._projectStateContainer.Project.Id)?.SyncCompleted ?? false;
            Func<bool> isItemSynced = () => this.ErrorResponse == ErrorResponse.None;
            // These lambdas are evaluated each time a command's can-execute is queried, so they
            // reflect the current item, sync and permission state rather than the state at setup.
            Func<bool> hasWrite = () => isItemSynced() && isProjectSynced() && CanEdit(this._projectStateContainer, TemplatedItem);
            Func<bool> hasEditorWrite = () => isItemSynced() && isProjectSynced() && _projectStateContainer.GetPermissionLevelForUser(_app.CurrentUser) >= PermissionLevel.EditProject;
            Func<bool> canCreateTemplate = () => this.ProjectStateContainer.GetAllowedTemplatesForUser(this._app.CurrentUser).Contains(this.TemplatedItem.TemplateId);

            this.Commands["Details"] = new DelegateCommand(() => true, () => 
            {
                return this.NavigateTo(false);
            });

            // Edit is offered only while the view is read-only, the user has write access and the
            // action is not cancelled.
            this.Commands["Edit"] = new DelegateCommand(() => hasWrite() && this.ReadOnly &&  this.TemplatedItem.Status != ApeActionStatus.Cancelled, () =>
            {
                return this.NavigateTo(true);
            });

            // Cancel applies only while editing and not when shown inside a modal.
            this.Commands["Cancel"] = new DelegateCommand(() => !this.ReadOnly && !this.IsInModal, () =>
            {
                return this.Cancel();
            });
            // Only draft actions can be deleted.
            this.Commands["Delete"] = new DelegateCommand(() =>
            {
                return hasWrite() && this.TemplatedItem?.Status == ApeActionStatus.Draft;
            }, () =>
            {
                return this.Delete();
            });

            this.Commands["Duplicate"] = new DelegateCommand(() =>
            {
                return canCreateTemplate() && hasWrite();
            }, () =>
            {
                this.Duplicate();
            });

            this.Commands["MarkOpen"] = new DelegateCommand(() =>
            {
                return this.CanMarkOpen(hasWrite());
            }, async () =>
            {
                await this.Mark(ApeActionStatus.Open);
            }) { Label = "Mark as Open" };

            this.Commands["MarkReady"] = new DelegateCommand(() =>
            {
                // Ready for inspection cannot be set from Draft or when the action is already in
                // that status.
                return hasWrite() && this.TemplatedItem?.Status != ApeActionStatus.Draft && this.TemplatedItem.Status != ApeActionStatus.ReadyForInspection;
            }, async () =>
            {
                await this.Mark(ApeActionStatus.ReadyForInspection);
            }) { Label = "Mark as Ready" };

            this.Commands["MarkDisputed"] = new DelegateCommand(() =>
            {
                return hasWrite() && this.TemplatedItem?.Status != ApeActionStatus.Draft && this.TemplatedItem.Status != ApeActionStatus.Disputed;
            }, async () =>
            {
                await this.Mark(ApeActionStatus.Disputed);
            }) { Label = "Mark as Disputed" };

            this.Commands["MarkDeferred"] = new DelegateCommand(() =>
            {
                return this.CanMarkDeferredOrCompleted(hasWrite(), ApeActionStatus.Deferred);
            }, async () =>
            {
                await this.Mark(ApeActionStatus.Deferred);
            }) { Label = "Mark as Deferred" };

            this.Commands["MarkCompleted"] = new DelegateCommand(() =>
            {
                return this.CanMarkDeferredOrCompleted(hasWrite(), ApeActionStatus.Completed);
            }, async () =>
            {
                await this.Mark(ApeActionStatus.Completed);
            }) { Label = "Mark as Completed" };

            // Save to Draft is limited to items still in Draft. Save to Project below has no
            // status restriction.
            this.Commands["Save"] = new DelegateCommand(() =>
            {
                return this.Writeable && !this.DisableSave && hasWrite() && this.TemplatedItem?.Status == ApeActionStatus.Draft;
            }, async () =>
            {
                await this.SaveToDraft();
            }) { Label = "Save to Draft" };

            this.Commands["SaveToProject"] = new DelegateCommand(() =>
            {
                return this.Writeable && !this.DisableSave && hasWrite();
            }, async () =>
            {
                await this.SaveToProject();
            })
            { Label = "Save to Project" };

            // PDF commands are limited to non-draft actions, and their permission check uses the
            // project-level EditProject threshold instead of item-level CanEdit.
            this.EnsurePdfCommands(() => this.TemplatedItem?.Status != ApeActionStatus.Draft, hasEditorWrite);
        }

        protected override void OnIsSelectedChanged()
        {
            base.OnIsSelectedChanged();
            (this.Commands["GetPdf"] as DelegateCommand)?.BindIsExecutingToTask(this.GetExistingAttachmentTask(this.TemplatedItem) == null ? null : this.GetPdf(), true);
        }

        /// <summary>
        /// Open is never offered from Open or Completed. External users may reopen only from
        /// ReadyForInspection or Disputed; other users need only write access. For example, an
        /// external user on a Deferred action gets false, while an internal user with write access
        /// gets true.
        /// </summary>
        protected bool CanMarkOpen(bool hasWrite)
        {
            if (this.TemplatedItem?.Status == ApeActionStatus.Open || this.TemplatedItem?.Status == ApeActionStatus.Completed)
            {
                return false;
            }

            if (this._app.CurrentUser.UserType == UserType.External)
            {
                return hasWrite && (this.TemplatedItem?.Status == ApeActionStatus.ReadyForInspection || this.TemplatedItem?.Status == ApeActionStatus.Disputed);
            }

            return hasWrite;
        }

        /// <summary>
        /// External users can never defer or complete. Other users can move any non-draft action
        /// that is not already in the target status, given write access.
        /// </summary>
        protected bool CanMarkDeferredOrCompleted(bool hasWrite, ApeActionStatus toStatus)
        {
            if (this.TemplatedItem?.Status == ApeActionStatus.Draft || this.TemplatedItem?.Status == toStatus)
            {
                return false;
            }

            if (this._app.CurrentUser.UserType == UserType.External)
            {
                return false;
            }

            return hasWrite;
        }

        protected override void OnTemplatedItemChanged(ApeAction entity)
        {
            // These derived properties read TemplatedItem, so bindings must be told to re-read
            // them when it changes.
            this.OnPropertyChanged(nameof(StatusLine1));
            this.OnPropertyChanged(nameof(StatusLine2));
            this.OnPropertyChanged(nameof(Company));

            if (entity != null)
            {
                // HasPdf is recomputed only for a non-null entity; a null entity keeps the
                // previous value.
                this.HasPdf = this._projectStateContainer.CheckActionPdf(entity);
            }
        }

        protected override ApeIcon GetIcon(ApeAction entity)
        {
            // The header glyph shows whether a PDF exists. The center glyph depends on status:
            // blank for Draft, check circle for Completed and a plain check for every other
            // status, each tagged as Info.
            ApeIconGlyph header = this.HasPdf ? ApeIconGlyph.FilePdf : ApeIconGlyph.File;
            ApeIconGlyph center;
            switch (entity.Status)
            {
                case ApeActionStatus.Draft:
                    center = ApeIconGlyph.Blank;
                    break;
                case ApeActionStatus.Completed:
                    center = ApeIconGlyph.CheckCircle;
                    break;
                default:
                    center = ApeIconGlyph.Check;
                    break;
            }

            return new ApeIcon(header, null, center.WithType(ApeIconGlyphType.Info));
        }

        protected override EntityContainer<ApeAction> GetEntityContainer()
        {
            return this._projectStateContainer.Actions;
        }

        protected override List<ApeAction> GetEntities()
        {
            return this._projectStateContainer.GetActions();
        }

        protected override bool IsEntityDraft(ApeAction entity)
        {
            return entity.Status == ApeActionStatus.Draft;
        }

        public override ApeAction CreateNewEntity()
        {
            // Id -1 marks the entity as not yet saved. The current user owns it, it is raised
            // today, and Template must already be set because its Id is read here.
            var action = new ApeAction
            {
                Id = -1,
                ProjectId = this._projectStateContainer.Project.Id,
                OwnedByUserId = this._app.CurrentUser.Id,
                DateRaised = DateTime.Today,
                TemplateId = this.Template.Id,
                Type = "Action",
                ClientCreatedAt = DateTimeOffset.Now
            };

            return action;
        }

        protected override ProjectTemplatedItemViewModelBase<ApeAction> CreateViewModelFromEntity(ApeAction entity)
        {
            // The template is resolved from the core container's template list by the entity's
            // TemplateId.
            return new ProjectActionViewModel(this._app, this.ProjectStateContainer)
            {
                Template = ((StateContainerBase)this.ProjectStateContainer.CoreStateContainer).Templates.GetById(entity.TemplateId),
                TemplatedItem = entity
            };
        }

        protected override void CreateSectionFieldSpecialFieldTypeHandling(ApeAction form, SectionFieldBase sectionField)
        {
            var field = sectionField.Field;
            var formField = sectionField.FormField;

            if (field.FieldType == FieldBase.FieldTypes.FT_COMPANY)
            {
                // The company field starts from the action's CompanyId. The subscription writes
                // the first selected id back to CompanyId on each DisplayValue change and is
                // disposed together with this view model.
                formField.ValueIds = ((int?)form.CompanyId).ToInt32List();

                //Handle company changed
                (sectionField.ObserveProperty("DisplayValue"))
                    .Subscribe(item => ((ApeAction) sectionField.Form).CompanyId = EntityReference.FromId(sectionField.FormField.ValueIds.FirstOrDefaultInt32()))
                    .DisposeWith(this);
            }

            base.CreateSectionFieldSpecialFieldTypeHandling(form, sectionField);
        }

        public async Task Mark(ApeActionStatus status)
        {
            // The new status is set and saved at once. Unlike SaveToProject, the status is not
            // restored if Save returns null.
            this.EnsureFormClonedForEditing();
            this.TemplatedItem.Status = status;
            await this.Save();
        }

        public async Task SaveToDraft()
        {
            this.EnsureFormClonedForEditing();
            this.TemplatedItem.Status = ApeActionStatus.Draft;
            await this.Save();
        }

        public async Task SaveToProject()
        {
            this.EnsureFormClonedForEditing();
            // The original status is kept so a failed save can undo the switch to Open. For
            // example, a Draft action is set to Open; if Save returns null, it goes back to Draft.
            var originalStatus = this.TemplatedItem.Status;
            this.TemplatedItem.Status = ApeActionStatus.Open;

            if ((await this.Save()) == null)
            {
                this.TemplatedItem.Status = originalStatus;
            }
        }

        protected override byte[] GetPdf(ApeAction item)
        {
            // The PDF bytes come from the project state container for the given action.
            return this._projectStateContainer.GetActionPdf(item);
        }
    }
}

/*
 * View model for a web-hosted image viewer and annotator over a list of SectionFieldImage entries.
 * It is built in one of three ways: a read-only viewer for a single image, the images of an
 * ImagesSectionField, or a field's inline images. Commands and the close and back paths send
 * script calls to the page through CallDocumentMapMethod. Page messages arrive in
 * HandleHostNotification, which updates Mode, captions, the selected image and the
 * unsaved-annotation flag. On Apply, it decodes the annotated image, saves it with a thumbnail and
 * swaps in a new association built by CreateImageAssociation.
 */
namespace LorneRo.Shared.ViewModel
{
    using VelteVik.Common;
    using VelteVik.Data.Storage;
    using VelteVik.Data.Storage.Model;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;

    public class SectionFieldsImagesViewModel : ViewModelBase, IInterceptBack, IWebViewModel
    {
        /// <summary>
        /// Only Images, SelectedImage and ReadOnly are set, so SectionField,
        /// CreateImageAssociation, ProjectStateContainer and the caption and annotation flags keep
        /// their defaults.
        /// </summary>
        public static SectionFieldsImagesViewModel ForSingleImage(SectionFieldImage image)
        {
            return new SectionFieldsImagesViewModel
                ()
            {
                Images = new List<SectionFieldImage>()
                {
                    image
                },
                SelectedImage = image,
                ReadOnly = true
            };
        }

        public static SectionFieldsImagesViewModel ForImageSectionField(
            ImagesSectionField imagesSectionField,
            SectionFieldImage selectedImage,
            bool readOnly)
        {
            var images = imagesSectionField.TypedValue;
            // Picks the image whose Entity equals the caller's by ==, else the first image, else
            // null when the list is empty; selectedImage itself must not be null because its
            // Entity is read.
            selectedImage = images.FirstOrDefault(item => item.Entity == selectedImage.Entity)
                            ?? images.FirstOrDefault();

            return new SectionFieldsImagesViewModel
                ()
            {
                SectionField = imagesSectionField,
                Images = images,
                SelectedImage = selectedImage,
                ReadOnly = readOnly,
                SupportsAnnotation = true,
                CreateImageAssociation = (existing, file) =>
                {
                    file.DataMD5 = null;

                    return new ImageAssociation()
                    {
                        Position = existing.Position,
                        ImageFile = file
                    };
                }
            };
        }

        public static SectionFieldsImagesViewModel ForInlineImages(
            SectionFieldBase sectionField,
            SectionFieldImage selectedImage,
            bool readOnly)
        {
            // Fails fast before reading InlineImages, so no view model is built for a field that
            // cannot hold inline images.
            if (!sectionField.SupportsInlineImages)
            {
                throw new NotSupportedException("Field does not support inline images");
            }

            var images = sectionField.InlineImages;
            selectedImage = images.FirstOrDefault(item => item.Entity == selectedImage.Entity)
                            ?? images.FirstOrDefault();

            return new SectionFieldsImagesViewModel
                ()
            {
                SectionField = sectionField,
                Images = images,
                SelectedImage = selectedImage,
                ReadOnly = readOnly,
                SupportsCaptions = true,
                SupportsAnnotation = true,
                CreateImageAssociation = (existing, file) => new InlineImageAssociation
                {
                    Position = existing.Position,
                    Caption = existing.Caption,
                    BlobFile = file
                }
            };
        }

        public List<SectionFieldImage> Images { get; set; }

        public SectionFieldImage SelectedImage { get; set; }

        public SectionFieldBase SectionField { get; set; }

        public bool ReadOnly { get; set; }

        public string Header { get; set; } = "Photos";

        public bool SupportsCaptions { get; set; }

        public bool SupportsAnnotation { get; set; }

        public bool HandleApply { get; set; } = true;

        /// <summary>
        /// Called with the current association and the newly saved file; the returned association
        /// replaces the old one in its entity container.
        /// </summary>
        public Func<IImageAssociation, File, IImageAssociation> CreateImageAssociation { get; set; }

        /// <summary>
        /// Script bridge to the page: a method name and its arguments, null when there are none;
        /// commands and notification handlers call it without a null check, so it must be assigned
        /// first.
        /// </summary>
        public Action<string, object[]> CallDocumentMapMethod { get; set; }

        /// <summary>
        /// Storage used on Apply; when null, the applied image's own ProjectStateContainer is used.
        /// </summary>
        public IProjectStateContainer ProjectStateContainer { get; set; }

        /// <summary>
        /// Mode controls which commands can execute and what CloseModal does.
        /// </summary>
        public enum Modes
        {
            Normal,
            Annotating,
            AnnotationDetailModal,
            TextEntryModal
        }

        private Modes _mode;

        public Modes Mode
        {
            get
            {
                return this._mode;
            }
            private set
            {
                // Notifies and refreshes command states only on an actual change, so setting the
                // current mode again does nothing.
                if (this._mode != value)
                {
                    this._mode = value;
                    OnPropertyChanged("Mode");
                    RefreshAllCommands();
                }
            }
        }

        /// <summary>
        /// Mode that was active when the text-entry modal opened, restored when it closes.
        /// </summary>
        private Modes _modeCache;

        public bool Writeable
        {
            get
            {
                return !this.ReadOnly;
            }
        }

        public SectionFieldsImagesViewModel()
        {
            // Normal is already the enum default, so this assignment fails the equality check and
            // raises no notification.
            this.Mode = Modes.Normal;
            BuildCommands();
        }
        protected void BuildCommands()
        {
            // CanExecute always returns false here, so the command stays disabled even though it
            // is re-evaluated whenever Images changes.
            Commands["ListPages"] = new DelegateCommand(
                () => false,
                () =>
                {
                    ListPages();
                }) { Label = "List Images" }
            .WatchCanExecuteDependantProperty(this, "Images");
            Commands["PanAndZoom"] = new DelegateCommand(
                () => Mode == Modes.Annotating,
                () =>
                {
                    PanAndZoom();
                }) { Label = "Pan & Zoom" };
            // Delete needs a writeable viewer in Normal mode; Save and PanAndZoom work only while
            // Annotating, and Done only in Normal.
            Commands["Delete"] = new DelegateCommand(
                () => Writeable && Mode == Modes.Normal,
                () =>
                {
                    Delete();
                }) { Label = "Delete Photo" };
            Commands["Save"] = new DelegateCommand(
                () => Mode == Modes.Annotating,
                () =>
                {
                    Save();
                }) { Label = "Apply Annotation" };
            Commands["Done"] = new DelegateCommand(
                () => Mode == Modes.Normal,
                () =>
                {
                    CloseModal();
                }) { Label = "Done" };
        }

        public void ListPages()
        {
            CallDocumentMapMethod("togglePages", null);
        }

        private bool _panAndZoomModeOn;

        public void PanAndZoom()
        {
            // The flag is flipped after the call, so it records the state last requested; it is
            // not reset when the mode changes.
            CallDocumentMapMethod(_panAndZoomModeOn
                ? "apedraw.panAndZoomModeDisable"
                : "apedraw.panAndZoomModeEnable"
                , null);
            _panAndZoomModeOn = !_panAndZoomModeOn;
        }

        public void Delete()
        {
            // Images with no entity container, or read-only viewers, are left untouched.
            if (SelectedImage?.EntityContainer != null
               && Writeable)
            {
                SelectedImage.EntityContainer.Remove((Entity)SelectedImage.Entity);

                // Renumbers the remaining associations 1-based in container order, so deleting the
                // second of three leaves positions 1 and 2 rather than 1 and 3.
                SelectedImage.EntityContainer.EntityValues.OfType<IImageAssociation>()
                    .Select((item, index) => new { item, index })
                    .ToList()
                    .ForEach(item => item.item.Position = item.index + 1);
                SectionField?.Reset();

                // The deleted image was the one shown, so the modal is dismissed rather than left
                // on a missing entry.
                Container.Get<IApp>().DismissModal();
            }
        }

        public void Save()
        {
            CallDocumentMapMethod("apedraw.apply", null);
        }

        /// <summary>
        /// Set by the page's AnnotationHasContent message; decides whether leaving annotation asks
        /// before discarding.
        /// </summary>
        private bool _annotationHasContent = false;

        public override void CloseModal()
        {
            // Page-owned modals are cancelled through script and annotation is left via GoingBack;
            // only Normal mode closes this view, as a modal or by navigating the shell back.
            switch (Mode)
            {
                case Modes.AnnotationDetailModal:
                    CallDocumentMapMethod("apedraw.saveCancel", null);
                    break;

                case Modes.TextEntryModal:
                    CallDocumentMapMethod("captionHandlerControl.saveCancel", null);
                    break;

                case Modes.Annotating:
                    GoingBack();
                    break;

                default:

                    if (this.IsInModal)
                    {
                        base.CloseModal();
                    }
                    else
                    {
                        Container.Get<IApp>().NavigateShellFrameBack();
                    }
                    break;
            }
        }

        /// <summary>
        /// async void, so callers cannot await the prompt; Mode is not changed here and returns to
        /// Normal only when the page sends CloseAnnotationEditor.
        /// </summary>
        public async void GoingBack()
        {
            if (_annotationHasContent)
            {
                AppMessage message = new AppMessage()
                {
                    Title = "Unsaved Changes",
                    Text = "There are unsaved changes to this Annotation. Please select an action to take."
                };
                message.Commands.Add(new AppMessageCommand("Stay"));
                message.Commands.Add(new AppMessageCommand("Discard changes"));
                IAppMessageCommand result = await Container.Get<IApp>().ShowMessage(message);
                // Only "Discard changes" disables the editor; choosing "Stay" keeps it open with
                // its changes.
                if (result.Label == "Discard changes")
                {
                    CallDocumentMapMethod("apedraw.disable", null);
                }
            }
            else
            {
                CallDocumentMapMethod("apedraw.disable", null);
            }
        }

        /// <summary>
        /// Back interception goes straight to CloseModal, which decides by mode, and completes
        /// without awaiting anything.
        /// </summary>
        public async Task Back()
        {
            CloseModal();
        }

        public async void HandleHostNotification(string type, Dictionary<string, object> data)
        {
            switch (type)
            {
                case "UpdateCaption":
                    {
                        // Ids arrive as page values and are parsed from their string form; an id
                        // matching no image makes the message a no-op.
                        var id = data["id"]?.ToString().ToInt32();
                        var image = this.Images?.FirstOrDefault(item => item.Id == id);
                        if (image?.Entity != null)
                        {
                            image.Entity.Caption = data["caption"]?.ToString();
                        }
                    }
                    break;

                case "Apply":
                    // With HandleApply false, Apply messages are not handled by this view model.
                    if (!this.HandleApply)
                    {
                        break;
                    }

                    {
                        var applyId = data["id"]?.ToString().ToInt32();

                        var applyImage = this.Images?.FirstOrDefault(item => item.Id == applyId);
                        var dataUrl = data["image"] as string;
                        // The page sends a data URL such as "data:image/jpeg;base64,AAAA"; the
                        // text after the first comma ("AAAA") is the base64 payload, and with no
                        // comma IndexOf gives -1, so the whole string is decoded.
                        var imageData = Convert.FromBase64String(dataUrl.Substring(dataUrl.IndexOf(',') + 1));
                        var file = new File().ApplyData(imageData);
                        // The name falls back to "Image.jpg" when no image matches; the content
                        // type is always JPEG whatever the source was.
                        file.Name = applyImage?.Entity?.Name ?? "Image.jpg";
                        file.ContentType = "image/jpeg";
                        var thumbnailImage = await CameraViewModel.CreateThumbnail(imageData);
                        var psc = this.ProjectStateContainer ?? applyImage?.ProjectStateContainer;
                        // The attachment and thumbnail are saved before the association is
                        // swapped, so the new association only ever points at a stored file.
                        await psc.SaveAttachment(file, imageData);
                        await psc.SaveThumbnail(file, thumbnailImage);
                        if (applyImage != null)
                        {
                            var newAssociation = this.CreateImageAssociation(applyImage.Entity, file);
                            // The old entity is removed before the new one is added, and the
                            // SectionFieldImage is repointed so the view keeps showing the same
                            // slot; the page then receives the new association's Id.
                            applyImage.EntityContainer.Remove((Entity)applyImage.Entity);
                            applyImage.EntityContainer.Add((Entity)newAssociation);
                            applyImage.Entity = newAssociation;
                            applyImage.File = newAssociation.GetFile();
                            this.CallDocumentMapMethod("apedraw.applyHostFinished", new object[] { newAssociation.Id });
                            this.SectionField?.Reset();
                        }
                    }

                    break;

                case "DocumentMapGotoPage":
                    {
                        var gotoId = data["id"]?.ToString().ToInt32();
                        this.SelectedImage = this.Images?.FirstOrDefault(item => item.Id == gotoId);
                    }

                    break;

                case "ShowTextEditModal":
                    // Caches the current mode so closing the text editor returns to Normal or
                    // Annotating, whichever was active.
                    this._modeCache = this.Mode;
                    this.Mode = Modes.TextEntryModal;
                    break;

                case "CloseTextEditModal":
                    this.Mode = this._modeCache;
                    break;

                case "ShowAnnotationEditor":
                    this.Mode = Modes.Annotating;
                    break;

                case "CloseAnnotationEditor":
                    this.Mode = Modes.Normal;
                    break;

                case "AnnotationSaveWithoutContent":
                    await Container.Get<IApp>().ShowMessage(new AppMessage()
                    {
                        Title = "No Annotation",
                        Text = "There is no annotation to apply."
                    });
                    break;

                case "AnnotationHasContent":
                    // Convert.ToBoolean yields false for a null value, so a missing flag counts as
                    // no content.
                    this._annotationHasContent = Convert.ToBoolean(data["hasContent"]);
                    break;

                default:
                    break;
            }
        }
    }
}

/*
 * Wraps a stored file as an observable image item with a thumbnail. Assigning a different file
 * starts a background thumbnail load from the project state container. The load replaces the
 * thumbnail and raises its change notification on the UI thread.
 */
using System;
using VelteVik.Common;
using VelteVik.Data;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System.Threading.Tasks;

namespace LorneRo.Shared.ViewModel
{
    public class SectionFieldImage : ObservableBase
    {
        private File _file;

        public IProjectStateContainer ProjectStateContainer { get; set; }
        public IEntityContainer EntityContainer { get; set; }
        public IImageAssociation Entity { get; set; }

        public File File
        {
            get
            {
                return _file;
            }
            set
            {
                if (_file == value) return;
                _file = value;

                Task.Run(() => LoadThumbnail());
            }
        }

        /// <summary>
        /// The Id comes from the association entity when one was given, else from the file, which
        /// has id 0 when constructed from a null file.
        /// </summary>
        public int Id => ((VelteVik.Data.Storage.Model.Entity)Entity)?.Id ?? File.Id;
        public Byte[] Thumbnail { get; set; } = new Byte[0];

        /// <summary>
        /// The chained constructor assigns the file and starts the thumbnail load before the entity
        /// container and entity are set here.
        /// </summary>
        public SectionFieldImage(IProjectStateContainer projectStateContainer, IEntityContainer images, IImageAssociation image)
            : this(projectStateContainer, image.GetFile())
        {
            EntityContainer = images;
            Entity = image;
        }

        public SectionFieldImage(IProjectStateContainer projectStateContainer, File file)
        {
            ProjectStateContainer = projectStateContainer;
            File = file ?? new File { Id = 0 };
        }

        protected void LoadThumbnail()
        {
            var newImage = ProjectStateContainer.GetThumbnail(File);
            // We don't want to refresh on an empty image - we don't support that yet.
            if (Thumbnail.Length == 0 && newImage.Length == 0) return;
            Thumbnail = newImage;
            Container.Get<IApp>().RunOnUi(() => OnPropertyChanged(nameof(Thumbnail)));
        }
    }
}

namespace VelteVik.Data.Storage.Model
{
    public interface IImageAssociation // Basically wraps up a File, allows us to group them with captions.
    {
        int Id { get; set; }
        int Position { get; set; }
        string Caption { get; set; }
        /// <summary>
        /// Name is read-only here, while Caption and Position can be set.
        /// </summary>
        string Name { get; }
        File GetFile();
    }
}

using SQLite.Net.Attributes;

namespace VelteVik.Data.Storage.DbModel {

    /// <summary>
    /// Table row holding an integer key and a version string of at most 50 characters.
    /// </summary>
    public class DbVersion {
        [PrimaryKey]
        public int Id { get; set; }

        [MaxLength(50)]
        public string Version { get; set; }

        public DbVersion() { }
    }
}

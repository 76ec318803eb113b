namespace VelteVik.Data.Storage.DbModel
{
    public static class DbSettings
    {
        /// <summary>
        /// Customize the maximum length of data that can be store as a SQLite column.
        /// </summary>
        public const int MaxStringLength = 1000000000;
        /// <summary>
        /// Same limit as MaxStringLength, one billion, applied to blob columns.
        /// </summary>
        public const int MaxBlobLength = 1000000000;
    }
}

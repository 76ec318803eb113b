namespace VelteVik.Data.Storage.Model
{
    /// <summary>
    /// JSON property names that the migrations search transactions for.
    /// </summary>
    public static class JsonKeys
    {
        /// <summary>
        /// These strings must match keys in transactions already stored, or the migrations stop
        /// finding them.
        /// </summary>
        public const string ID = "id";

        public const string TEMPLATE_ID = "template_id";

        public const string CUSTOM_FILTER_LABEL_ID = "custom_filter_label_id";
    }
}

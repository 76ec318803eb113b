using System;

namespace VelteVik.Data.Storage.Model
{
    /// <summary>
    /// Marks a property whose null value is left out of the JSON.
    /// </summary>
    public class JsonIgnoreNullAttribute : Attribute
    {
    }
}

using System;

namespace VelteVik.Data.Storage.Model
{
    /// <summary>
    /// Marks a property that is written into a transaction even when its value did not change.
    /// </summary>
    public class JsonAlwaysEmitAttribute : Attribute
    {
    }
}

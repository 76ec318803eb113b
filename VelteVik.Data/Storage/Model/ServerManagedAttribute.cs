using System;

namespace VelteVik.Data.Storage.Model
{
    /// <summary>
    /// Marks a property the server owns: it is never written into a submitted or committed transaction.
    /// </summary>
    public class ServerManagedAttribute : Attribute
    {
    }
}

using System;

namespace VelteVik.Common
{
    /// <summary>
    /// Display name and description of an enum value, type or member (read by ToDisplayString, ToDisplayDescription and ToEnum).
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class DisplayAttribute : Attribute
    {
        /// <summary>
        /// Without a name, Name stays null; Description is only set by its named argument, as in
        /// [Display("Conflict", Description = ...)].
        /// </summary>
        public DisplayAttribute(string name = null)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}

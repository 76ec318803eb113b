namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// Icons are compared by value on their three glyphs. GetHashCode combines the same three
    /// glyphs, so equal icons hash equally.
    /// </summary>
    public class ApeIcon
    {
        public static ApeIcon Blank = new ApeIcon(ApeIconGlyph.Blank);

        public ApeIconGlyph Main { get; private set; } = ApeIconGlyph.Blank;
        public ApeIconGlyph TopRightModifier { get; private set; } = ApeIconGlyph.Blank;
        public ApeIconGlyph BottomRightModifier { get; private set; } = ApeIconGlyph.Blank;

        /// <summary>
        /// An omitted modifier is stored as null, which replaces the Blank default from the
        /// property initializer.
        /// </summary>
        public ApeIcon(ApeIconGlyph main, ApeIconGlyph topRightModifier = null,
            ApeIconGlyph bottomRightModifier = null)
        {
            Main = main;
            TopRightModifier = topRightModifier;
            BottomRightModifier = bottomRightModifier;
        }

        public static bool operator ==(ApeIcon a, ApeIcon b)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(a, b)) return true;

            // If one is null, but not both, return false.
            if ((object)a == null || (object)b == null)
                return false;

            return a.Main == b.Main && a.TopRightModifier == b.TopRightModifier &&
                         a.BottomRightModifier == b.BottomRightModifier;
        }

        public static bool operator !=(ApeIcon a, ApeIcon b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as ApeIcon);
        }

        /// <summary>
        /// Override for GetHashCode method.  In our library, equality is done through comparison
        /// of properties, so equivalent objects should return the same hash code.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Standard 17/31 hash combine. Inside unchecked, overflow wraps instead of
                // throwing, and a null glyph contributes 0.
                int hash = 17;

                hash = hash * 31 + (Main?.GetHashCode() ?? 0);
                hash = hash * 31 + (TopRightModifier?.GetHashCode() ?? 0);
                hash = hash * 31 + (BottomRightModifier?.GetHashCode() ?? 0);

                return hash;
            }
        }
    }
}

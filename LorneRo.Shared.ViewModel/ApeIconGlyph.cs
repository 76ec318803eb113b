/*
 * Defines a fixed set of named icon glyphs, each holding one character built from a code point
 * plus an ApeIconGlyphType tag, and rendered as a one-character string by ToString. Equality
 * compares the character and the type, so two separate instances with the same code point and type
 * count as equal. WithType returns a new tagged instance instead of changing a shared static one.
 */
using System;

namespace LorneRo.Shared.ViewModel
{
    public class ApeIconGlyph
    {
        public static ApeIconGlyph Blank = new ApeIconGlyph(0x200B);
        public static ApeIconGlyph File = new ApeIconGlyph(0xF016);
        public static ApeIconGlyph FilePdf = new ApeIconGlyph(0xF1C1);
        public static ApeIconGlyph FileText = new ApeIconGlyph(0xF0F6);
        public static ApeIconGlyph Check = new ApeIconGlyph(0xF00C);
        public static ApeIconGlyph CheckCircle = new ApeIconGlyph(0xF058);
        /// <summary>
        /// Built through WithType, so this glyph carries ApeIconGlyphType.Error while every other
        /// static glyph here keeps the default Type value.
        /// </summary>
        public static ApeIconGlyph Error = new ApeIconGlyph(0xF071).WithType(ApeIconGlyphType.Error);
        public static ApeIconGlyph Cloud = new ApeIconGlyph(0xF0C2);
        public static ApeIconGlyph Eye = new ApeIconGlyph(0xF06E);
        public static ApeIconGlyph Circle = new ApeIconGlyph(0xF111);
        public static ApeIconGlyph OpenCircle = new ApeIconGlyph(0xF10C);
        public static ApeIconGlyph PunchList = new ApeIconGlyph(0xF022);
        public static ApeIconGlyph Home = new ApeIconGlyph(0xF015);
        public static ApeIconGlyph News = new ApeIconGlyph(0xF1EA);
        public static ApeIconGlyph Actions = new ApeIconGlyph(0xF0EA);
        public static ApeIconGlyph Drawings = new ApeIconGlyph(0xF02D);
        public static ApeIconGlyph Memos = new ApeIconGlyph(0xF003);
        public static ApeIconGlyph Cog = new ApeIconGlyph(0xF013);
        public static ApeIconGlyph Cogs = new ApeIconGlyph(0xF085);
        public static ApeIconGlyph SignOut = new ApeIconGlyph(0xF08B);
        public static ApeIconGlyph Refresh = new ApeIconGlyph(0xF021);
        public static ApeIconGlyph Globe = new ApeIconGlyph(0xF0AC);
        public static ApeIconGlyph Ban = new ApeIconGlyph(0xF05E);
        public static ApeIconGlyph History = new ApeIconGlyph(0xF1DA);
        public static ApeIconGlyph LeftCircle = new ApeIconGlyph(0xF0A8);
        public static ApeIconGlyph RightCircle = new ApeIconGlyph(0xF0A9);
        public static ApeIconGlyph Clock = new ApeIconGlyph(0xF017);
        public static ApeIconGlyph CreateNewProject = new ApeIconGlyph(0xF067);
        public static ApeIconGlyph ManageProject = new ApeIconGlyph(0xF040);

        public static bool operator ==(ApeIconGlyph a, ApeIconGlyph b)
        {
            // The reference check returns true when both sides are null or are the same instance,
            // so the null test below only has to reject the case where exactly one side is null.
            if (ReferenceEquals(a, b))
                return true;

            if (a is null || b is null)
                return false;

            return a._codePoint == b._codePoint && a.Type == b.Type;
        }

        public static bool operator !=(ApeIconGlyph a, ApeIconGlyph b)
            => !(a == b);

        /// <summary>
        /// The cast keeps only the low 16 bits of the int, so a code point must fit in one UTF-16
        /// unit; every value passed in this class does.
        /// </summary>
        private readonly char _codePoint;
        /// <summary>
        /// Built once in the constructor so ToString returns the same string without allocating on
        /// each call.
        /// </summary>
        private readonly string _codePointAsString;

        public ApeIconGlyphType Type { get; set; }

        private ApeIconGlyph(int codePoint)
        {
            _codePoint = (char) codePoint;
            _codePointAsString = new string(_codePoint, 1);
        }

        /// <summary>
        /// Copies the code point into a fresh instance, so the shared static glyph keeps its own
        /// Type.
        /// </summary>
        public ApeIconGlyph WithType(ApeIconGlyphType type)
        {
            return new ApeIconGlyph(_codePoint) { Type = type };
        }

        public override string ToString()
        {
            return _codePointAsString;
        }

        public override bool Equals(object obj)
            => this == obj as ApeIconGlyph;

        public override int GetHashCode()
        {
            // Hashes the same two fields that == compares, so equal glyphs get equal hashes;
            // unchecked lets the multiply wrap instead of throwing on overflow.
            unchecked
            {
                var hash = 17;
                hash = hash * 31 + _codePoint.GetHashCode();
                return hash * 31 + Type.GetHashCode();
            }
        }
    }
}

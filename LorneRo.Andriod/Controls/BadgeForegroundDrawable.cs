/*
 * Draws a menu-item badge by filling the canvas with BackgroundColor and, when Badge is positive,
 * painting a red rounded rectangle in the top-right corner with the count in white text. The paint
 * and shape are built on the first Draw and reused until Badge changes. The Badge setter clears
 * both, so the next Draw measures the text again. The constructor also records the menu item's
 * Java handle in MenuItemHandle.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace LorneRo.Andriod.Controls
{
    public class BadgeForegroundDrawable : Drawable
    {
        /// <summary>
        /// These sizes are in dp, and Draw multiplies them by the display density to get pixels.
        /// </summary>
        private const float _borderRadius = 6f;
        private const int _margin = 2;
        private Paint _paint;
        private ShapeDrawable _rect;
        private float _densityBorderRadius;
        private int _densityMargin;
        private int _opacity;
        private int _badge;

        public override int Opacity => _opacity;

        public int Badge
        {
            get => _badge;
            set
            {
                // An equal value returns early, so the cached layout survives. Any real change
                // clears _rect and _paint, and Draw takes that as the signal to rebuild them.
                if (_badge == value) return;
                _badge = value;
                _rect = null;
                _paint = null;
            }
        }

        public IntPtr MenuItemHandle { get; set; }

        public Color BackgroundColor { get; set; } = Color.Transparent;

        public BadgeForegroundDrawable(IMenuItem menuItem, int badge)
        {
            Badge = badge;
            MenuItemHandle = menuItem.Handle;
        }

        public override void Draw(Canvas canvas)
        {
            canvas.DrawColor(BackgroundColor);

            // A zero or negative count leaves only the background fill.
            if (Badge > 0)
            {
                var text = Badge.ToString();

                if(_rect == null || _paint == null)
                {
                    // Example at density 2: the radius is 12 px, the margin 4 px, the text size 24
                    // and the badge height 36. With a 200 px wide canvas and 20 px of text, the
                    // rect is 44 wide, with bounds left 152, top 4, right 196 and bottom 40.
                    var width = canvas.Width;

                    float density = MainActivity.Instance.Resources.DisplayMetrics.Density;

                    _densityBorderRadius = _borderRadius * density;
                    _densityMargin = (int)(_margin * density);

                    _paint = new Paint
                    {
                        Color = Color.White,
                        TextSize = _densityBorderRadius * 2.0f
                    };

                    var textWidth = _paint.MeasureText(text);
                    var height = _densityBorderRadius * 3.0f;
                    var rectWidth = textWidth + (_densityBorderRadius * 2);

                    // RoundRectShape takes eight radii, an x and y pair for each of the four
                    // corners, so every corner gets the same rounding.
                    _rect = new ShapeDrawable(new RoundRectShape(Enumerable.Repeat(_densityBorderRadius, 8).ToArray(), null, null));
                    _rect.Paint.Color = Color.Red;
                    _rect.Paint.SetStyle(Paint.Style.Fill);

                    this._rect.SetBounds(width - (int)(rectWidth) - _densityMargin, _densityMargin, width - _densityMargin, (int)height + _densityMargin);
                }

                this._rect.Draw(canvas);
                // The text starts one radius in from the rect's left edge, and its baseline sits
                // one radius above the bottom.
                canvas.DrawText(text, this._rect.Bounds.Left + _densityBorderRadius, this._rect.Bounds.Bottom - _densityBorderRadius, _paint);
            }
        }

        public override void SetAlpha(int alpha)
        {
            _opacity = alpha;
        }

        /// <summary>
        /// Color filters are ignored.
        /// </summary>
        public override void SetColorFilter(ColorFilter colorFilter) { }
    }

}

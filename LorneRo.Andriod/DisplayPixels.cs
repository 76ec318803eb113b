/*
 * Converts between density-independent units and physical pixels, using the screen density read
 * once from MainActivity and cached in a static field.
 */
using System;

namespace LorneRo.Andriod
{
    public class DisplayPixels
    {
		private int _displayPixels;
		static float? _displayDensity;

        public DisplayPixels(int displayPixels)
        {
            _displayPixels = displayPixels;
        }

		static float DisplayDensity
		{ 
			get
			{
				_displayDensity = _displayDensity ?? MainActivity.Instance.Resources.DisplayMetrics.Density;
				return _displayDensity.Value;
			}
		}

		public int ToPixels()
		{
			// Adding 0.5 before truncating rounds to the nearest pixel. For example, 10 at density
			// 2.75 gives 27.5 + 0.5, which becomes 28.
			return (int)((_displayPixels * DisplayDensity) + 0.5f);
		}

		public static int DisplayPxToPx(int displayPx)
		{
			return new DisplayPixels(displayPx).ToPixels();
		}

		public static int PxToDisplayPx(int px)
		{
			float scaleFactor = Convert.ToSingle(2);
			// For example, 300 px at density 3 gives 100, doubled to 200.
			return Convert.ToInt32((px / DisplayDensity) * scaleFactor);
		}
    }
}

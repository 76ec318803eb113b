/*
 * Turns a fling into one of four directions. OnFling takes the angle from the start point to the
 * end point and passes the matching direction to OnSwipe, which subclasses override. The base
 * OnSwipe returns false, so the fling is not consumed.
 */
using Android.Content;
using Android.Views;
using System;

namespace LorneRo.Andriod.Views
{
    public class OnSwipeListener : GestureDetector.SimpleOnGestureListener
    {
        public enum SwipeDirectionValue
        {
            Up,
            Down,
            Left,
            Right
        }

        public class SwipeDirection
        {
            /// <summary>
            /// Angles are in degrees, counter-clockwise from the positive x axis. [45,135) is Up,
            /// [0,45) and [315,360) are Right, [225,315) is Down, and the remaining [135,225) is
            /// Left. Lower bounds are inclusive, so 45 counts as Up and 135 as Left.
            /// </summary>
            public static SwipeDirectionValue Get(double angle)
            {
                if (InRange(angle, 45, 135))
                {
                    return SwipeDirectionValue.Up;
                }

                if ((InRange(angle, 0, 45) || InRange(angle, 315, 360)))
                {
                    return SwipeDirectionValue.Right;
                }

                if (InRange(angle, 225, 315))
                {
                    return SwipeDirectionValue.Down;
                }

                return SwipeDirectionValue.Left;
            }

            private static bool InRange(double angle, float init, float end) =>
                angle >= init && angle < end;
        }

        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            var x1 = e1.GetX();
            var y1 = e1.GetY();
            var x2 = e2.GetX();
            var y2 = e2.GetY();

            var direction = GetDirection(x1, y1, x2, y2);

            return OnSwipe(direction);
        }

        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            return base.OnSingleTapConfirmed(e);
        }

        public virtual bool OnSwipe(SwipeDirectionValue direction) => false;

        public SwipeDirectionValue GetDirection(float x1, float y1, float x2, float y2)
        {
            var angle = GetAngle(x1, y1, x2, y2);
            return SwipeDirection.Get(angle);
        }

        /// <summary>
        /// Screen y grows downward, so y1 - y2 flips the axis. Adding pi, then 180, and taking the
        /// result mod 360 leaves the atan2 angle in [0,360). Example: a swipe from (0,100) to (0,0)
        /// gives 90, then 270, then 450, and mod 360 gives 90, which Get reads as Up.
        /// </summary>
        public double GetAngle(float x1, float y1, float x2, float y2)
        {
            var angle = (Math.Atan2(y1 - y2, x2 - x1) + Math.PI) * 180 / Math.PI;
            return (angle + 180) % 360;
        }
    }
}

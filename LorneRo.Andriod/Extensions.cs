/*
 * Stores any .NET value in a View's Tag by wrapping it in JObjectNativeValue, and reads it back.
 * Reading returns default(T) when the tag is empty or holds a wrapper of another type.
 */
using Android.Views;
using Java.Lang;

namespace LorneRo.Andriod 
{
    public static class Extensions
    {
        public static T GetNativeTag<T>(this View view)
        {
            JObjectNativeValue<T> valueContainer = view.Tag as JObjectNativeValue<T>;
            if (valueContainer != null)
                return valueContainer.Value;
            return default(T);
        }

        public static void SetNativeTag<T>(this View view, T value)
        {
            view.Tag = new JObjectNativeValue<T>() { Value = value };
        }
    }   
}

namespace LorneRo.Andriod
{
    /// <summary>
    /// Holds a .NET value in a view's Java Tag (see Extensions.GetNativeTag/SetNativeTag).
    /// </summary>
    public class JObjectNativeValue<T> : Java.Lang.Object
    {
        /// <summary>
        /// The managed value; Java code sees only this wrapper object.
        /// </summary>
        public T Value { get; set; }
    }
}

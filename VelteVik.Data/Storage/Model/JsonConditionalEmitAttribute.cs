using System;
using System.Reflection;

namespace VelteVik.Data.Storage.Model
{
    /// <summary>
    /// Decides through a method of the entity (taking a <see cref="Context"/> and returning bool) whether a property is written into a transaction.
    /// </summary>
    public class JsonConditionalEmitAttribute : Attribute
    {
        public string MethodName { get; private set; }

        public JsonConditionalEmitAttribute(string methodName)
        {
            MethodName = methodName;
        }

        /// <summary>
        /// The method is looked up on the runtime type of the new entity and must take one Context.
        /// If no public method matches, GetRuntimeMethod returns null and the call throws. A
        /// non-bool result fails the cast.
        /// </summary>
        public bool ShouldEmit(Entity @new, Entity old, bool submitted)
        {
            var method = @new.GetType().GetRuntimeMethod(MethodName, new[] { typeof(Context) });
            return (bool)method.Invoke(@new, new object[] { new Context(@new, old, submitted) });
        }

        /// <summary>
        /// A new Context is built for every ShouldEmit call.
        /// </summary>
        public class Context
        {
            public Entity New { get; private set; }

            public Entity Old { get; private set; }

            public bool Submitted { get; private set; }

            public Context(Entity @new, Entity old, bool submitted)
            {
                New = @new;
                Old = old;
                Submitted = submitted;
            }
        }
    }
}

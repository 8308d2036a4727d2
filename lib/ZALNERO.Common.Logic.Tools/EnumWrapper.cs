using System;
using System.Collections.Generic;
using System.Resources;

namespace ZALNERO.Common.Logic.Tools
{
    /// <summary>
    /// An enum value shown by its localized text: the string resource "EnumType_Value" of the resource manager
    /// set for the enum type, or the value's name where there is none. Used as item of combo boxes and lists.
    /// </summary>
    public class EnumWrapper<T> where T : struct
    {
        private static ResourceManager resourceManager;

        public EnumWrapper(T value)
        {
            Value = value;
        }

        /// <summary>
        /// The wrapped value.
        /// </summary>
        public T Value { get; }

        /// <summary>
        /// Sets the resource manager that holds the texts of the enum type's values.
        /// </summary>
        public static void SetResourceManager(ResourceManager manager)
        {
            resourceManager = manager;
        }

        public static explicit operator T(EnumWrapper<T> wrapper)
        {
            return wrapper.Value;
        }

        /// <summary>
        /// The localized text of the value, or its name.
        /// </summary>
        public override string ToString()
        {
            string name = Value.ToString();
            string text = null;
            try
            {
                text = resourceManager?.GetString(typeof(T).Name + "_" + name);
            }
            catch (MissingManifestResourceException)
            {
            }

            return string.IsNullOrEmpty(text) ? name : text;
        }

        public override bool Equals(object obj)
        {
            return obj is EnumWrapper<T> other && EqualityComparer<T>.Default.Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }
}

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Hyperion.Common.Core {
    /// <summary>
    /// Simple utility class to get attribute values from enums
    /// </summary>
    public static class EnumUtility {
        /// <summary>
        /// Gets the Description attribute value.
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetDescription<TEnum>(TEnum value) {
            // value must not be null. An undefined number or a combined flags value has no single
            // field, so its ToString text is returned.
            FieldInfo fi = value.GetType().GetField(value.ToString());

            if (fi == null) return value.ToString();

            var attributes = Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) as DescriptionAttribute;

            if (attributes == null) return value.ToString();
            return attributes.Description;
        }

        /// <summary>
        /// Gets the Display attribute value.
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetDisplayName<TEnum>(TEnum value) {
            FieldInfo fi = value.GetType().GetField(value.ToString());

            if (fi == null) return value.ToString();

            var attributes = Attribute.GetCustomAttribute(fi, typeof(DisplayAttribute)) as DisplayAttribute;

            // Reads Name directly, so with a ResourceType set the resource key comes back, not
            // localized text; an empty Name falls back to ToString.
            if (attributes == null || string.IsNullOrEmpty(attributes.Name)) return value.ToString();
            return attributes.Name;
        }
    }
}

// Stand-in for the value converter of the maker's base framework com.mivenia.framework.common.
using System;
using System.ComponentModel;
using System.Globalization;

namespace com.mivenia.framework.common
{
    public static class Converter
    {
        /// <summary>
        /// Converts through the TypeDescriptor converter of T; where that converter does not take
        /// the value's type, a convertible value (e.g. a long or decimal for an int) goes through
        /// Convert.ChangeType.
        /// </summary>
        public static T ConvertFrom<T>(this object value)
        {
            if (value is T) return (T)value;

            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(null, CultureInfo.CurrentCulture, value);
            }
            catch (NotSupportedException) when (value is IConvertible)
            {
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Converts through the TypeDescriptor converter of the value's own type.
        /// </summary>
        public static T ConvertTo<T>(this object value)
        {
            if (value is T) return (T)value;

            return (T)TypeDescriptor.GetConverter(value).ConvertTo(null, CultureInfo.CurrentCulture, value, typeof(T));
        }
    }
}

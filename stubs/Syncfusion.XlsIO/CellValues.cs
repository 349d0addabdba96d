// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// Turns property values into cell values and back, for ImportData and ExportData.
    /// </summary>
    internal static class CellValues
    {
        /// <summary>The readable public properties of a type, in the order the type declares them.</summary>
        public static PropertyInfo[] Columns(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .OrderBy(p => p.MetadataToken)
                .ToArray();
        }

        /// <summary>The property's Display name, or its own name.</summary>
        public static string Caption(PropertyInfo property)
        {
            DisplayAttribute display = property.GetCustomAttribute<DisplayAttribute>();
            return display != null && !string.IsNullOrEmpty(display.Name) ? display.Name : property.Name;
        }

        /// <summary>A header or property name with spaces dropped and case folded, for matching.</summary>
        public static string Key(string name)
        {
            return (name ?? "").Replace(" ", "").ToLowerInvariant();
        }

        public static XLCellValue ToCell(object value)
        {
            switch (value)
            {
                case null:
                    return Blank.Value;
                case string text:
                    return text;
                case bool flag:
                    return flag;
                case DateTime date:
                    return date;
                case DateTimeOffset offset:
                    return offset.DateTime;
                case TimeSpan span:
                    return span;
                case Enum named:
                    return named.ToString();
                case byte _:
                case sbyte _:
                case short _:
                case ushort _:
                case int _:
                case uint _:
                case long _:
                case ulong _:
                case float _:
                case double _:
                case decimal _:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                default:
                    return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// The cell's value as the given type. False for an empty cell and for text that does not read as that
        /// type; the property then keeps its default.
        /// </summary>
        public static bool TryFromCell(IXLCell cell, Type type, out object value)
        {
            value = null;
            XLCellValue cellValue = cell.Value;
            if (cellValue.IsBlank)
            {
                return false;
            }
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            string shown = cell.GetFormattedString();
            try
            {
                if (target == typeof(string))
                {
                    value = shown;
                }
                else if (cellValue.IsNumber && target == typeof(DateTime))
                {
                    value = DateTime.FromOADate(cellValue.GetNumber());
                }
                else if (cellValue.IsNumber && typeof(IConvertible).IsAssignableFrom(target) && !target.IsEnum)
                {
                    value = Convert.ChangeType(cellValue.GetNumber(), target, CultureInfo.InvariantCulture);
                }
                else if (cellValue.IsDateTime && target == typeof(DateTime))
                {
                    value = cellValue.GetDateTime();
                }
                else if (cellValue.IsBoolean && target == typeof(bool))
                {
                    value = cellValue.GetBoolean();
                }
                else
                {
                    value = TypeDescriptor.GetConverter(target).ConvertFromString(null, CultureInfo.CurrentCulture, shown.Trim());
                }
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException
                                       || ex is NotSupportedException || ex is ArgumentException)
            {
                value = null;
                return false;
            }
        }
    }
}

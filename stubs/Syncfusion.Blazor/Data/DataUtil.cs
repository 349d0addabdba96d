// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Syncfusion.Blazor.Data
{
    /// <summary>Reads fields by name (dotted paths too) and compares values for the data operations.</summary>
    public static class DataUtil
    {
        public static object GetValue(object item, string field)
        {
            if (item == null || string.IsNullOrEmpty(field)) return null;
            object current = item;
            foreach (string part in field.Split('.'))
            {
                if (current == null) return null;
                if (current is IDictionary dict) { current = dict.Contains(part) ? dict[part] : null; continue; }
                PropertyInfo p = Property(current.GetType(), part);
                if (p != null) { current = p.GetValue(current); continue; }
                FieldInfo f = current.GetType().GetField(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                current = f?.GetValue(current);
            }
            return current;
        }

        public static void SetValue(object item, string field, object value)
        {
            if (item == null || string.IsNullOrEmpty(field)) return;
            int dot = field.LastIndexOf('.');
            object target = dot < 0 ? item : GetValue(item, field.Substring(0, dot));
            string name = dot < 0 ? field : field.Substring(dot + 1);
            if (target == null) return;
            PropertyInfo p = Property(target.GetType(), name);
            if (p != null && p.CanWrite) { p.SetValue(target, ConvertTo(value, p.PropertyType)); return; }
            FieldInfo f = target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            f?.SetValue(target, ConvertTo(value, f.FieldType));
        }

        /// <summary>The property of that exact name, else the one that differs only in case (a model may hold both, e.g. isX and IsX).</summary>
        internal static PropertyInfo Property(Type type, string name) =>
            type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance) ?? type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

        public static Type GetFieldType(Type type, string field)
        {
            if (type == null || string.IsNullOrEmpty(field)) return null;
            foreach (string part in field.Split('.'))
            {
                PropertyInfo p = Property(type, part);
                FieldInfo f = p == null ? type.GetField(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) : null;
                type = p?.PropertyType ?? f?.FieldType;
                if (type == null) return null;
            }
            return type;
        }

        /// <summary>Converts a value (often the text typed into an editor) to the given type; blank text gives null/default.</summary>
        public static object ConvertTo(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            bool nullable = !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            if (value == null || (value is string s0 && s0.Length == 0 && target != typeof(string)))
                return nullable ? null : Activator.CreateInstance(target);
            if (target.IsInstanceOfType(value)) return value;
            string s = value as string ?? Convert.ToString(value, CultureInfo.InvariantCulture);
            if (target == typeof(string)) return s;
            if (target == typeof(Guid)) return Guid.Parse(s);
            if (target == typeof(DateOnly)) return value is DateTime d1 ? DateOnly.FromDateTime(d1) : DateOnly.Parse(s, CultureInfo.CurrentCulture);
            if (target == typeof(TimeOnly)) return value is TimeSpan t1 ? TimeOnly.FromTimeSpan(t1) : TimeOnly.Parse(s, CultureInfo.CurrentCulture);
            if (target == typeof(TimeSpan)) return TimeSpan.Parse(s, CultureInfo.CurrentCulture);
            if (target == typeof(DateTime)) return value is DateOnly d2 ? d2.ToDateTime(TimeOnly.MinValue) : DateTime.Parse(s, CultureInfo.CurrentCulture);
            if (target == typeof(bool) && (s == "on" || s == "off")) return s == "on";
            if (target.IsEnum) return Enum.Parse(target, s, true);
            return Convert.ChangeType(s, target, CultureInfo.CurrentCulture);
        }

        public static int CompareValues(object a, object b)
        {
            if (a == null && b == null) return 0;
            if (a == null) return -1;
            if (b == null) return 1;
            if (a.GetType() != b.GetType() && IsNumber(a) && IsNumber(b))
                return Convert.ToDecimal(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(b, CultureInfo.InvariantCulture));
            if (a is IComparable ca && a.GetType() == b.GetType()) return ca.CompareTo(b);
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }

        static bool IsNumber(object o) => o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint
            || o is long || o is ulong || o is float || o is double || o is decimal;

        public static bool Compare(object left, string op, object right, bool ignoreCase, bool ignoreAccent)
        {
            op = (op ?? "equal").ToLowerInvariant();
            if (op == "contains" || op == "startswith" || op == "endswith" || op == "doesnotcontain" || op == "like")
            {
                string l = Text(left, ignoreAccent), r = Text(right, ignoreAccent);
                StringComparison cmp = ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;
                if (left == null) return false;
                switch (op)
                {
                    case "startswith": return l.StartsWith(r, cmp);
                    case "endswith": return l.EndsWith(r, cmp);
                    case "doesnotcontain": return l.IndexOf(r, cmp) < 0;
                    default: return l.IndexOf(r, cmp) >= 0;
                }
            }
            object rv = right;
            if (left != null && right != null && left.GetType() != right.GetType())
            {
                try { rv = ConvertTo(right, left.GetType()); } catch (Exception) { rv = right; }
            }
            int c = left is string || rv is string
                ? string.Compare(Text(left, ignoreAccent), Text(rv, ignoreAccent), ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture)
                : CompareValues(left, rv);
            switch (op)
            {
                case "notequal": return c != 0;
                case "greaterthan": return c > 0;
                case "greaterthanorequal": return c >= 0;
                case "lessthan": return c < 0;
                case "lessthanorequal": return c <= 0;
                default: return c == 0;
            }
        }

        static string Text(object o, bool ignoreAccent)
        {
            string s = Convert.ToString(o, CultureInfo.CurrentCulture) ?? string.Empty;
            if (!ignoreAccent) return s;
            var sb = new StringBuilder();
            foreach (char ch in s.Normalize(NormalizationForm.FormD))
                if (CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark) sb.Append(ch);
            return sb.ToString();
        }
    }
}

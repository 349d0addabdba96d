// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections;
using System.Linq;

namespace Syncfusion.Blazor.Data
{
    public static class EnumerableExtensions
    {
        /// <summary>The element type of a list: from its generic type, else (when asked) from its first item.</summary>
        public static Type GetItemType(this IEnumerable source, bool fromFirstItem = false)
        {
            if (source == null) return null;
            Type t = source.GetType();
            if (t.IsArray) return t.GetElementType();
            Type gen = t.GetInterfaces().Concat(new[] { t })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>));
            if (gen != null && gen.GetGenericArguments()[0] != typeof(object)) return gen.GetGenericArguments()[0];
            if (fromFirstItem) { foreach (object o in source) if (o != null) return o.GetType(); }
            return gen?.GetGenericArguments()[0];
        }
    }
}

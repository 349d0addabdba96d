// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Syncfusion.Blazor.Data
{
    /// <summary>Search, sort, filter and paging over any list, by field name.</summary>
    public static class DataOperations
    {
        public static IEnumerable PerformSearching(IEnumerable source, List<SearchFilter> searches)
        {
            IEnumerable<object> data = source.Cast<object>();
            foreach (SearchFilter s in searches.Where(x => !string.IsNullOrEmpty(x.Key)))
            {
                data = data.Where(item =>
                {
                    IEnumerable<string> fields = s.Fields != null && s.Fields.Count > 0 ? s.Fields
                        : item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(p => p.Name);
                    return fields.Any(f => DataUtil.Compare(DataUtil.GetValue(item, f), s.Operator ?? "contains", s.Key, s.IgnoreCase, s.IgnoreAccent));
                });
            }
            return data.ToList();
        }

        public static IEnumerable PerformSorting(IEnumerable source, List<Sort> sorts)
        {
            List<object> data = source.Cast<object>().ToList();
            IOrderedEnumerable<object> ordered = null;
            foreach (Sort s in sorts)
            {
                string name = s.Name;
                bool desc = (s.Direction ?? string.Empty).ToLowerInvariant().StartsWith("desc");
                var cmp = Comparer<object>.Create(DataUtil.CompareValues);
                if (ordered == null)
                    ordered = desc ? data.OrderByDescending(x => DataUtil.GetValue(x, name), cmp) : data.OrderBy(x => DataUtil.GetValue(x, name), cmp);
                else
                    ordered = desc ? ordered.ThenByDescending(x => DataUtil.GetValue(x, name), cmp) : ordered.ThenBy(x => DataUtil.GetValue(x, name), cmp);
            }
            return ordered == null ? data : ordered.ToList();
        }

        /// <summary>Keeps the items meeting the conditions, joined by condition "and" (all) or "or" (any).</summary>
        public static IEnumerable PerformFiltering(IEnumerable source, List<WhereFilter> filters, string condition)
        {
            bool any = string.Equals(condition, "or", System.StringComparison.OrdinalIgnoreCase);
            return source.Cast<object>().Where(item => any ? filters.Any(f => f.Matches(item)) : filters.All(f => f.Matches(item))).ToList();
        }

        public static IEnumerable PerformSkip(IEnumerable source, int skip) => source.Cast<object>().Skip(skip).ToList();

        public static IEnumerable PerformTake(IEnumerable source, int take) => source.Cast<object>().Take(take).ToList();
    }
}

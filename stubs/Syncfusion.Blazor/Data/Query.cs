// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Blazor.Data
{
    /// <summary>A chain of filter, search, sort and paging steps; Execute runs them over a list.</summary>
    public class Query
    {
        public List<WhereFilter> WhereFilters { get; } = new List<WhereFilter>();
        public List<SearchFilter> SearchFilters { get; } = new List<SearchFilter>();
        public List<Sort> Sorts { get; } = new List<Sort>();
        public int SkipCount { get; private set; }
        public int TakeCount { get; private set; }

        public Query Where(WhereFilter filter) { WhereFilters.Add(filter); return this; }

        public Query Where(string field, string op, object value, bool ignoreCase = false, bool ignoreAccent = false)
            => Where(new WhereFilter { Field = field, Operator = op, value = value, IgnoreCase = ignoreCase, IgnoreAccent = ignoreAccent });

        public Query Search(string key, List<string> fields, string op = "contains", bool ignoreCase = true)
        { SearchFilters.Add(new SearchFilter { Key = key, Fields = fields, Operator = op, IgnoreCase = ignoreCase }); return this; }

        public Query Sort(string name, string direction = "ascending") { Sorts.Add(new Sort { Name = name, Direction = direction }); return this; }

        public Query Skip(int count) { SkipCount = count; return this; }

        public Query Take(int count) { TakeCount = count; return this; }

        /// <summary>Applies every step, in the order search, filter (all conditions must hold), sort, skip, take.</summary>
        public IEnumerable<T> Execute<T>(IEnumerable<T> source)
        {
            if (source == null) return Enumerable.Empty<T>();
            IEnumerable<T> data = source;
            if (SearchFilters.Count > 0) data = DataOperations.PerformSearching(data, SearchFilters).Cast<T>();
            if (WhereFilters.Count > 0) data = DataOperations.PerformFiltering(data, WhereFilters, "and").Cast<T>();
            if (Sorts.Count > 0) data = DataOperations.PerformSorting(data, Sorts).Cast<T>();
            if (SkipCount > 0) data = data.Skip(SkipCount);
            if (TakeCount > 0) data = data.Take(TakeCount);
            return data.ToList();
        }
    }
}

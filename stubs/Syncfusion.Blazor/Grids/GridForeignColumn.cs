// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>A column whose value is a key into ForeignDataSource: it shows the matching item's ForeignKeyValue
    /// and edits with a list of those items.</summary>
    public class GridForeignColumn<TValue> : GridColumn, IForeignColumn
    {
        [Parameter] public IEnumerable<TValue> ForeignDataSource { get; set; }
        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        [Parameter] public string ForeignKeyField { get; set; }
        [Parameter] public string ForeignKeyValue { get; set; }

        private IEnumerable<TValue> Items => ForeignDataSource ?? DataSource ?? Enumerable.Empty<TValue>();

        /// <summary>(key, text) pairs of the foreign items, for the editor's list.</summary>
        public IEnumerable<KeyValuePair<object, string>> Choices => Items.Select(i => new KeyValuePair<object, string>(
            DataUtil.GetValue(i, ForeignKeyField ?? Field), System.Convert.ToString(DataUtil.GetValue(i, ForeignKeyValue))));

        public override string GetDisplayText(object value)
        {
            if (value == null) return string.Empty;
            foreach (var c in Choices)
                if (DataUtil.CompareValues(c.Key, value) == 0) return c.Value;
            return base.GetDisplayText(value);
        }
    }
}

// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    internal class Worksheet : IWorksheet
    {
        private readonly IXLWorksheet _sheet;

        public Worksheet(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        public string Name
        {
            get { return _sheet.Name; }
            set { _sheet.Name = value; }
        }

        public IRange Range
        {
            get { return new Range(_sheet, _sheet.AsRange()); }
        }

        public IRange UsedRange
        {
            get { return new Range(_sheet, _sheet.RangeUsed(XLCellsUsedOptions.All) ?? _sheet.Cell(1, 1).AsRange()); }
        }

        public int ImportData(IEnumerable arrObject, int firstRow, int firstColumn, bool isFieldNameShown)
        {
            List<object> items = arrObject.Cast<object>().ToList();
            Type itemType = ItemType(arrObject, items);
            if (itemType == null)
            {
                return 0;
            }
            PropertyInfo[] properties = CellValues.Columns(itemType);
            int row = firstRow;
            if (isFieldNameShown)
            {
                for (int i = 0; i < properties.Length; i++)
                {
                    _sheet.Cell(row, firstColumn + i).Value = CellValues.Caption(properties[i]);
                }
                row++;
            }
            foreach (object item in items)
            {
                for (int i = 0; item != null && i < properties.Length; i++)
                {
                    _sheet.Cell(row, firstColumn + i).Value = CellValues.ToCell(properties[i].GetValue(item));
                }
                row++;
            }
            return items.Count;
        }

        public List<T> ExportData<T>(int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            // The block's first row names the property that each column fills.
            Dictionary<int, PropertyInfo> byColumn = new Dictionary<int, PropertyInfo>();
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0).ToArray();
            for (int col = firstColumn; col <= lastColumn; col++)
            {
                string header = CellValues.Key(_sheet.Cell(firstRow, col).GetFormattedString());
                PropertyInfo match = properties.FirstOrDefault(p => CellValues.Key(p.Name) == header)
                                     ?? properties.FirstOrDefault(p => CellValues.Key(CellValues.Caption(p)) == header);
                if (header.Length > 0 && match != null && !byColumn.ContainsValue(match))
                {
                    byColumn[col] = match;
                }
            }
            List<T> result = new List<T>();
            for (int row = firstRow + 1; row <= lastRow; row++)
            {
                T item = Activator.CreateInstance<T>();
                foreach (KeyValuePair<int, PropertyInfo> column in byColumn)
                {
                    IXLCell cell = _sheet.Cell(row, column.Key);
                    object value;
                    if (CellValues.TryFromCell(cell, column.Value.PropertyType, out value))
                    {
                        column.Value.SetValue(item, value);
                    }
                }
                result.Add(item);
            }
            return result;
        }

        public void DeleteColumn(int index)
        {
            _sheet.Column(index).Delete();
        }

        private static Type ItemType(IEnumerable source, List<object> items)
        {
            Type generic = source.GetType().GetInterfaces().Concat(new[] { source.GetType() })
                .FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            if (generic != null && generic.GetGenericArguments()[0] != typeof(object))
            {
                return generic.GetGenericArguments()[0];
            }
            object first = items.FirstOrDefault(i => i != null);
            return first == null ? null : first.GetType();
        }
    }
}

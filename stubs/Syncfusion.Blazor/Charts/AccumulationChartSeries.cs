// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor.Charts
{
    /// <summary>A series of points: each DataSource item gives a label (XName), a value (YName) and tooltip text (TooltipMappingName).</summary>
    public class AccumulationChartSeries : ComponentBase
    {
        [CascadingParameter] public SfAccumulationChart Parent { get; set; }
        [Parameter] public IEnumerable DataSource { get; set; }
        [Parameter] public string Name { get; set; }
        [Parameter] public string XName { get; set; }
        [Parameter] public string YName { get; set; }
        [Parameter] public string TooltipMappingName { get; set; }

        internal class Point
        {
            public string X;
            public double Y;
            public string Tooltip;
        }

        private object lastSource;
        private string lastFields;

        protected override void OnParametersSet()
        {
            string fields = XName + "|" + YName + "|" + TooltipMappingName;
            if (ReferenceEquals(lastSource, DataSource) && fields == lastFields) return;
            lastSource = DataSource;
            lastFields = fields;
            Parent?.AddSeries(this);
        }

        internal List<Point> Points()
        {
            var list = new List<Point>();
            if (DataSource == null) return list;
            foreach (object item in DataSource)
            {
                object y = DataUtil.GetValue(item, YName);
                list.Add(new Point
                {
                    X = Convert.ToString(DataUtil.GetValue(item, XName), CultureInfo.CurrentCulture),
                    Y = y == null ? 0 : Convert.ToDouble(y, CultureInfo.InvariantCulture),
                    Tooltip = TooltipMappingName == null ? null : Convert.ToString(DataUtil.GetValue(item, TooltipMappingName), CultureInfo.CurrentCulture)
                });
            }
            return list;
        }
    }
}

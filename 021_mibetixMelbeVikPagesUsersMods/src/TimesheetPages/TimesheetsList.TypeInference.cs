/*
 * Holds static helpers that each open one generic component on a RenderTreeBuilder, set its
 * parameters by name and close it, so the component's type argument TValue is inferred from the
 * values the caller passes in. Each helper takes the component's own sequence number and then one
 * sequence number before each argument, leaving the numbering under the caller's control. The
 * renderer matches frames between renders by these numbers, so they must stay constant for a given
 * spot in the markup. The foreign-column helpers build the same component type and differ only in
 * which parameters they take and in what order.
 */
namespace __Blazor.mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.TimesheetsList
{
    #pragma warning disable 1591
    internal static partial class TypeInference
    {
        /// <summary>
        /// Wraps a render fragment in a CascadingValue&lt;TValue&gt; whose type comes from __arg0.
        /// For example, passing a List&lt;T&gt; with the name "selectedConts" gives a
        /// CascadingValue&lt;List&lt;T&gt;&gt;, which a [CascadingParameter(Name =
        /// "selectedConts")] property of that exact type can receive.
        /// </summary>
        public static void CreateCascadingValue_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, TValue __arg0, int __seq1, global::System.String __arg1, int __seq2, global::Microsoft.AspNetCore.Components.RenderFragment __arg2)
        {
        // Each helper pairs this open with the CloseComponent at its end; without that close,
        // later frames would nest inside this component.
        __builder.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Value", __arg0);
        __builder.AddComponentParameter(__seq1, "Name", __arg1);
        __builder.AddComponentParameter(__seq2, "ChildContent", __arg2);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Sets up an SfGrid&lt;TValue&gt;. The booleans switch grid features by the parameter
        /// names given, and the last argument receives the grid instance.
        /// </summary>
        public static void CreateSfGrid_1<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.Boolean __arg1, int __seq2, global::Syncfusion.Blazor.Grids.PrintMode __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::Syncfusion.Blazor.Grids.GridLine __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.Boolean __arg6, int __seq7, global::System.Collections.Generic.IEnumerable<TValue> __arg7, int __seq8, global::System.String __arg8, int __seq9, global::System.Boolean __arg9, int __seq10, global::System.Boolean __arg10, int __seq11, global::System.Boolean __arg11, int __seq12, global::System.Boolean __arg12, int __seq13, global::System.Boolean __arg13, int __seq14, global::System.Boolean __arg14, int __seq15, global::System.Boolean __arg15, int __seq16, global::Microsoft.AspNetCore.Components.RenderFragment __arg16, int __seq17, global::System.Action<Syncfusion.Blazor.Grids.SfGrid<TValue>> __arg17)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "ID", __arg0);
        __builder.AddComponentParameter(__seq1, "EnablePersistence", __arg1);
        __builder.AddComponentParameter(__seq2, "PrintMode", __arg2);
        __builder.AddComponentParameter(__seq3, "ShowColumnChooser", __arg3);
        __builder.AddComponentParameter(__seq4, "GridLines", __arg4);
        __builder.AddComponentParameter(__seq5, "AllowExcelExport", __arg5);
        __builder.AddComponentParameter(__seq6, "AllowGrouping", __arg6);
        // Only this argument fixes TValue, so it must be an IEnumerable of the grid's row type.
        __builder.AddComponentParameter(__seq7, "DataSource", __arg7);
        __builder.AddComponentParameter(__seq8, "Height", __arg8);
        __builder.AddComponentParameter(__seq9, "AllowSelection", __arg9);
        __builder.AddComponentParameter(__seq10, "AllowMultiSorting", __arg10);
        __builder.AddComponentParameter(__seq11, "AllowSorting", __arg11);
        __builder.AddComponentParameter(__seq12, "AllowPaging", __arg12);
        __builder.AddComponentParameter(__seq13, "AllowFiltering", __arg13);
        __builder.AddComponentParameter(__seq14, "AllowReordering", __arg14);
        __builder.AddComponentParameter(__seq15, "AllowResizing", __arg15);
        __builder.AddComponentParameter(__seq16, "ChildContent", __arg16);
        // Casts the captured component to SfGrid<TValue> and hands it to the caller's action when
        // the grid instance is created, so the caller can keep it and call grid methods later.
        __builder.AddComponentReferenceCapture(__seq17, (__value) => {
            __arg17((Syncfusion.Blazor.Grids.SfGrid<TValue>)__value);
        }
);
        __builder.CloseComponent();
        }
        /// <summary>
        /// SfDateRangePicker&lt;TValue&gt; takes its type from StartDate and EndDate. For each date
        /// it gets a value, a Changed callback and an Expression, the three parts that together
        /// make a two-way binding of that date.
        /// </summary>
        public static void CreateSfDateRangePicker_2<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Syncfusion.Blazor.Inputs.FloatLabelType __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, TValue __arg4, int __seq5, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg5, int __seq6, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg6, int __seq7, TValue __arg7, int __seq8, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg8, int __seq9, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg9, int __seq10, global::Microsoft.AspNetCore.Components.RenderFragment __arg10)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Calendars.SfDateRangePicker<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Placeholder", __arg0);
        __builder.AddComponentParameter(__seq1, "FloatLabelType", __arg1);
        __builder.AddComponentParameter(__seq2, "ShowClearButton", __arg2);
        __builder.AddComponentParameter(__seq3, "StrictMode", __arg3);
        __builder.AddComponentParameter(__seq4, "StartDate", __arg4);
        __builder.AddComponentParameter(__seq5, "StartDateChanged", __arg5);
        __builder.AddComponentParameter(__seq6, "StartDateExpression", __arg6);
        __builder.AddComponentParameter(__seq7, "EndDate", __arg7);
        __builder.AddComponentParameter(__seq8, "EndDateChanged", __arg8);
        __builder.AddComponentParameter(__seq9, "EndDateExpression", __arg9);
        __builder.AddComponentParameter(__seq10, "ChildContent", __arg10);
        __builder.CloseComponent();
        }
        /// <summary>
        /// GridForeignColumn&lt;TValue&gt; shows, for the value held in Field, the ForeignKeyValue
        /// text of the ForeignDataSource item whose ForeignKeyField matches it. With key "ID" and
        /// value "Text", a row holding 7 shows the Text of the item whose ID is 7. TValue comes
        /// from the data source.
        /// </summary>
        public static void CreateGridForeignColumn_3<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::Syncfusion.Blazor.Grids.EditType __arg4, int __seq5, global::System.String __arg5, int __seq6, global::System.String __arg6, int __seq7, global::System.Collections.Generic.IEnumerable<TValue> __arg7, int __seq8, global::System.Boolean __arg8, int __seq9, global::System.String __arg9)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Grids.GridForeignColumn<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Field", __arg0);
        __builder.AddComponentParameter(__seq1, "HeaderText", __arg1);
        __builder.AddComponentParameter(__seq2, "AllowEditing", __arg2);
        __builder.AddComponentParameter(__seq3, "AllowFiltering", __arg3);
        __builder.AddComponentParameter(__seq4, "EditType", __arg4);
        __builder.AddComponentParameter(__seq5, "ForeignKeyField", __arg5);
        __builder.AddComponentParameter(__seq6, "ForeignKeyValue", __arg6);
        __builder.AddComponentParameter(__seq7, "ForeignDataSource", __arg7);
        __builder.AddComponentParameter(__seq8, "Visible", __arg8);
        __builder.AddComponentParameter(__seq9, "Width", __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Builds the same column as CreateGridForeignColumn_3, but takes the data source before
        /// the two key field names, each with its own sequence number.
        /// </summary>
        public static void CreateGridForeignColumn_4<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::Syncfusion.Blazor.Grids.EditType __arg4, int __seq5, global::System.Collections.Generic.IEnumerable<TValue> __arg5, int __seq6, global::System.String __arg6, int __seq7, global::System.String __arg7, int __seq8, global::System.Boolean __arg8, int __seq9, global::System.String __arg9)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Grids.GridForeignColumn<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Field", __arg0);
        __builder.AddComponentParameter(__seq1, "HeaderText", __arg1);
        __builder.AddComponentParameter(__seq2, "AllowEditing", __arg2);
        __builder.AddComponentParameter(__seq3, "AllowFiltering", __arg3);
        __builder.AddComponentParameter(__seq4, "EditType", __arg4);
        __builder.AddComponentParameter(__seq5, "ForeignDataSource", __arg5);
        __builder.AddComponentParameter(__seq6, "ForeignKeyField", __arg6);
        __builder.AddComponentParameter(__seq7, "ForeignKeyValue", __arg7);
        __builder.AddComponentParameter(__seq8, "Visible", __arg8);
        __builder.AddComponentParameter(__seq9, "Width", __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Also a GridForeignColumn&lt;TValue&gt;; here Visible is set before ForeignDataSource,
        /// and the width comes last.
        /// </summary>
        public static void CreateGridForeignColumn_5<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::Syncfusion.Blazor.Grids.EditType __arg4, int __seq5, global::System.String __arg5, int __seq6, global::System.String __arg6, int __seq7, global::System.Boolean __arg7, int __seq8, global::System.Collections.Generic.IEnumerable<TValue> __arg8, int __seq9, global::System.String __arg9)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Grids.GridForeignColumn<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Field", __arg0);
        __builder.AddComponentParameter(__seq1, "HeaderText", __arg1);
        __builder.AddComponentParameter(__seq2, "AllowEditing", __arg2);
        __builder.AddComponentParameter(__seq3, "AllowFiltering", __arg3);
        __builder.AddComponentParameter(__seq4, "EditType", __arg4);
        __builder.AddComponentParameter(__seq5, "ForeignKeyField", __arg5);
        __builder.AddComponentParameter(__seq6, "ForeignKeyValue", __arg6);
        __builder.AddComponentParameter(__seq7, "Visible", __arg7);
        __builder.AddComponentParameter(__seq8, "ForeignDataSource", __arg8);
        __builder.AddComponentParameter(__seq9, "Width", __arg9);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Adds AutoFit as a third parameter ahead of the filtering and editing flags and takes the
        /// key field names after Visible. Otherwise it sets the same column parameters as the other
        /// foreign-column helpers.
        /// </summary>
        public static void CreateGridForeignColumn_6<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::Syncfusion.Blazor.Grids.EditType __arg5, int __seq6, global::System.Collections.Generic.IEnumerable<TValue> __arg6, int __seq7, global::System.Boolean __arg7, int __seq8, global::System.String __arg8, int __seq9, global::System.String __arg9, int __seq10, global::System.String __arg10)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Grids.GridForeignColumn<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Field", __arg0);
        __builder.AddComponentParameter(__seq1, "HeaderText", __arg1);
        __builder.AddComponentParameter(__seq2, "AutoFit", __arg2);
        __builder.AddComponentParameter(__seq3, "AllowFiltering", __arg3);
        __builder.AddComponentParameter(__seq4, "AllowEditing", __arg4);
        __builder.AddComponentParameter(__seq5, "EditType", __arg5);
        __builder.AddComponentParameter(__seq6, "ForeignDataSource", __arg6);
        __builder.AddComponentParameter(__seq7, "Visible", __arg7);
        __builder.AddComponentParameter(__seq8, "ForeignKeyField", __arg8);
        __builder.AddComponentParameter(__seq9, "ForeignKeyValue", __arg9);
        __builder.AddComponentParameter(__seq10, "Width", __arg10);
        __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591

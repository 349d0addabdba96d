namespace __Blazor.mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages.ProjectsList
{
    #pragma warning disable 1591

    /// <summary>
    /// The render-tree helpers that ProjectsList.Render.razor.cs calls so that the type argument of
    /// CascadingValue, SfGrid and SfCheckBox is inferred from the value passed in. Each helper writes
    /// its attributes in the order of its parameters: __seqN pairs with __argN.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Cascades the value under the given Name ("selectedConts" for the delete dialog).
        /// </summary>
        public static void CreateCascadingValue_0<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int seq, int __seq0, T0 __arg0, int __seq1, global::System.String __arg1, int __seq2, global::Microsoft.AspNetCore.Components.RenderFragment __arg2)
        {
            builder.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<T0>>(seq);
            builder.AddAttribute(__seq0, "Value", __arg0);
            builder.AddAttribute(__seq1, "Name", __arg1);
            builder.AddAttribute(__seq2, "ChildContent", __arg2);
            builder.CloseComponent();
        }

        /// <summary>
        /// The desktop projects grid. GridData holds only the current page (the page's own pager
        /// buttons move between pages), so the grid's paging is off; the column chooser, Excel export
        /// and multi-column sorting that the page's menus use are on.
        /// </summary>
        public static void CreateSfGrid_1<T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.Boolean __arg1, int __seq2, global::Syncfusion.Blazor.Grids.PrintMode __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::Syncfusion.Blazor.Grids.GridLine __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.Boolean __arg6, int __seq7, global::System.Collections.Generic.IEnumerable<T0> __arg7, int __seq8, global::System.String __arg8, int __seq9, global::System.Boolean __arg9, int __seq10, global::System.Boolean __arg10, int __seq11, global::System.Boolean __arg11, int __seq12, global::System.Boolean __arg12, int __seq13, global::System.Boolean __arg13, int __seq14, global::System.Boolean __arg14, int __seq15, global::System.Boolean __arg15, int __seq16, global::Microsoft.AspNetCore.Components.RenderFragment __arg16, int __seq17, global::System.Action<global::Syncfusion.Blazor.Grids.SfGrid<T0>> __arg17)
        {
            builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<T0>>(seq);
            builder.AddAttribute(__seq0, "ID", __arg0);
            builder.AddAttribute(__seq1, "AllowSorting", __arg1);
            builder.AddAttribute(__seq2, "PrintMode", __arg2);
            builder.AddAttribute(__seq3, "AllowFiltering", __arg3);
            builder.AddAttribute(__seq4, "GridLines", __arg4);
            builder.AddAttribute(__seq5, "AllowReordering", __arg5);
            builder.AddAttribute(__seq6, "EnableAltRow", __arg6);
            builder.AddAttribute(__seq7, "DataSource", __arg7);
            builder.AddAttribute(__seq8, "Height", __arg8);
            builder.AddAttribute(__seq9, "ShowColumnChooser", __arg9);
            builder.AddAttribute(__seq10, "AllowPaging", __arg10);
            builder.AddAttribute(__seq11, "AllowResizing", __arg11);
            builder.AddAttribute(__seq12, "EnableVirtualization", __arg12);
            builder.AddAttribute(__seq13, "AllowPdfExport", __arg13);
            builder.AddAttribute(__seq14, "AllowExcelExport", __arg14);
            builder.AddAttribute(__seq15, "AllowMultiSorting", __arg15);
            builder.AddAttribute(__seq16, "ChildContent", __arg16);
            builder.AddComponentReferenceCapture(__seq17, (__value) => { __arg17((global::Syncfusion.Blazor.Grids.SfGrid<T0>)__value); });
            builder.CloseComponent();
        }

        /// <summary>
        /// The "Enable End Range" check box: onblur, Label, LabelPosition and the two-way bound
        /// Checked value.
        /// </summary>
        public static void CreateSfCheckBox_2<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.String __arg1, int __seq2, global::Syncfusion.Blazor.Buttons.LabelPosition __arg2, int __seq3, TChecked __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg5)
        {
            builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
            builder.AddAttribute(__seq0, "onblur", __arg0);
            builder.AddAttribute(__seq1, "Label", __arg1);
            builder.AddAttribute(__seq2, "LabelPosition", __arg2);
            builder.AddAttribute(__seq3, "Checked", __arg3);
            builder.AddAttribute(__seq4, "CheckedChanged", __arg4);
            builder.AddAttribute(__seq5, "CheckedExpression", __arg5);
            builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591

// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Buttons
{
    /// <summary>One chip: registers its Text and Value with the chip list.</summary>
    public class ChipItem : ComponentBase, IDisposable
    {
        [CascadingParameter] private SfChip Parent { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public string Value { get; set; }

        protected override void OnInitialized() => Parent?.Add(this);
        public void Dispose() => Parent?.Remove(this);
    }
}

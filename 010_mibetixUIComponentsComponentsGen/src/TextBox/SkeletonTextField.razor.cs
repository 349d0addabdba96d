/*
 * A routed Blazor component that redraws only when its dataPass parameter changes. Each parameter
 * pass compares the incoming value with the one saved from the previous pass, and ShouldRender
 * returns that result. Three disposal methods each release the held DotNetObjectReference for JS
 * interop when one exists.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Calendars;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/TextBox")]
    public partial class SkeletonTextField : IDisposable, IAsyncDisposable
    {
        DotNetObjectReference<SkeletonTextField> ObjectReference ;
        [Parameter]
        public bool Disabled { get; set; } = true;

        private bool shouldRender;
        [Parameter]
        public string dataPass { get; set; }
        public string dataPassPrev { get; set; }
        public string warningText;

        private int? CustomCustDropValuePrev { get; set; } = null;

        protected override void OnParametersSet()
        {
            // Example: a saved "x" with an incoming "x" yields false and the update is not drawn,
            // while an incoming "y" yields true.
            shouldRender = dataPass != dataPassPrev;
            // A null value is saved as an empty string, so another null dataPass compares unequal
            // to it and causes a redraw.
            dataPassPrev = dataPass ?? "";
        }
        protected override bool ShouldRender()
        {
            // Returns the flag from the latest OnParametersSet, so every render request until the
            // next parameter pass gets that same answer.
            return shouldRender;
        }
       public string DocumentPath { get; set; }
       public bool CanRender { get; set; }
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        protected override async Task OnInitializedAsync()
        {

        }
        private int ddParentID { get; set; } = 0;
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            
        }

        public bool Checked { get; set; } = true;
        public async void DisposeOld()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async ValueTask DisposeAsync()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }

         
    }
}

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
    public partial class SkeletonSpare : IDisposable, IAsyncDisposable
    {
        DotNetObjectReference<SkeletonSpare> ObjectReference ;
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
            // Example: with a saved "a", an incoming "a" gives false and the redraw is skipped,
            // while an incoming "b" gives true.
            shouldRender = dataPass != dataPassPrev;
            // Null is saved as an empty string, so a later null dataPass compares unequal to it
            // and still triggers a redraw.
            dataPassPrev = dataPass ?? "";
        }
        protected override bool ShouldRender()
        {
            // Returns the flag left by the latest OnParametersSet, so any render request between
            // parameter passes gets that same answer.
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

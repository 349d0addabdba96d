// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor
{
    /// <summary>Base of the stand-in components: keeps HTML attributes that callers pass and stops re-rendering once disposed.</summary>
    public abstract class SfBaseComponent : ComponentBase, IDisposable
    {
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> UnmatchedAttributes { get; set; }

        [Inject] protected IServiceProvider Services { get; set; }

        protected bool IsDisposed { get; private set; }

        /// <summary>True when AddSyncfusionBlazor switched animations off.</summary>
        protected bool AnimationsOff => (Services?.GetService(typeof(GlobalOptions)) as GlobalOptions)?.Animation == GlobalAnimationMode.Disable;

        /// <summary>Re-renders from any thread unless the component is gone.</summary>
        protected Task RefreshAsync() => IsDisposed ? Task.CompletedTask : InvokeAsync(StateHasChanged);

        public virtual void Dispose() => IsDisposed = true;
    }
}

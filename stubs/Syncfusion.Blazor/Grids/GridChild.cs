// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>Base of the grid's child components: registers with the grid, and tells it again only when one of
    /// its plain values changed (so a parent re-render does not start a render loop).</summary>
    public abstract class GridChild : ComponentBase, IDisposable
    {
        [CascadingParameter] public IGrid Parent { get; set; }

        private string lastState;

        protected override void OnParametersSet()
        {
            string state = string.Join("|", GetType().GetProperties()
                .Where(p => p.IsDefined(typeof(ParameterAttribute), true) && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)))
                .Select(p => p.Name + "=" + p.GetValue(this)));
            if (state == lastState) return;
            lastState = state;
            Parent?.Register(this);
        }

        public void Dispose() => Parent?.Unregister(this);
    }
}

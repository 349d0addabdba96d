using Microsoft.AspNetCore.Components;
using System;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// One inventory item of a browse list: its name, description and price, and a Select button
    /// that hands the item back through pickItemRet.
    /// </summary>
    public partial class ProductComponent : ComponentBase
    {
        [Parameter]
        public MiniBrowseStock dataPass { get; set; }

        [Parameter]
        public Action<MiniBrowseStock> pickItemRet { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// The estimate parts page's document picker: lists the documents it is given (the proposal or quote letter
    /// templates) and hands the one clicked to itemClicked; closing reports through dialogClosed.
    /// </summary>
    public partial class ToolDocs : ComponentBase
    {
        [Parameter]
        public IEnumerable<QLListData> DataSource { get; set; }
        [Parameter]
        public string Title { get; set; } = "Documents";
        [Parameter]
        public Action<QLListData> itemClicked { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        private bool visible;

        /// <summary>Opens the picker.</summary>
        public async Task openD()
        {
            visible = true;
            await InvokeAsync(StateHasChanged);
        }

        private void pick(QLListData doc)
        {
            visible = false;
            itemClicked?.Invoke(doc);
        }

        private void onClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {
            dialogClosed?.Invoke(true);
        }
    }
}

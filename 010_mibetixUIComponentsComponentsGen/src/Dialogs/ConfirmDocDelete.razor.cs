/*
 * Confirmation dialog for deleting one document. openDialog stores the title, the message text and
 * the document, re-renders, then shows the Syncfusion dialog. closeDialog hides it and, on confirm
 * only, hands the stored document back through the dialogClosed callback. The document held in doc
 * is always the one from the most recent openDialog call.
 */
namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Http;
    using Microsoft.Extensions.Localization;
    using Microsoft.JSInterop;

    using RestSharp;

    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Calendars;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Lists;
	using Syncfusion.Blazor.Notifications;
    using Syncfusion.Blazor.Popups;
    using Syncfusion.Blazor.ProgressBar;
    using Syncfusion.Blazor.Spinner;

    using System.Data.SqlTypes;
    using System.Net.Http.Json;
    using System.Text.Json;

    using Tewr.Blazor.FileReader;


    using UnitsNet;

    using mibetix.shared;
    using mibetix.shared.ModelsCore;

    public partial class ConfirmDocDelete : ComponentBase
    {
        SfDialog DiagObj;
        SfButton delYesBtn;
        SfButton delNoBtn;
        EditForm mainForm;

        [Parameter]
        public Action<bool, Documents> dialogClosed { get; set; }

        private string txtstring;

        private string btnstring;

        bool isDanger = false;

        public string disaprovals { get; set; } = "";

        public Documents doc { get; set; }

        protected override void OnInitialized()
        {

        }
        /// <summary>
        /// The fields are set and StateHasChanged is called before ShowAsync, so the dialog opens
        /// showing this call's title and text rather than the previous ones. ShowAsync is not
        /// awaited, so openDialog returns before the dialog has finished opening.
        /// </summary>
        public void openDialog(string title, string val, Documents docControl)
        {
            this.txtstring = title;
            this.btnstring = val;
            doc = docControl;

            StateHasChanged();
            DiagObj.ShowAsync();
            
        }
        public async void closeDialog(bool cancel)
        {
            await DiagObj.HideAsync();


            if (cancel == false)
            {
                // Called on confirm only (cancel never calls it), with true as the document pages read it.
                dialogClosed(true, doc);

            }
        }
    }
}

/*
 * Rename dialog for one stored media item. openDialog records the current name and document ID,
 * re-renders and shows the dialog. closeDialog hides it and, unless cancelled, passes the name
 * held in val at that moment, together with the ID, to dialogClosed. The focus handlers keep
 * keypressTarget true while the target element has focus.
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

    public partial class EditMediaName : ComponentBase
    {
        SfDialog DiagObj;
        SfButton delYesBtn;
        SfButton delNoBtn;
        EditForm mainForm;

        [Parameter]
        public Action<string, long?> dialogClosed { get; set; }


        public string disaprovals { get; set; } = "";

        public string val { get; set; } = "";
        public long? docID { get; set; }

        public bool isLocked { get; set; } = false;

        protected override void OnInitialized()
        {

        }
        public void openDialog( string value , long? DocumentID)
        {
            docID = DocumentID;
            val = value;
            StateHasChanged();
            DiagObj.ShowAsync();
        }

        /// <summary>
        /// A cancel only hides the dialog and runs no callback, so the caller gets no signal for a
        /// cancelled rename. On confirm, a null docID is passed through unchanged for the receiver
        /// to deal with.
        /// </summary>
        public async void closeDialog(bool cancel)
        {
            await DiagObj.HideAsync();


            if (cancel == false)
            {
                dialogClosed(val, docID);

            }
        }

        public void OnTargetFocus(FocusEventArgs args)
        { 
            keypressTarget = true;
        }
        bool keypressTarget { get; set; } = false;
        public async void OnTargetFocusOut(FocusEventArgs args)
        {
         
            keypressTarget = false;
        }
    }
}

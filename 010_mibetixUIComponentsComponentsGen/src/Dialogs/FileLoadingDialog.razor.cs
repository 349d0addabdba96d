/*
 * Progress dialog shown while files upload. openDialog sets the file name and uses the total file
 * count to decide whether to show a running counter, then shows the dialog. closeDialog hides it
 * after a short pause and resets the name, the load type and the progress value. pointerValue is a
 * parameter, so the progress the dialog displays is supplied by its parent.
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

    public partial class FileLoadingDialog : ComponentBase
    {
        SfDialog DiagObj;
        EditForm mainForm;

        [Parameter]
        public double pointerValue { get; set; } = 0;

        [Parameter]
        public Action<bool> dialogClosed { get; set; }


        public string disaprovals { get; set; } = "";

        public string NameOfFile { get; set; } = "";
        public int loadType { get; set; } = 1;
        public bool isMultiple { get; set; } = false;
        public string countingString { get; set; } = "";


        protected override void OnInitialized()
        {

        }

        /// <summary>
        /// val is the total number of files and count is the current one. With val 1 the counter is
        /// blank; for the second of three files, countingString becomes "2 of 3". loadType also
        /// receives the total, so it is 1 for a single file.
        /// </summary>
        public void openDialog(string name, int val, int count)
        {

            NameOfFile = name;

            loadType = val;
            StateHasChanged();

            if (val == 1)
            {
                countingString = "";
                isMultiple = false;
            }
            else
            {
                countingString = count.ToString() + " of " + val.ToString();
                isMultiple = true;

            }

            DiagObj.ShowAsync();

        }

        /// <summary>
        /// Waits half a second so the last progress is visible, then hides the dialog and resets state.
        /// </summary>
        public async Task<bool> closeDialog()
        {

            StateHasChanged();
            await Task.Delay(500);
            await DiagObj.HideAsync();
            StateHasChanged();
            string val = NameOfFile;

            NameOfFile = "";

            // After a close, loadType stays 3 and pointerValue stays 10 until the next openDialog
            // call or parameter update changes them.
            loadType = 3;
            pointerValue = 10;

            return true;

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

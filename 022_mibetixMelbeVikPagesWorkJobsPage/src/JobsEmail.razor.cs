/*
 * Shows a Blazor dialog where the user picks who receives emails for a set of selected jobs, then
 * sends that request to the server. A caller passes the selected items to openDialog, which stores
 * them and shows the dialog. The dialog's checkbox-bound flags then pick the recipients. On OK,
 * the item IDs and flags are packed into one request body and PUT to the ProcessJobsheetEmail
 * endpoint after the token is set, and the dialog is then hidden. A .NET object reference is
 * created on first render and released by the dispose methods.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Grids;
using mibetix.Global;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.Pages.Objects;

namespace mibetix.MelbeVik.Pages.Work.JobsPages;

public partial class JobsEmail : ComponentBase, IDisposable, IAsyncDisposable
{
    [Inject] private HttpService httpService { get; set; }
    [Inject] private HttpClient _httpClient { get; set; }

    private DotNetObjectReference<JobsEmail> ObjectReference;
    private string target {get;set;} = "#containerTTJobsEmail";
    List<Activities_Items> selectedContacts {get;set;}
    [Parameter] public Action<bool> dialogClosed { get; set; }
    private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;
    private Syncfusion.Blazor.Spinner.SfSpinner SpinnerObj { get; set; }
    private Syncfusion.Blazor.Popups.SfDialog DialogObj { get; set; }
    public Syncfusion.Blazor.Popups.DialogButton OkBtn = new Syncfusion.Blazor.Popups.DialogButton() { Content = "Yes", IsPrimary = true };
    public Syncfusion.Blazor.Popups.DialogButton CancelBtn = new Syncfusion.Blazor.Popups.DialogButton() { Content = "No" };
    public string Xvalue = "center";
    public string Yvalue = "center";


    public async void openDialog(List<Activities_Items> _selectedContacts)
    {
        // selectedContacts must be set before OK is clicked, because OnOKClick reads its Count and
        // items.
        selectedContacts = _selectedContacts;

        await DialogObj.ShowAsync();

    }

    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        // The value's string form is split on spaces: the first word becomes the X position and
        // the last word the Y position. For example, "top right" gives Xvalue "top" and Yvalue
        // "right", and a single word sets both to that word.
        Xvalue = arg.Value.ToString().Split(' ')[0];
        Yvalue = arg.Value.ToString().Split(' ')[^1];
        StateHasChanged();
    }

    public async void diagClosedAlert(bool args)
    {
    }

    public bool Checked { get; set; } = true;
    public bool emailCustomer { get; set; } = false;
    public bool emailAssignedUser { get; set; } = true;
    public bool emailSite { get; set; } = false;
    public bool emailSendPDF { get; set; } = true;
    public string emailOthers { get; set; } = "";

    Syncfusion.Blazor.Inputs.SfTextBox otherEmail;
    private async void OnOKClick()
    {
        // Nothing is sent unless at least one recipient is chosen, and a non-empty emailOthers
        // counts as a recipient. Either way the dialog is hidden afterwards.
        if (emailCustomer || emailAssignedUser || emailSite || emailOthers.Length > 0)
        {
            // Holds one ID per selected item, in list order. For two items with IDs 5 and 9,
            // jobIDs is {5, 9}.
            long[] jobIDs = new long[selectedContacts.Count];
            for(int i = 0; i < selectedContacts.Count; i++)
            {
                jobIDs[i] = selectedContacts[i].ActivityItemID;
            }
            var arr = new sendEmailProcessData()
            {
                jobIDs = jobIDs,
                sendToUser = emailAssignedUser,
                sendToCustomer = emailCustomer,
                sendToSite = emailSite,
                emailOthers = (emailOthers.Length>0),
                otherEmails = emailOthers,
                sendAsPDF = emailSendPDF
            };

            await httpService.setToken();

            // The same options, with reference preservation, are used to write the request body
            // and to read the response.
            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var request10 = await _httpClient.PutAsJsonAsync("/ProcessJobsheetEmail", arr, optionsy);

            // Because of the short-circuit, a non-success status gives false without reading the
            // body. Otherwise the body is read as a bool.
            var results10 = request10.IsSuccessStatusCode && await request10.Content.ReadFromJsonAsync<bool>(optionsy);
        }
        await DialogObj.HideAsync();
        StateHasChanged();



    }
    private void OnCancelClick()
    {
        DialogObj.HideAsync();
    }

    bool isCloning = false;

    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }
    protected override async Task OnInitializedAsync()
    {

    }
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Created only on the first render. Each dispose method releases it if it has been
            // set.
            ObjectReference = DotNetObjectReference.Create(this);
        }
    }
    [Inject] public PermissionsMethodsClient permissionsMethods { get; set; }
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public async ValueTask DisposeAsync()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    public async void Dispose()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}

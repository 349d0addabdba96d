/*
 * Shows a confirmation dialog that clones contacts by calling the server's HTTP endpoints.
 * openDialog stores an optional contact id and opens the dialog. Confirming through OnOKClick, or
 * diagClosedAlert with true, either fetches that one contact and posts it to /CloneContact, or
 * posts each contact from the cascaded selection in turn. The isCloning flag is shared by both
 * paths, and a spinner shows while a pass runs. When a pass ends, the dialog closes and the parent
 * is told through dialogClosed(true).
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.Global;
using Microsoft.AspNetCore.Components.Authorization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using System.Security.Principal;
using MatBlazor;
using Syncfusion.Blazor.DropDowns;
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Http.Extensions;

namespace mibetix.MelbeVik.Pages.CRM.Contacts;

[Route("/CRM/Contacts/ContactsClone")]
public partial class ContactsClone : ComponentBase, IDisposable, IAsyncDisposable
{
    public DialogButton OkBtn = new DialogButton() { Content = "Yes", IsPrimary = true };
    public DialogButton CancelBtn = new DialogButton() { Content = "No" };
    /// <summary>
    /// Dialog position, first centered and later set by OnChangeHandler from one combined value.
    /// </summary>
    public string Xvalue = "center";
    public string Yvalue = "center";

    public bool Checked { get; set; } = true;
    /// <summary>
    /// Created after the first render and released by the disposal methods at the end of the class.
    /// </summary>
    private DotNetObjectReference<ContactsClone> ObjectReference;
    [Inject]
    private HttpService httpService { get; set; }
    [Inject]
    HttpClient _httpClient { get; set; }
    private SfDialog DialogObj;
    private SfSpinner SpinnerObj;
    /// <summary>
    /// The single contact to clone; null means the cascaded selection is cloned instead.
    /// </summary>
    public int? ContactID;

    /// <summary>
    /// Contacts supplied by an ancestor component, each cloned with its own request when ContactID
    /// is null.
    /// </summary>
    [CascadingParameter(Name = "selectedConts")]
    private List<MiniCustomerContactSearch> selectedContacts { get; set; }
    /// <summary>
    /// The parent's callback, always called with true, both when a pass ends and when Yes is
    /// pressed while a pass is still running.
    /// </summary>
    [Parameter] public Action<bool> dialogClosed { get; set; }

    /// <summary>
    /// Set before the first await in a pass, so a second confirmation during the pass only hides
    /// the dialog and starts no second clone.
    /// </summary>
    private bool isCloning = false;

    /// <summary>
    /// ContactID is replaced on every call, so a null id clears an earlier one.
    /// </summary>
    public async void openDialog(int? contactID = null)
    {
        ContactID = contactID;
        await this.DialogObj.ShowAsync();
    }


    private void OnChangeHandler(ChangeArgs<string> arg)
    {
        // The first and last space-separated words give X and Y. For "left top", X is "left" and Y
        // is "top"; a single word such as "center" sets both to it.
        this.Xvalue = arg.Value.ToString().Split(' ')[0];
        this.Yvalue = arg.Value.ToString().Split(' ')[^1];
        StateHasChanged();
    }

    /// <summary>
    /// As an async void handler, the caller does not wait for the pass, so its progress shows only
    /// through the spinner and dialogClosed.
    /// </summary>
    private async void OnOKClick()
    {
        if (!isCloning)
        {
            isCloning = true;
            if (SpinnerObj != null) { await SpinnerObj.ShowAsync(); }

            try
            {
            // One timestamp, taken before any request, goes out with every clone in this pass.
            var now = DateTimeProvider.Now;
            ObservableCollection<Customers_Contacts> newContacts = new ObservableCollection<Customers_Contacts>();


            cloneContactsData args;

            // A single contact id takes precedence over the grid selection. openDialog replaces
            // the id on every call, so an opening without one clones the selected contacts.
            if (ContactID != null)
            {
                // setToken runs before each request, the second request here included, not once
                // per pass.
                await httpService.setToken();
                // Loads the full contact record by id. Every request and response here uses
                // case-sensitive names, preserved references and a depth limit of 128.
                Customers_Contacts c = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetContactByIdAsync?id=" + ContactID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                 args = new cloneContactsData { c = c, now = now };
                await httpService.setToken();
                var cloneResult = await (await _httpClient.PostAsJsonAsync("/CloneContact", args
                        , new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<Customers_Contacts>(
                            new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            }
            else
            {

                // Posts one at a time and awaits each response before the next, so an exception
                // stops the rest and goes to the catch block.
                foreach (var cc in selectedContacts)
                {
                    args = new cloneContactsData { cc = cc, now = now };
                    await httpService.setToken();
                    var cloneResult = await (await _httpClient.PostAsJsonAsync("/CloneContact", args
                            , new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<Customers_Contacts>(
                                new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                }
            }

            }
            catch (Exception)
            {
                // A failed pass leaves the dialog open and idle, so Yes can start a new pass.
                isCloning = false;
                if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }
                StateHasChanged();
                return;
            }

            // On success the spinner hides first, then the dialog closes, the flag clears and the
            // parent is told.
            if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }
            await this.DialogObj.HideAsync();
            isCloning = false;
            dialogClosed(true);
        }
        else
        {
            // A pass is already running: the dialog closes and the parent is told at once, and the
            // running pass will call dialogClosed again when it ends.
            await this.DialogObj.HideAsync();
            dialogClosed(true);
        }

        StateHasChanged();
    }
    /// <summary>
    /// Runs the same clone pass as OnOKClick, but only when args is true; false does nothing.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        if (args)
        {
            if (!isCloning)
            {
                isCloning = true;
                if (SpinnerObj != null) { await SpinnerObj.ShowAsync(); }

                // Like OnOKClick, every clone in the pass gets this one timestamp.
                var now = DateTimeProvider.Now;
                ObservableCollection<Customers_Contacts> newContacts = new ObservableCollection<Customers_Contacts>();


                cloneContactsData args2;

                if (ContactID != null)
                {
                    await httpService.setToken();
                    Customers_Contacts c = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetContactByIdAsync?id=" + ContactID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                    args2 = new cloneContactsData { c = c, now = now };
                    await httpService.setToken();
                    var cloneResult = await (await _httpClient.PostAsJsonAsync("/CloneContact", args2
                            , new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<Customers_Contacts>(
                                new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                }
                else
                {

                    // Posts the selected contacts one request at a time, each carrying the shared
                    // timestamp.
                    foreach (var cc in selectedContacts)
                    {
                        args2 = new cloneContactsData { cc = cc, now = now };
                        await httpService.setToken();
                        var cloneResult = await (await _httpClient.PostAsJsonAsync("/CloneContact", args2
                                , new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<Customers_Contacts>(
                                    new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                    }
                }

                // Mirrors the success order in OnOKClick: spinner, dialog, flag, then the parent
                // callback.
                if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }
                await this.DialogObj.HideAsync();
                isCloning = false;
                dialogClosed(true);
            }
            else
            {
                await this.DialogObj.HideAsync();
                dialogClosed(true);
            }

            StateHasChanged();
        }
    }
    /// <summary>
    /// Hides the dialog without awaiting it and without calling dialogClosed, so the parent hears
    /// nothing of a cancel.
    /// </summary>
    private void OnCancelClick()
    {
        DialogObj.HideAsync();        
    }

    #region Auth

    /// <summary>
    /// The authentication state, cascaded from an ancestor provider.
    /// </summary>
    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }

    #endregion Auth

    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// The reference is made only on the first render, so later renders keep the same one.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
        }
    }
    /// <summary>
    /// DisposeOld, DisposeAsync and Dispose each release the same reference; the null-conditional
    /// call covers disposal before the first render.
    /// </summary>
    public async void DisposeOld()
    {
        ObjectReference?.Dispose();
    }
    public async ValueTask DisposeAsync()
    {
        ObjectReference?.Dispose();
    }
    public async void Dispose()
    {
        ObjectReference?.Dispose();
    }
}

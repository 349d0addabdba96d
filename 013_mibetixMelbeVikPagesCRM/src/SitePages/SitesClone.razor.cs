/*
 * A Blazor dialog that clones customer or supplier sites through the server's "/CloneCustSuppSite"
 * endpoint. openDialog stores an optional customer id and shows the dialog. OK then takes one of
 * two paths. With an id, it fetches that customer and posts one clone request. Without one, it
 * posts one request for each contact in the cascaded selectedContacts list. After the requests it
 * hides the spinner and the dialog, then calls dialogClosed(true); Cancel only hides the dialog.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using MatBlazor;
namespace mibetix.MelbeVik.Pages.CRM.SitePages;

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.DropDowns;
using System.Collections.ObjectModel;
using FluentValidation;
using Syncfusion.Blazor.Spinner;
using static System
.Net.WebRequestMethods;



[Route("/CRM/SitePages/SitesClone")]
public partial class SitesClone : ComponentBase, IAsyncDisposable, IDisposable
{
    /// <summary>
    /// Created on the first render and disposed by each dispose method; it stays null until that
    /// first render.
    /// </summary>
    private DotNetObjectReference<SitesClone> ObjectReference;
    #region binders
    public DialogButton OkBtn = new DialogButton { Content = "Yes", IsPrimary = true };
    public DialogButton CancelBtn = new DialogButton { Content = "No" };

    /// <summary>
    /// Dialog position values; both start at "center" and are replaced together by OnChangeHandler.
    /// </summary>
    public string Xvalue = "center";
    public string Yvalue = "center";

    public bool Checked { get; set; } = true;

    #endregion
    #region Ref
    private SfDialog DialogObj;
    /// <summary>
    /// Picks the branch in OnOKClick: a value clones that one customer, null clones the selected
    /// contacts.
    /// </summary>
    public int? CustomerID = null;
    private SfSpinner? SpinnerObj;
    #endregion
    #region CascadingParameter
    [Inject] HttpService httpService { get; set; } = null!;

    [Inject] private HttpClient _httpClient { get; set; } = null!;


    /// <summary>
    /// Disposal clears this list object itself, so whoever supplies it sees it emptied too.
    /// </summary>
    [CascadingParameter(Name = "selectedConts")] List<MiniCustomerSearch> selectedContacts { get; set; } = null!;

    #endregion

    #region codes
    /// <summary>
    /// CustomerID is replaced on every call, so a call without an id clears an earlier id;
    /// while it is null, OK clones the selected contacts.
    /// </summary>
    public async void openDialog(int? customerID = null)
    {
        CustomerID = customerID;
        await DialogObj.ShowAsync();
    }
    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<string> arg)
    {
        // The value is split on a space, so "left top" gives Xvalue "left" and Yvalue "top".
        Xvalue = arg.Value.ToString().Split(' ')[0];
        Yvalue = arg.Value.ToString().Split(' ')[1];
        StateHasChanged();
    }
    private async void OnOKClick()
    {
        // One timestamp is taken per click, so every clone request from this click carries the
        // same time.
        var date = DateTimeProvider.Now;
        var datet = date;
        var nom = new ObservableCollection<Customers>();
        // The spinner is shown only when its reference has been bound.
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        if (CustomerID != null)
        {
            await httpService.setToken();
            JsonSerializerOptions getOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // Both the fetch and the clone post use the Preserve reference handler with a maximum
            // depth of 128.
            var cust = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + CustomerID, getOptions);
            var args = new cloneCustomerData();
            args.cust = cust;
            args.datet = datet;
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            HttpResponseMessage response = await _httpClient.PostAsJsonAsync("/CloneCustSuppSite", args, options);
            Customers sup = await response.Content.ReadFromJsonAsync<Customers>(options);

        }
        else
        {
            // Requests run one after another, each awaited before the next; an empty list sends no
            // request but still closes the dialog.
            foreach (var contact in selectedContacts)
            {
                var args = new cloneCustomerData();
                args.mcust = contact;
                args.datet = datet;
                // The token is set again before every request in the loop.
                await httpService.setToken();
                JsonSerializerOptions options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                HttpResponseMessage response = await _httpClient.PostAsJsonAsync("/CloneCustSuppSite", args, options);
                Customers sup = await response.Content.ReadFromJsonAsync<Customers>(options);
            }
        }
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
        // The dialog is hidden before the parent is told the OK path finished.
        await this.DialogObj.HideAsync();
        dialogClosed(true);
    }
    private void OnCancelClick()
    {
        // Cancel hides the dialog without calling dialogClosed.
        this.DialogObj.HideAsync();
    }
    #endregion
    /// <summary>
    /// Called only from OnOKClick, always with true.
    /// </summary>
    [Parameter] public Action<bool> dialogClosed { get; set; } = null!;

    [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; } = null!;
    protected override async Task OnInitializedAsync()
    {
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // The reference is made only once, on the first render.
            ObjectReference = DotNetObjectReference.Create(this);
        }
    }
    public async void DisposeOld()
    {
        if (this.ObjectReference != null)
            this.ObjectReference?.Dispose();
    }
    /// <summary>
    /// Does the same work as Dispose: it clears the contacts and releases the object reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        selectedContacts?.Clear();
        if (this.ObjectReference != null)
            this.ObjectReference?.Dispose();
    }

    public async void Dispose()
    {
        selectedContacts?.Clear();
        if (this.ObjectReference != null)
            this.ObjectReference?.Dispose();
    }


}

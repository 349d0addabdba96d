/*
 * Code-behind for the estimate details page. It loads an order by id and builds small lookup lists
 * from it. It also sends the quote-letter menu choices to the template design dialog, and handles
 * a customer change by fetching the customer and its default contact, then saving and reloading
 * the order. The rest are callbacks from the dialogs and from PDF and email generation. These
 * methods share PageData, stringChecked, templatedesvisible, popCont, SpinnerObj and
 * PDFattachmentdata: masterGenerateds stores the generated PDF in PDFattachmentdata, which
 * emailGenerateds later attaches.
 */
namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;

using Microsoft.AspNetCore.Components;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using Microsoft.JSInterop;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Authorization;
using System.Collections.Generic;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;

public partial class EstimatesDetailsPage: EstimatesBase
{
    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }

    [Parameter]
    public bool ExpanderChangedd { get; set; }

    /// <summary>
    /// Order id that AssetAdditionalDetailsPageDialogClosedAlert passes back into setDataForPage to
    /// reload the page.
    /// </summary>
    [Parameter]
    public long selContact { get; set; }

    public bool? proAdvice { get; set; }

    protected override async Task OnInitializedAsync()
    {
    }

    private async Task loadActionList()
    {
    }
    // tax code stuff
    public async void nominalsDialogClosed(Boolean args)
    {
        // Only the sales tax dropdown is rebound here, with _taxCodes, and only after setNominals
        // has finished.
        await setNominals();
        TaxCodeDD.triggerBinding2(_taxCodes);
    }

    public async void taxcodesDialogClosed(Boolean args)
    {
        // Reloads the tax codes first, then rebinds the sales dropdown with _taxCodes and the
        // purchase dropdown with _taxCodesP.
        await setTaxCodes();
        TaxCodeDD.triggerBinding2(_taxCodes);
        TaxCodeDDPur.triggerBinding2(_taxCodesP);
    }

    public async void jobpartsPDialogClosed(Boolean args)
    {

    }

    public async void invBDialogClosed(Boolean args)
    {
    }

    public async void MoreClick(MenuEventArgs args)
    {
    }

    public async Task NavigateToUrlAsync(string url, bool openInNewTab)
    {
        // On Android or iOS the link always opens in the same window through JS interop, whatever
        // openInNewTab says.
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            // A new ScreenSizeJSInterop is made on each call and stored in JSscreen.
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.openLink(url, "_self");
        }
        else
        {
            if (openInNewTab)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_blank");

            }
            else
            {
                // forceLoad false and replace false give client-side routing that adds a history
                // entry rather than reloading the app.
                NavigationManager.NavigateTo(url, false, false);
            }
        }
    }

    public async void tabSelected()
    {
    }

    public async void tabSelectedReload()
    {
    }

    private bool isiOS { get; set; }
    private bool isIpadOS { get; set; }

    public long? selectedContactsid { get; set; }

    public async Task<bool> setDataForPage(long selectedContactsid)
    {
        // reloaded is true while this load runs and is reset just before returning, so other code
        // can tell a reload is in progress.
        reloaded = true;

        await httpService.setToken();
        // ReferenceHandler.Preserve reads the $id/$ref metadata that lets shared objects come back
        // as one instance. With PropertyNameCaseInsensitive false, the JSON names must match the
        // C# property case exactly.
        var orderData = await _httpClient.GetFromJsonAsync<Orders>("/GetSpecificOrderDetails?orderID=" + selectedContactsid.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

        // Exact, case-sensitive string match; any other industry, including a different casing,
        // hides the types.
        if (CompanyG.Industry == "Builder" || CompanyG.Industry == "Quantity Surveyor")
        {
            showTypes = true;
        }
        else
        {
            showTypes = false;
        }

        // CustomersSuppliers is cleared and then gets at most one entry, so after this method it
        // holds only the order's customer, if it has one.
        CustomersSuppliers.Clear();
        HierarchyDefs.Clear();

        if (orderData != null)
        {
            // A customer entry needs both the key and the loaded Customer object; CustomerName is
            // filled from CustomerNameFull.
            if (orderData.CustomerID != null && orderData.Customer != null)
            {
                MiniCustomer cust = new MiniCustomer();
                cust.CustomerRef = orderData.Customer.CustomerRef;
                cust.CustomerName = orderData.Customer.CustomerNameFull;
                cust.BillingAddress1 = orderData.Customer.BillingAddress1;
                cust.BillingEmail = orderData.Customer.BillingEmail;
                cust.CustomerID = orderData.Customer.CustomerID;
                cust.BillingZipCode = orderData.Customer.BillingZipCode;
                cust.Phone = orderData.Customer.Phone;

                CustomersSuppliers.Add(cust);
            }
        }

        if (orderData != null)
        {
            // The contact entry is built from the order's loaded Contact, keyed by ContactID.
            if (orderData.ContactID != null)
            {
                MiniContact c = new MiniContact();
                c.CustomerContactID = orderData.ContactID.Value;
                c.FullName = orderData.Contact.Fullname;
                c.Email = orderData.Contact.WorkEmail;
                c.Phone = orderData.Contact.WorkPhone;

                Contacts.Add(c);
            }
        }

        if (orderData != null)
        {
            if (orderData.ProjectID != null)
            {
                MiniProject p = new MiniProject();
                p.ProjectID = orderData.ProjectID.Value;
                p.ProjectName = orderData.Project.Name;

                ProjectsL.Add(p);
            }
        }

        isExpanded = false;

        // setDataSources runs only when the fetched order and PageData are not equal under !=. A
        // null fetch with a non-null PageData still reaches it, passing null.
        if (PageData != orderData)
        {
            await setDataSources(orderData);
        }

        reloaded = false;
        // Returns true whenever it finishes without throwing; there is no false path.
        return true;
    }

    public void editTaxCodes(string args)
    {
        // Opens the sales tax code dialog in mode 1 with the full _allTaxCodes list, then
        // re-renders so the dialog shows.
        taxCodesDialog.openDialog(1, _allTaxCodes);
        StateHasChanged();
    }

    public void editPTaxCodes(string args)
    {
        // Same as editTaxCodes but for the purchase dialog; both receive _allTaxCodes.
        taxCodesPDialog.openDialog(1, _allTaxCodes);
        StateHasChanged();
    }

    public async Task printWebQuality()
    {

        // The progress dialog opened here is closed by emailGenerateds or masterGenerateds when
        // generation ends.
        pdfEmailAlert.openDialog("Generating Email Quality", "Generating quote documents, please wait...");
        popCont = false;
        templatedesvisible = true;

        // templatedesvisible is set and a render requested before openDialog is called on
        // estimatesDesignPage. Desktop also waits 2 seconds first; Android and iOS do not.
        await InvokeAsync(StateHasChanged);

        if ((!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()))
        {
            await Task.Delay(2000);
        }

        // stringChecked picks the template: "proposal" uses TemplateIDRef and "quote" uses
        // TemplateQuoteIDRef. Any other value opens nothing.
        if (stringChecked == "proposal")
        {

            if (PageData.TemplateIDRef != null)
            {
                // Compared with Preview in QuoteLetterItemsClick, this call passes true as the
                // fourth and eighth arguments and is otherwise the same.
                estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, true, null, PageData.OrderID, true, true, false, true, null, false, null, null, true,false);
            }
            else
            {
                AlertDialogsNoTemplate.openDialog("Nothing selected", "There is currently no proposal template selected.");
            }

        }

        if (stringChecked == "quote")
        {
            if (PageData.TemplateQuoteIDRef != null)
            {
                estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, true, null, PageData.OrderID, true, true, false, true, null, false, null, null, true,false);

            }
            else
            {
                AlertDialogsNoTemplate.openDialog("Nothing selected", "There is currently no quote template selected.");
            }
        }
    }

    //quote letter options code STARTS
    public async void scrollOpen(string args)
    {
        // Builds a fresh interop object and asks it to scroll to the top using the given argument.
        JSscreen = new ScreenSizeJSInterop(JsRuntime);
        await JSscreen.scrollTop(args);

    }

    /// <summary>
    /// Menu handler for the proposal letter. Each item is matched by its exact display text, and
    /// since the texts differ at most one branch runs per click.
    /// </summary>
    public async void QuoteLetterItemsClick(ClickEventArgs<QLListData> args)
    {
        if (args.ItemData.Text == "Email to Client")
        {
            saveSendSign();
        }

        if (args.ItemData.Text == "Email PDF")
        {
            saveSend();
        }

        if (args.ItemData.Text == "PDF for Print")
        {
            // Passes true to printPrintQuality; the quote handler passes false.
            await printPrintQuality(true);
        }

        // Preview shows the spinner, makes the design area visible, waits 2 seconds on desktop,
        // then opens the chosen template with its first flag false.
        if (args.ItemData.Text == "Preview")
        {

            await SpinnerObj.ShowAsync();
            popCont = false;
            templatedesvisible = true;

            await InvokeAsync(StateHasChanged);

            if ((!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()))
            {
                await Task.Delay(2000);
            }


            if (stringChecked == "proposal")
            {


                if (PageData.TemplateIDRef != null)
                {
                    // The fifteenth argument is true in every openDialog call of this handler;
                    // QuoteLetterQuoteItemsClick passes false there and otherwise makes the same
                    // calls.
                    estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, false, null, PageData.OrderID, true, false, false, true, null, false, null, null,true,false);
                }
                else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");
                }

            }

            if (stringChecked == "quote")
            {
                if (PageData.TemplateQuoteIDRef != null)
                {
                    estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, false, null, PageData.OrderID, true, false, false, true, null, false, null, null,true,false);

                }
                else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no quote template selected.");
                }
            }

            await SpinnerObj.HideAsync();

        }


        // Edit Current passes true as the second argument and false in the seventh and tenth
        // places, and waits only 1 second on desktop.
        if (args.ItemData.Text == "Edit Current")
        {

            await SpinnerObj.ShowAsync();
            popCont = false;
            templatedesvisible = true;

            await InvokeAsync(StateHasChanged);

            if ((!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()))
            {
                await Task.Delay(1000);
            }

            if (stringChecked == "proposal")
            {


                if (PageData.TemplateIDRef != null)
                {
                    estimatesDesignPage.openDialog(PageData.TemplateIDRef, true, false, false, null, PageData.OrderID, false, false, false,false, null, false, null, null, true,false);
                }
                else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");
                }

            }

            if (stringChecked == "quote")
            {
                if (PageData.TemplateQuoteIDRef != null)
                {
                    estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, true, false, false, null, PageData.OrderID, false, false, false,false, null, false, null, null,true,false);

                }
                else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no quote template selected.");
                }
            }

            await SpinnerObj.HideAsync();
        }
        if (args.ItemData.Text == "Create Template")
        {

            await SpinnerObj.ShowAsync();
            popCont = false;
            templatedesvisible = true;

            await InvokeAsync(StateHasChanged);

            if ((!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()))
            {
                await Task.Delay(1000);
            }

            // Create Template uses the same arguments as Edit Current but with a null template id,
            // so no stored template is given.
            estimatesDesignPage.openDialog(null, true, false, false, null, PageData.OrderID, false, false, false,false, null, false, null, null,true,false);
            await SpinnerObj.HideAsync();
        }
    }

    /// <summary>
    /// Mirror of QuoteLetterItemsClick for the quote letter. It calls saveSendQuoteSign and
    /// saveSendQuote, passes false to printPrintQuality and false as the fifteenth openDialog
    /// argument.
    /// </summary>
    public async void QuoteLetterQuoteItemsClick(ClickEventArgs<QLListData> args)
    {
        if (args.ItemData.Text == "Email to Client")
        {
            saveSendQuoteSign();
        }

        if (args.ItemData.Text == "Email PDF")
        {
            saveSendQuote();
        }

        if (args.ItemData.Text == "PDF for Print")
        {
            await printPrintQuality(false);
        }

        if (args.ItemData.Text == "Preview")
        {

            await SpinnerObj.ShowAsync();
            popCont = false;
            templatedesvisible = true;

            await InvokeAsync(StateHasChanged);

            if ((!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()))
            {
                await Task.Delay(2000);
            }


            if (stringChecked == "proposal")
            {


                if (PageData.TemplateIDRef != null)
                {
                    estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, false, null, PageData.OrderID, true, false, false, true, null, false, null, null, false,false);
                }
                else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");
                }

            }

            if (stringChecked == "quote")
            {
                if (PageData.TemplateQuoteIDRef != null)
                {
                    estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, false, null, PageData.OrderID, true, false, false, true, null, false, null, null, false,false);

                }
                else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no quote template selected.");
                }
            }

            await SpinnerObj.HideAsync();

        }


        if (args.ItemData.Text == "Edit Current")
        {

            await SpinnerObj.ShowAsync();
            popCont = false;
            templatedesvisible = true;

            await InvokeAsync(StateHasChanged);

            if ((!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()))
            {
                await Task.Delay(1000);
            }

            if (stringChecked == "proposal")
            {


                if (PageData.TemplateIDRef != null)
                {
                    estimatesDesignPage.openDialog(PageData.TemplateIDRef, true, false, false, null, PageData.OrderID, false, false, false,false, null, false, null, null, false,false);
                }
                else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");
                }

            }

            if (stringChecked == "quote")
            {
                if (PageData.TemplateQuoteIDRef != null)
                {
                    estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, true, false, false, null, PageData.OrderID, false, false, false,false, null, false, null, null, false, false);

                }
                else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no quote template selected.");
                }
            }

            await SpinnerObj.HideAsync();

        }
        if (args.ItemData.Text == "Create Template")
        {

            await SpinnerObj.ShowAsync();
            popCont = false;
            templatedesvisible = true;

            await InvokeAsync(StateHasChanged);

            if ((!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()))
            {
                await Task.Delay(1000);
            }

            estimatesDesignPage.openDialog(null, true, false, false, null, PageData.OrderID, false, false, false,false, null, false, null, null, false, false);
            await SpinnerObj.HideAsync();
        }

    }
    //quote letter options code ENDS


    public async void keypressH(KeyboardEventArgs args)
    {

        // Sets avoidSaveOnEnter on Enter; nothing in this method clears it again.
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }

    public async void AssetAdditionalPageDialogCreatedAlert(Boolean args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// args is the chosen customer id, and 0 means the customer was cleared. The server is still
    /// queried for id 0, and the branches below treat 0 specially.
    /// </summary>
    public async void onRowCustomersChange(Int32 args)
    {
        await httpService.setToken();
        var job = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + args.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

        if (job != null)
        {
            // parentID follows the chosen customer only when that customer was found.
            parentID = args;

            if (job != null)
            {
                if (job.DefaultCustomerContactsID != null)
                {
                    await httpService.setToken();
                    // When the customer has a default contact, Contacts is replaced by that one
                    // contact and PageData.ContactID set to it. If the contact fetch returns null,
                    // the list ends up empty but the id is still set.
                    var customercontact = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + job.DefaultCustomerContactsID.Value.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                    Contacts.Clear();
                    if (customercontact != null)
                    {
                        MiniContact c = new MiniContact();
                        c.CustomerContactID = customercontact.ContactID;
                        c.FullName = customercontact.Fullname;
                        c.Email = customercontact.WorkEmail;
                        c.Phone = customercontact.WorkPhone;

                        Contacts.Add(c);
                    }
                    PageData.ContactID = job.DefaultCustomerContactsID;
                }
                else
                {

                    PageData.ContactID = null;
                }
                // Called even when the default contact id is null, so a customer without one also
                // resets the contact.
                customerContactChanged(job.DefaultCustomerContactsID);

                PageData.CustomerID = job.CustomerID;
                PageData.Latitude = job.BillingLatitude;
                PageData.Longitude = job.BillingLongitude;
                // The order's billing address, latitude and longitude are all copied from the
                // customer's billing fields.
                SetActivityBilling(PageData,
                job.BillingPostalName,
                     job.BillingCity,
                     job.BillingState,
                     job.BillingZipCode,
                     job.BillingCountry,
                     job.BillingAddress1,
                     job.BillingAddress2,
                     job.BillingAddress3,
                     job.BillingAddress4);

                //auto set sales rep if the setting on for users
                await httpService.setToken();
                // A sales person is set only when EnableQuoteSalesPerson is true and
                // SalesPersonFrom has a value; a null flag counts as off.
                var settings = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                if (settings.EnableQuoteSalesPerson != null)
                {
                    if (settings.EnableQuoteSalesPerson.Value == true)
                    {
                        if (settings.SalesPersonFrom != null)
                        {
                            await SetSalesPerson(PageData);
                        }
                    }
                }
            }
        }

        // Runs for every args value, including 0 and ids whose customer was not found.
        await checkCustomersChange(args);

        await httpService.setToken();
        var allowSearch = await _httpClient.GetFromJsonAsync<bool>("/GetAllowSearchAllCustomerSites", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

        // For a cleared customer without site-wide search, contacts are emptied. custContact is
        // pointed at the order's remaining Customer, or, if there is none, its related object, the
        // contact id and parentID are cleared.
        if (args == 0)
        {
            if (!allowSearch)
            {
                Contacts.Clear();

                if (PageData.Customer != null)
                {
                    if (custContact != null)
                    {

                        custContact.RelatedObject = PageData.Customer;
                    }
                }
                else
                {
                    if (custContact != null)
                    {

                        custContact.RelatedObject = null;
                    }
                    PageData.ContactID = null;
                    parentID = null;
                }
            }
        }

        // A cleared customer always loses its contact, whatever allowSearch says.
        if (args == 0)
        {
            PageData.ContactID = null;
        }
        PageData.UpdateCustSiteMailPhone();

        // Keeps the Contact object in step with ContactID before saveSubmit runs.
        if (PageData.ContactID == null)
        {
            PageData.Contact = null;
        }

        await ShowToast();
        // The save comes before the refetch, and the order fetched afterwards replaces PageData
        // wholesale, so unsaved local edits are not kept.
        await saveSubmit();

        await httpService.setToken();
        var allData = await _httpClient.GetFromJsonAsync<Orders>("/GetSpecificOrderDetails?orderID=" + PageData.OrderID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        this.PageData = allData;
        StateHasChanged();


    }

    public async void TempalatePageDialogCreatedAlert(Boolean args)
    {
        StateHasChanged();
    }

    public async void checkDefaults(Boolean args)
    {
        await httpService.setToken();
        // Any template reference on the order that is not among the templates returned by the
        // server is cleared and saved.
        var templs = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetTemplates", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

        // A null TemplateIDRef matches only a template whose TemplateID is also null, so otherwise
        // it is set to null again and saved. saveSubmit can therefore run twice, once per
        // reference.
        if (!templs.Any(x => x.TemplateID == PageData.TemplateIDRef))
        {
            PageData.TemplateIDRef = null;
            await saveSubmit();
        }
        if (!templs.Any(x => x.TemplateID == PageData.TemplateQuoteIDRef))
        {
            PageData.TemplateQuoteIDRef = null;
            await saveSubmit();
        }
    }

    //pdf code

    public async void
        emailGenerateds(string args, string subject, string email, string linkToPage)
    {

        // Sends the generated HTML by email. With a non-empty linkToPage it uses the signing email
        // with no attachment; otherwise it attaches PDFattachmentdata, which masterGenerateds set
        // earlier.
        string htmlString = args;
        string PDFattachments64 = PDFattachmentdata;
        Boolean sent = false;
        // A null email address skips sending, so sent stays false and the failure alert is shown.
        if (email != null)
        {
            if (linkToPage != null && linkToPage != "")
            {
                sent = await ProcessAlertEmailSign(subject, htmlString, email, null);
            }
            else
            {
                sent = await ProcessAlertEmail(subject, htmlString, email, PDFattachments64);
            }
        }

        // The progress dialog is closed on both outcomes; only success shows the toast.
        if (!sent)
        {
            pdfEmailAlert.closeDialog();
            AlertDialogs.openDialog("Failed to send", "Failed to send email message");
        }
        else
        {
            pdfEmailAlert.closeDialog();
            await ToastObj.ShowAsync();
        }
        StateHasChanged();
    }

    /// <summary>
    /// Callback with the generation result. "failed" and "invisible" act as markers; any other
    /// value is taken as PDF data, stored, and the chosen template's dialog opened to continue.
    /// </summary>
    public async void masterGenerateds(string args, string htmlStringOptional)
    {
        if (args != "failed" && args != "invisible")
        {
            this.PDFattachmentdata = args;

            popCont = false;
            templatedesvisible = true;

            await InvokeAsync(StateHasChanged);

            // The 2-second desktop wait is skipped when htmlStringOptional is given, as well as on
            // Android and iOS.
            if ((!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) && htmlStringOptional == null)
            {
                await Task.Delay(2000);
            }


            if (stringChecked == "proposal")
            {


                if (PageData.TemplateIDRef != null)
                {
                    // call inner box to generate pdf
                    if (htmlStringOptional != null)
                    {
                        // With htmlStringOptional, the twelfth argument becomes true and the HTML
                        // is passed as the thirteenth; otherwise these are false and null.
                        estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, null, true, htmlStringOptional, null, true, false);
                    }
                    else
                    {
                        // The fifteenth argument here is true for the proposal and false in the
                        // quote branch below, chosen by stringChecked rather than by which menu
                        // was used.
                        estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, null, false, null, null, true,false);
                    }
                }
                else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");
                }

            }

            if (stringChecked == "quote")
            {
                if (PageData.TemplateQuoteIDRef != null)
                {
                    if (htmlStringOptional != null)
                    {
                        estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, null, true, htmlStringOptional, null, false, false);
                    }
                    else
                    {
                        estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, null, false, null, null, false, false);
                    }
                }
                else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no quote template selected.");
                }
            }
        }
        else
        {
            // "failed" shows the error, hides the spinner and closes the progress dialog;
            // "invisible" only re-renders.
            if (args != "invisible")
            {
                AlertDialogs.openDialog("Email Failed", "Please try again, if the issue persists please contact us.");
                await SpinnerObj.HideAsync();
                pdfEmailAlert.closeDialog();
                await InvokeAsync(StateHasChanged);
            }

        }
        StateHasChanged();
    }

    public async void closePdfEmailAlert(Boolean arg)
    {
        pdfEmailAlert.closeDialog();
    }

    //templates
    public async void TempalateDesignPageDialogCreatedAlert(Boolean args)
    {
        StateHasChanged();
    }


    public async void AssetAdditionalDetailsPageDialogClosedAlert(Boolean args)
    {
        // Reloads the whole page from selContact so changes made in the dialog show up.
        await setDataForPage(selContact);
        StateHasChanged();
    }


    public async void TemplatePageDialogClosedAlert(Boolean args)
    {
        StateHasChanged();
    }



    public async void TemplateDesignPageDialogClosedAlert(Boolean args)
    {
        // The spinner shown here is hidden by canReopen in this file, not by this method.
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        templatedesvisible = false;

        // The template lists are emptied before loadTemplateItemsList refills them, so entries are
        // not duplicated.
        TemplateItems.Clear();

        QLData.Clear();
        QLQuoteData.Clear();

        await loadTemplateItemsList();

        // Also closes the print alert, ending any print flow that opened the designer.
        pDFPrintAlert.closeDialog();
        StateHasChanged();
    }


    public async void canReopen(bool refresht)
    {
        // On Android and iOS the spinner is hidden after a 200 ms wait; elsewhere it is hidden at
        // once. refresht is not read.
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            await Task.Delay(200);
        }
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }


}

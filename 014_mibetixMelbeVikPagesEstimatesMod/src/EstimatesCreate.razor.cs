/*
 * Handles part of the estimate-creation page: checking a company's subscription and sending a
 * storage add-on update, loading a chosen customer into the estimate, clearing inputs, opening the
 * materials and address dialogs behind a spinner, and capturing dictated speech. Server calls go
 * through the shared _httpClient. Each is preceded by httpService.setToken() and uses the same
 * JSON options, with reference preservation and a depth of 128. Speech runs through a scoped
 * native service on Android and iOS. Elsewhere it runs through JavaScript interop, which calls
 * back into the [JSInvokable] methods. Both paths refine the text through /RefineSpeechText and
 * append it to _lookupText or _materialsText, chosen by materialsSpeech.
 */
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using FluentValidation;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using static System.String;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages;

public partial class EstimatesCreate : EstimatesBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// While a company is on trial (SubscriptionStatus 0) and still within TrialEndDate plus
    /// trialInfoData.additionalLeeWay days, this returns without any request. Otherwise it builds
    /// the storage add-on update for the company's CompanyCatalog and PUTs it. Any other status
    /// always goes on to the update.
    /// </summary>
    private async Task checkSubscription(Companies company)
    {
        if (company.SubscriptionStatus == 0) //trial
        {
            // The comparison is strict. With a trial ending on the 10th and a leeway of 3, the
            // early return happens only before the 13th at the same time of day; from that moment
            // on, the update is sent.
            if ((company.TrialEndDate.AddDays(trialInfoData.additionalLeeWay) > DateTime.Now))
            {
                //trial good!
                return;
            }
        }

        UpdateStorageSubscriptionAddonData update = new UpdateStorageSubscriptionAddonData()
        {
            accountCode = company.CompanyCatalog
        };

        // UpdateSubscriptionAddonStorage returns null when no subscription comes back, so newAddon
        // can be null when the update is sent.
        update.newAddon = await UpdateSubscriptionAddonStorage();

        await httpService.setToken();
        // ReferenceHandler.Preserve makes the serializer write and expect $id/$ref metadata, so
        // the request and response formats depend on these options staying as they are.
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var ret = await _httpClient.PutAsJsonAsync("/UpdateStorageSubscriptionAddon", update, options);
        var ret2 = await ret.Content.ReadFromJsonAsync<MYSSubscription>(options);
    }


    /// <summary>
    /// Builds the storage add-on offer. It fetches the company's subscription, picks one of two
    /// add-on codes depending on the plan code, and prices it in the currency for the company's
    /// country. It sets the default quantity from the container size reported by the server. It
    /// returns null only when the subscription request yields null.
    /// </summary>
    private async Task<MYSPlanAddOn> UpdateSubscriptionAddonStorage()
    {

        await httpService.setToken();

        await httpService.setToken();

        var subResult = await _httpClient.GetFromJsonAsync<MYSSubscription>("/GetSubscriptionForCompany", new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        });

        if (subResult != null)
        {
            // ToUpperInvariant makes the suffix test case-insensitive, so a plan code ending in
            // "-an" or "-AN" both take this branch. Any other plan code takes the else branch,
            // which uses the other add-on code.
            if (subResult.Plan.PlanCode.ToUpperInvariant().EndsWith("-AN"))
            {
                var countryID = Company.CompanyCountry.CountryID;
                var currencyText = "GBP";
                float? amount;

                await httpService.setToken();
                var AddOnGrabResult = await _httpClient.GetFromJsonAsync<List<Recurly.Resources.AddOn>>("/GetAddonsList", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                // FirstOrDefault takes the first add-on whose Code matches exactly; only its first
                // tier is read below.
                var AddOnResult = AddOnGrabResult.Where(x => x.Code == "uk-mys-stor-an").FirstOrDefault();
                // Country 1 is priced in AUD, 2 in CAD and 3 in USD, all shown with "$". Country 4
                // and any other value use GBP, shown with "£", so the initial "GBP" text is always
                // replaced.
                switch (countryID)
                {
                    case 1:
                        currencyText = "$";
                        // The cast to float? binds before the multiplication, so the unit amount
                        // is converted and then scaled by 100. For example, 12.5 becomes 1250 in
                        // AmountCents.
                        amount = (float?)AddOnResult.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount * 100;
                        break;
                    case 2:
                        currencyText = "$";
                        amount = (float?)AddOnResult.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount * 100;
                        break;
                    case 3:
                        currencyText = "$";
                        amount = (float?)AddOnResult.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount * 100;
                        break;
                    case 4:
                        currencyText = "£";
                        amount = (float?)AddOnResult.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount * 100;
                        break;
                    default:
                        currencyText = "£";
                        amount = (float?)AddOnResult.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount * 100;
                        break;
                }
                await httpService.setToken();
                var x = await _httpClient.GetFromJsonAsync<long>("/getContainerSize", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                // The size returned by /getContainerSize is divided by 1000 three times, so
                // 2,500,000,000 gives 2.5.
                double inGB = x / 1000d / 1000d / 1000d;

                // Convert.ToInt32 on a double rounds to the nearest integer, with halves going to
                // the even number, so 2.5 gives 2 and 3.5 gives 4.
                return new MYSPlanAddOn() { AmountCents = amount, Currency = currencyText, AddonCode = "uk-mys-stor-an", AddonName = "Document Storage", DefaultQuantity = Convert.ToInt32(inGB) };
            }
            else
            {

                await httpService.setToken();

                var AddOnGrabResult = await _httpClient.GetFromJsonAsync<List<Recurly.Resources.AddOn>>("/GetAddonsList", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                // This branch repeats the pricing and size steps of the branch above, but looks up
                // the other add-on code and returns it in AddonCode.
                var AddOnResult = AddOnGrabResult.Where(x => x.Code == "uk-mys-stor").FirstOrDefault();
                var countryID = Company.CompanyCountry.CountryID;
                var currencyText = "GBP";
                float? amount;
                switch (countryID)
                {
                    case 1:
                        currencyText = "$";
                        amount = (float?)AddOnResult.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount * 100;
                        break;
                    case 2:
                        currencyText = "$";
                        amount = (float?)AddOnResult.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount * 100;
                        break;
                    case 3:
                        currencyText = "$";
                        amount = (float?)AddOnResult.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount * 100;
                        break;
                    case 4:
                        currencyText = "£";
                        amount = (float?)AddOnResult.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount * 100;
                        break;
                    default:
                        currencyText = "£";
                        amount = (float?)AddOnResult.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount * 100;
                        break;
                }

                await httpService.setToken();
                var x = await _httpClient.GetFromJsonAsync<long>("/getContainerSize", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                double inGB = x / 1000d / 1000d / 1000d;

                return new MYSPlanAddOn() { AmountCents = amount, Currency = currencyText, AddonCode = "uk-mys-stor", AddonName = "Document Storage", DefaultQuantity = Convert.ToInt32(inGB) };
            }
        }
        return null;
    }



    /// <summary>
    /// Polls the stream every 100 ms for as long as the caller's keepTracking variable stays true.
    /// Because keepTracking is passed by ref, the loop reads the caller's variable, so the caller
    /// ends it by setting that variable to false. Thread.Sleep blocks the thread that runs the
    /// loop.
    /// </summary>
    private void progressTracker(MemoryStream streamToTrack, ref bool keepTracking)
    {
        var lastUpdateValue = -1;
        while (keepTracking)
        {
            // The whole-number percentage is used only to tell whether progress has moved. For
            // example, position 512 of 1024 gives 50, and a redraw is requested only when that
            // number changes.
            var currentPercent = (int)Math.Round(100d * ((double)streamToTrack.Position / streamToTrack.Length));

            if (currentPercent != lastUpdateValue)
            {


                // pointerValue receives the unrounded percentage, so 300 of 1024 gives about 29.3
                // while the change check compares 29.
                double num = (double)(1f * streamToTrack.Position * 100f) / streamToTrack.Length;

                pointerValue = num;

                StateHasChanged();

            }
            lastUpdateValue = currentPercent;
            Thread.Sleep(100);
        }
    }

    /// <summary>
    /// Shows the spinner, sets Predescvis, and has the page re-render before looking up the dialog.
    /// Off Android and iOS it first waits one second. The dialog opens only if
    /// AIAIAIMaterialsPreDialog is set by then. Because the method is async void, the click handler
    /// gets nothing to await and no exception back.
    /// </summary>
    public async void SpecMaterials(MouseEventArgs args)
    {
        if (setupSpinner is not null)
        {
            await setupSpinner.ShowAsync();
        }

        Predescvis = true;

        await InvokeAsync(StateHasChanged);

        if (!OperatingSystem.IsAndroid()
    && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }

        if (AIAIAIMaterialsPreDialog != null)
            AIAIAIMaterialsPreDialog.openDialog("", "");

        if (setupSpinner is not null)
        {
            await setupSpinner.HideAsync();
        }
    }

    /// <summary>
    /// Works the same way as SpecMaterials, but sets Coredescvis and opens
    /// AIAIAIMaterialsCoreDialog.
    /// </summary>
    public async void CoreMaterials(MouseEventArgs args)
    {
        if (setupSpinner is not null)
        {
            await setupSpinner.ShowAsync();
        }

        Coredescvis = true;

        await InvokeAsync(StateHasChanged);

        if (!OperatingSystem.IsAndroid()
    && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }

        if (AIAIAIMaterialsCoreDialog != null)
            AIAIAIMaterialsCoreDialog.openDialog("", "");

        if (setupSpinner is not null)
        {
            await setupSpinner.HideAsync();
        }
    }

    /// <summary>
    /// Empties the lookup text that dictation appends to when materialsSpeech is false.
    /// </summary>
    public async void ClearText(MouseEventArgs args)
    {

        _lookupText = "";
        StateHasChanged();
    }

    /// <summary>
    /// Empties the materials text that dictation appends to when materialsSpeech is true.
    /// </summary>
    public async void ClearTextTrade(MouseEventArgs args)
    {

        _materialsText = "";
        StateHasChanged();
    }



    public async void ClearFiles(MouseEventArgs args)
    {


        // Gives inputFileId a new Guid before the selection and file name are reset by ClearClick.
        inputFileId = Guid.NewGuid();

        await ClearClick();
    }





    /// <summary>
    /// Drops the selected files and file name. It sets bClearInputFile to true, requests a render,
    /// sets it back to false and requests another render. After 200 ms it requests one more render
    /// through InvokeAsync.
    /// </summary>
    public async Task ClearClick()
    {
        selectedFilestoUpload = default;
        fileName = "";
        bClearInputFile = true;
        StateHasChanged();
        bClearInputFile = false;
        StateHasChanged();
        await Task.Delay(200);
        await InvokeAsync(StateHasChanged);
    }



    /// <summary>
    /// Loads the customer with the given id. If one is found, it sets parentID and the default
    /// contact. It copies the customer into PageData along with the billing position and billing
    /// address, and sets the salesperson when the company has that turned on. The steps from
    /// checkCustomersChange onwards run even when no customer is found.
    /// </summary>
    private async void onRowCustomersChange(int args)
    {

        await httpService.setToken();
        var customer = await _httpClient.GetFromJsonAsync<Customers>(
           "/GetCustomerById?id=" + args, new JsonSerializerOptions
           {
               PropertyNameCaseInsensitive = false,
               ReferenceHandler = ReferenceHandler.Preserve,
               MaxDepth = 128
           });

        if (customer != null)
        {
            parentID = args;

            // Contacts is cleared only when the customer has a default contact id. Without one,
            // the existing list stays and PageData.ContactID is set to null.
            if (customer != null && customer.DefaultCustomerContactsID != null)
            {
                await httpService.setToken();

                var DefaultcustomerContact = await _httpClient.GetFromJsonAsync<Customers_Contacts>(
            "/GetAllContactData?id=" + customer.DefaultCustomerContactsID.Value.ToString(), new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

                Contacts.Clear();

                if (DefaultcustomerContact is not null)
                {
                    MiniContact _contact1 = new();
                    _contact1.CustomerContactID = DefaultcustomerContact.ContactID;
                    _contact1.FullName = DefaultcustomerContact.Fullname;
                    _contact1.Email = DefaultcustomerContact.WorkEmail;
                    _contact1.Phone = DefaultcustomerContact.WorkPhone;
                    Contacts.Add(_contact1);
                }

                PageData.ContactID = customer.DefaultCustomerContactsID;
            }
            else
            { PageData.ContactID = null; }

            // This is called with the customer's default contact id, which may be null.
            customerContactChanged(customer.DefaultCustomerContactsID);

            //Set Customers Billing Address to ParentID (Customer)
            PageData.Customer = customer;
            PageData.Latitude = customer.BillingLatitude;
            PageData.Longitude = customer.BillingLongitude;
            // updateAddress is cleared before SetActivityBilling copies in the billing fields.
            PageData.updateAddress = false;
            SetActivityBilling(PageData,
            customer.BillingPostalName,
            customer.BillingCity,
            customer.BillingState,
            customer.BillingZipCode,
            customer.BillingCountry,
            customer.BillingAddress1,
            customer.BillingAddress2,
            customer.BillingAddress3,
            customer.BillingAddress4);


            // A null EnableQuoteSalesPerson and a false one both skip the salesperson step, as
            // does a null SalesPersonFrom.
            if(Company.EnableQuoteSalesPerson != null)
            {
                if (Company.EnableQuoteSalesPerson.GetValueOrDefault())
                {
                    if (Company.SalesPersonFrom != null)
                    {
                        await SetSalesPerson(PageData);
                    }
                }
            }


        }
        await checkCustomersChange(args);

        PageData.UpdateCustSiteMailPhone();

        // When no contact id is set, the contact object is cleared as well, so PageData never
        // keeps a contact without an id.
        if (PageData.ContactID is null)
            PageData.Contact = null;


        await ShowToast();
        StateHasChanged();
    }



    #region Speech
    //Speech
    public ScreenSizeJSInterop JSscreen { get; set; }

    /// <summary>
    /// Starts dictation for either the lookup text or the materials text, as chosen by
    /// _materialsSpeech. It reads the company country to pick a speech language. On Android and iOS
    /// it records through the native service and refines the result here. On other platforms it
    /// hands control to JavaScript, which later calls the [JSInvokable] methods below. Any
    /// exception on either path, including a failed request, lands in the catch and shows the
    /// browser message.
    /// </summary>
    public async void startSpeech(MouseEventArgs args, bool _materialsSpeech)
    {
        try
        {
            materialsSpeech = _materialsSpeech;

            JSscreen = new ScreenSizeJSInterop(JsRuntime);

            // The reference to this component is passed to toggleDictation, so the script can call
            // back into the methods marked [JSInvokable].
            ObjectReference = DotNetObjectReference.Create(this);

            await httpService.setToken();
            var userProfile = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            countryID = userProfile.CountryID;

            // Country 1 gives en-AU, 2 gives en-CA, 3 gives en-GB and 4 gives en-US. Any other id
            // keeps en-US.
            String language = "en-US";

            if (countryID == 1)
            {

                language = "en-AU";
            }
            else if (countryID == 2)
            {

                language = "en-CA";
            }
            else if (countryID == 3)
            {

                language = "en-GB";
            }
            else if (countryID == 4)
            {

                language = "en-US";
            }

            // startedDict is flipped here; every completion and error path below sets it back to
            // true.
            startedDict = !startedDict;



            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {

                talking = true;

                StateHasChanged();

                using (var scope = ServiceProvider.CreateScope())
                {

                    // The service returns a pair. Item2 of 1 means success with the recognised
                    // text in Item1, and -1 means failure with a message in Item1. Any other Item2
                    // only triggers a re-render, and talking stays true.
                    var retSpeech = await scope.ServiceProvider.GetService<ITextSpeechServiceInterface>().textToSpeech(language);
                    if (retSpeech is not null)
                    {
                        if (retSpeech.Item2 == 1)
                        {
                            talking = false;

                            startedDict = true;
                            if (retSpeech.Item1 != "" && retSpeech.Item1 is not null)
                            {

                                if (setupSpinner is not null)
                                {
                                    await setupSpinner.ShowAsync();
                                }

                                aiSpeechData aiToolData = new aiSpeechData();
                                aiToolData.Text = retSpeech.Item1;

                                await httpService.setToken();


                                var response6756T = await _httpClient.PostAsJsonAsync("/RefineSpeechText", aiToolData, new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                                var ret = await response6756T.Content.ReadFromJsonAsync<aiSpeechDataRet>(new JsonSerializerOptions()
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });

                                if (!materialsSpeech)
                                {
                                    // The refined text is appended after a space, so an empty
                                    // field becomes " " followed by the text.
                                    _lookupText = _lookupText + " " + ret.textret;
                                }
                                if (materialsSpeech)
                                {
                                    _materialsText = _materialsText + " " + ret.textret;
                                }



                                if (setupSpinner is not null)
                                {
                                    await setupSpinner.HideAsync();
                                }
                            }
                        }
                        else if (retSpeech.Item2 == -1)
                        {
                            talking = false;

                            startedDict = true;
                            //For android / ios

                            AlertDialogs.openDialog("Unable to record speech", retSpeech.Item1);
                        }
                    }
                    else {
                        talking = false;

                        startedDict = true;
                        //For android / ios

                        AlertDialogs.openDialog("Error", "Something went wrong, please try again.");
                    }

                    StateHasChanged();
                }
            }
            else
            {
                // On desktop the script does the recording, and results arrive later through
                // getResultFromSpeech or the other callbacks below.
                await JSscreen.toggleDictation("1", ObjectReference, language, false);
            }
            StateHasChanged();
        }
        catch (System.Exception)
        {
            AlertDialogs.openDialog("Browser not compatible", "Your browser isn't compatible with Speech recognition, please try Chrome.");
        }

    }

    /// <summary>
    /// JavaScript calls this by its method name, which [JSInvokable] uses by default, so renaming
    /// it also means changing the script. It marks recording as finished without touching the text.
    /// </summary>
    [JSInvokable]
    public async void FinishRecording()
    {
        talking = false;

        startedDict = true;
        StateHasChanged();
    }

    /// <summary>
    /// Called from the script when recording begins, to show the talking state.
    /// </summary>
    [JSInvokable]
    public async void StartRecording()
    {
        talking = true;
        StateHasChanged();
    }



    /// <summary>
    /// Ends the talking state. It shows a device message on Android and iOS and a browser message
    /// elsewhere, then hides the spinner if one was shown.
    /// </summary>
    [JSInvokable]
    public async void FailedRecording()
    {
        talking = false;

        startedDict = true;
        StateHasChanged();
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            AlertDialogs.openDialog("Device not compatible", "Your device isn't compatible with speech recognition, please try using Chrome on your Desktop PC.");
        }
        else
        {
            AlertDialogs.openDialog("Browser not compatible", "Your browser isn't compatible with Speech recognition, please try Chrome.");
        }


        if (setupSpinner is not null)
        {
            await setupSpinner.HideAsync();
        }

    }

    /// <summary>
    /// Ends the talking state and hides the spinner before telling the user that no speech was
    /// heard.
    /// </summary>
    [JSInvokable]
    public async void NothingRecording()
    {
        talking = false;

        startedDict = true;
        if (setupSpinner is not null)
        {
            await setupSpinner.HideAsync();
        }

        StateHasChanged();
        AlertDialogs.openDialog("Nothing Recorded", "No speech was heard, please try again.");
    }

    /// <summary>
    /// Receives the recognised text from the script. The spinner is shown before the empty check
    /// and hidden afterwards, so an empty or null result still shows the spinner briefly and then
    /// hides it. Only the refinement request and the append are inside the try, so a failure there
    /// shows the generic error and leaves both text fields unchanged.
    /// </summary>
    [JSInvokable]
    public async void getResultFromSpeech(string _speechtext)
    {
        if (setupSpinner is not null)
        {
            await setupSpinner.ShowAsync();
        }
        talking = false;

        startedDict = true;
        if (_speechtext != "" && _speechtext is not null)
        {
            try
            {
            aiSpeechData aiToolData = new aiSpeechData();
            aiToolData.Text = _speechtext;

            await httpService.setToken();



            var response6756T = await _httpClient.PostAsJsonAsync("/RefineSpeechText", aiToolData, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            var ret = await response6756T.Content.ReadFromJsonAsync<aiSpeechDataRet>(new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            // materialsSpeech keeps the value set by the last startSpeech call, so it decides
            // which field receives this text.
            if (!materialsSpeech)
            {
                _lookupText = _lookupText + " " + ret.textret;
            }
            if (materialsSpeech)
            {
                _materialsText = _materialsText + " " + ret.textret;
            }
            }
            catch (System.Exception)
            {
                AlertDialogs.openDialog("Error", "Something went wrong, please try again.");
            }
        }
        if (setupSpinner is not null)
        {
            await setupSpinner.HideAsync();
        }
        StateHasChanged();

    }
    #endregion





    #region Add Address Button
    /// <summary>
    /// Shows the spinner, sets showAddress, and re-renders so the address dialog can exist before
    /// it is opened. Off Android and iOS there is a one-second wait before opening. A second
    /// one-second wait runs on every platform before the spinner is hidden.
    /// </summary>
    protected async void GetCustAddressListMob(MouseEventArgs args)
    {
        if (setupSpinner is not null)
        {
            await setupSpinner.ShowAsync();
        }
        showAddress = true;

        await InvokeAsync(StateHasChanged);

        if (!OperatingSystem.IsAndroid()
&& !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }

        if (addressLookup != null)
            addressLookup.openDialog("", "");
        await Task.Delay(1000);
        if (setupSpinner is not null)
        {
            await setupSpinner.HideAsync();
        }
    }
    #endregion
}

/*
 * Uploads a browser-selected file into document storage for an order, keeps the storage
 * subscription add-on in step, and handles the page's contact, supplier and site dialogs and form
 * events. An upload first asks the server to create a document record, then streams the file to an
 * image or a document endpoint. It reports progress through pointerValue and counts finished files
 * in counti2, so that sendEmailOut runs once the last of selectedFiletoUpload completes. The
 * subscription code fetches the company, its plan and the add-on list, then builds a storage
 * add-on whose quantity is the container size in gigabytes. Each dialog opener sets a render flag
 * and re-renders before opening the dialog, and the matching close handler clears that flag.
 */
using BlazorTemplater;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System.Collections.ObjectModel;
using System.Drawing;
using Syncfusion.Blazor.RichTextEditor;
using mibetix.Global;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsAuthCore;
using static mibetix.shared.ModelsEx.HttpService;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using System.Reflection.Metadata.Ecma335;
using Microsoft.AspNetCore.Components.Web;

using Recurly.Resources;
using Recurly;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using System.Linq;
using System.Net.Http.Json;

namespace mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages;

public partial class EstimatesQuoteRequest : RequestsBase, IDisposable
{
    /// <summary>
    /// Uploads one file against the order curEst and returns true on success, or false after
    /// showing an alert and closing the loading dialog. curEst must be non-null because its OrderID
    /// is read without a check. Each server call in this method is preceded by
    /// httpService.setToken.
    /// </summary>
    public async Task<bool> readFileFullInputFile(IBrowserFile fileB, JobRequests req, int fileNum = 1, int fileCount = 1, Guid? foreignID = null, Orders curEst = null)
    {
        _ = Environment.NewLine;
        // Resets the progress value the page shows, so this file's bar starts from zero.
        pointerValue = 0;

        StateHasChanged();
        StateHasChanged();

        await Task.Delay(1000);

        Guid gid = Guid.NewGuid();
        // ext keeps the leading dot that Path.GetExtension returns, so "plan.png" gives ".png". A
        // name with no extension gives an empty string.
        string ext = Path.GetExtension(fileB.Name).ToString(); ;
        var documentID = 0;

        if (documentID != -1)
        {
            CancellationTokenSource source = new CancellationTokenSource();

            string baseEntity = "Orders";

            // The document is attached to the order, keyed by its OrderID as text, under the
            // "Orders" entity.
            string baseEntityID = curEst.OrderID.ToString();

            // The record is described by the file's name, size and extension. The container size
            // is sent as 0, the image and plan flags are false, and foreignID travels as
            // foreigncompanyGuid.
            var args = new docsCreateAndAddDocAzure
                {
                    fileSize = fileB.Size,
                    baseEntity = baseEntity,
                    baseEntityID = baseEntityID,
                    name = fileB.Name,
                    description = fileB.Name,
                    ext = ext,
                    totalContainerSize = 0,
                    isImage = false,
                    isProject = null,
                    isPlan = false,
                    foreigncompanyGuid = foreignID
                };
            var setToken5 = await httpService.setToken();
            CancellationToken createToken = new CancellationToken();
            // Preserve reference handling reads and writes $id/$ref metadata, so the server's JSON
            // must follow the same convention. The same options are rebuilt for every call in this
            // file.
            var createOptions = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
            //cid db (create doc in db)
            docsCreateAndAddDocAzureRet? result = await (await _httpClient.PostAsJsonAsync("/CreateAndAddDocumentAzureCrossDB", args, createOptions, createToken)).Content.ReadFromJsonAsync<docsCreateAndAddDocAzureRet>(createOptions);


            // did is the new document id from the server, and -1 means no record was created. A
            // null reply would throw here rather than reach the else branch.
            if (result.did != -1)
            {
                bool Upload = false;
                // The image endpoint is chosen by an ordinal, case-sensitive substring match on
                // the extension. ".png" matches, while "photo.JPG" gives ".JPG", matches none of
                // these and goes to the document endpoint.
                if (ext.Contains("jpg") || //SampleImage.jpg
                    ext.Contains("jpeg") || //SampleImage.jpeg
                    ext.Contains("png") || //SampleImage.png
                    ext.Contains("gif") || //SampleImage.gif
                    ext.Contains("bmp") || //SampleImage.bmp
                    ext.Contains("tiff") || //SampleMultipage.tif
                    ext.Contains("eps") //SampleImage.eps
                    )
                {
                    using (var MS = new MemoryStream())
                    {
                        // The read limit is 30 * 1024 * 1024 = 31,457,280 bytes. A larger file
                        // makes the browser stream throw instead of being sent in part.
                        await fileB.OpenReadStream(30 * 1024 * 1024).CopyToAsync(MS);
                        // Rewinds the buffer, because CopyToAsync leaves the position at the end
                        // and the upload would otherwise send no bytes.
                        MS.Seek(0, SeekOrigin.Begin);

                        using (var formData = new MultipartFormDataContent())
                        {
                            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
                            // Android and iOS pass 400096 rather than 40096 to
                            // ProgressableStreamContent as its buffer size.
                            int bufferSize = 40096;
                            if (isMobile)
                            {
                                bufferSize = 400096;
                            }
                            // The callback gets the bytes sent and the total. For example, 2,000
                            // of 4,000 bytes gives a percentage of 50.
                            var rq = new ProgressableStreamContent(new StreamContent(MS), bufferSize, async (sent, total) =>
                            {
                                double percentage = Convert.ToDouble(((sent * 100) / total));
                                // Only the report at 100 percent touches counti2. counti2 holds
                                // the number of files already finished, so with three selected
                                // files the first two completions raise it to 1 and 2. The third
                                // sees 2 + 1 == 3, sends the email and resets.
                                if (percentage == 100)
                                {
                                    await Task.Delay(100);
                                    pointerValue = Math.Round(percentage, 0);
                                    if ((counti2 + 1) == selectedFiletoUpload.Count() && percentage == 100)
                                    {
                                        await sendEmailOut();
                                        // The counter is reset after the email goes out, and the
                                        // increment below is skipped in this same pass.
                                        counti2 = 0;
                                    }
                                    else if (percentage == 100)
                                    {
                                        counti2++;
                                    }

                                    // InvokeAsync hands the re-render to the component's
                                    // dispatcher, since progress reports can arrive outside the
                                    // renderer's context.
                                    await InvokeAsync(StateHasChanged);
                                }
                                // Runs for every report, including the final one, so at 100
                                // percent the value is set and the page re-rendered a second time.
                                pointerValue = Math.Round(percentage, 0);
                                await InvokeAsync(StateHasChanged);
                                Console.WriteLine($"Uploading {sent}/{total}");
                            });

                            // The multipart part is named after the file, and its file name field
                            // carries did + ext + "~" + documentID + "|" + foreignID. For did 57,
                            // ".png", documentID 0 and no foreignID this is "57.png~0|", because a
                            // null Guid? concatenates as an empty string.
                            formData.Add(rq, fileB.Name, result.did + ext + "~" + documentID + "|" + foreignID);
                            var setToken2 = await httpService.setToken();

                            var options = new System.Text.Json.JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                };

                            //cid api (upload file to db)
                            source = new CancellationTokenSource();
                            // The image endpoint answers with a JSON boolean, which becomes Upload
                            // and decides the result below.
                            Upload = await (await _httpClient.PostAsync("/UploadFileToStorageCrossDb12ImageAPI", formData, source.Token)).Content.ReadFromJsonAsync<bool>(options);
                        }
                    }
                }
                else
                {
                    // Every other extension takes this branch, including an empty one. It differs
                    // from the image branch only in the endpoint it posts to.
                    using (var MS = new MemoryStream())
                    {
                        await fileB.OpenReadStream(30 * 1024 * 1024).CopyToAsync(MS);
                        MS.Seek(0, SeekOrigin.Begin);

                        using (var formData = new MultipartFormDataContent())
                        {
                            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
                            int bufferSize = 40096;
                            if (isMobile)
                            {
                                bufferSize = 400096;
                            }
                            // Progress is handled as in the image branch, sharing counti2,
                            // pointerValue and the email trigger.
                            var rq2 = new ProgressableStreamContent(new StreamContent(MS), bufferSize, async (sent, total) =>
                            {
                                double percentage = Convert.ToDouble(((sent * 100) / total));
                                if (percentage == 100)
                                {
                                    await Task.Delay(100);
                                    pointerValue = Math.Round(percentage, 0);
                                    if ((counti2 + 1) == selectedFiletoUpload.Count() && percentage == 100)
                                    {
                                        await sendEmailOut();
                                        counti2 = 0;
                                    }
                                    else if (percentage == 100)
                                    {
                                        counti2++;
                                    }
                                    await InvokeAsync(StateHasChanged);
                                }
                                pointerValue = Math.Round(percentage, 0);
                                await InvokeAsync(StateHasChanged);
                                Console.WriteLine($"Uploading {sent}/{total}");
                            });
                            formData.Add(rq2, fileB.Name, result.did + ext + "~" + documentID + "|" + foreignID);
                            var setToken4 = await httpService.setToken();

                            var options = new System.Text.Json.JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                };
                            
                            source = new CancellationTokenSource();
                            // The document endpoint also answers with a JSON boolean that sets
                            // Upload.
                            Upload = await (await _httpClient.PostAsync("/UploadFileToStorageCrossDb12DocAPI", formData, source.Token)).Content.ReadFromJsonAsync<bool>(options);
                        }
                    }
                }

                // False from either endpoint ends the method with the same alert, the loading
                // dialog closed and a false result.
                if (!Upload)
                {
                    AlertDialogs.openDialog("Upload Problem", "Failed to upload the file.");
                    LoadingDialogs.closeDialog();
                    return false;
                }
            }
            else
            {
                // Reached when the server reports did as -1, meaning the document record was not
                // created.
                AlertDialogs.openDialog("Upload Problem", "Failed to upload the file.");
                LoadingDialogs.closeDialog();
                return false;
            }

        }
        else
        {
            AlertDialogs.openDialog("Upload Problem", "Failed to upload the file.");
            LoadingDialogs.closeDialog();
            return false;
        }

        return true;

    }

    /// <summary>
    /// Skips the update while the company has subscription status 0 and its trial end plus
    /// trialInfoData.additionalLeeWay days is still in the future. For example, a trial ending on
    /// the 10th with 3 days of leeway skips until the 13th. Otherwise it sends the add-on built by
    /// UpdateSubscriptionAddonStorage for the account named by CompanyCatalog.
    /// </summary>
    private async Task checkSubscription(Companies company)
    {
        if (!(company.SubscriptionStatus == 0 && company.TrialEndDate.AddDays(trialInfoData.additionalLeeWay) > DateTime.Now))
        {
            var newVals = new UpdateStorageSubscriptionAddonData()
                {
                    accountCode = company.CompanyCatalog,
                    newAddon = await UpdateSubscriptionAddonStorage()
                };

            var setToken = await httpService.setToken();
            CancellationToken ddee = new();
            var options = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
            var response = await (await _httpClient.PutAsJsonAsync("/UpdateStorageSubscriptionAddon", newVals, options, ddee)).Content.ReadFromJsonAsync<MYSSubscription>(options);
        }
    }

    /// <summary>
    /// Builds the storage add-on for the company's current plan, or returns null when no
    /// subscription comes back. Plan codes ending in "-AN" use add-on "uk-mys-stor-an", and all
    /// others use "uk-mys-stor". Both branches price by country and size the quantity from the
    /// storage container.
    /// </summary>
    private async Task<MYSPlanAddOn?> UpdateSubscriptionAddonStorage()
    {
        var setToken2 = await httpService.setToken();
        CancellationToken cwfw = new();
        var options2 = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
        Companies company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options2, cwfw);

        var setToken = await httpService.setToken();
        CancellationToken cts = new();
        var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
        MYSSubscription response = await _httpClient.GetFromJsonAsync<MYSSubscription>("/GetSubscriptionForCompany", options, cts);

        if (response != null)
        {
            // Upper-casing first makes the check ignore case, so "pro-an" becomes "PRO-AN" and
            // takes the else branch.
            if (!response.Plan.PlanCode.ToUpperInvariant().EndsWith("-AN"))
            {



                decimal? price = null;
                float? amount = null;
                long countryID = company.CompanyCountry.CountryID;
                string currencyText = "GBP";
                var setToken4 = await httpService.setToken();
                cts = new CancellationToken();
                options = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                // FirstOrDefault yields null when the code is absent from the list, and the switch
                // below would then throw when it reads storAddon.Tiers.
                var storAddon = (await _httpClient.GetFromJsonAsync<List<Recurly.Resources.AddOn>>("/GetAddonsList", options, cts)).FirstOrDefault(x => x.Code == "uk-mys-stor");

                // Country ids 1, 2 and 3 price in AUD, CAD and USD with "$". Id 4 and every other
                // id price in GBP with "£". Only the first tier's price is read.
                switch (countryID)
                {
                    case 1:
                        currencyText = "$";
                        price = storAddon.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                        amount = (float?)price;
                        // The unit price is multiplied by 100 into AmountCents, so 4.99 becomes
                        // about 499 as a float.
                        amount = amount * 100;
                        break;
                    case 2:
                        currencyText = "$";
                        price = storAddon.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                        amount = (float?)price;
                        amount = amount * 100;
                        break;
                    case 3:
                        currencyText = "$";
                        price = storAddon.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                        amount = (float?)price;
                        amount = amount * 100;
                        break;
                    case 4:
                        currencyText = "£";
                        price = storAddon.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                        amount = (float?)price;
                        amount = amount * 100;
                        break;
                    default:
                        currencyText = "£";
                        price = storAddon.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                        amount = (float?)price;
                        amount = amount * 100;
                        break;
                }


                var setToken1 = await httpService.setToken();
                cts = new CancellationToken();
                options = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                // The container size comes back in bytes and is divided by 1000 three times into
                // decimal gigabytes, so 2,600,000,000 bytes gives 2.6.
                double docSize = (await _httpClient.GetFromJsonAsync<long>("/getContainerSize", options, cts)) / 1000d / 1000d / 1000d;
                // Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.6 GB gives
                // a quantity of 3 and 2.5 GB gives 2.
                return new MYSPlanAddOn()
                {
                    AmountCents = amount,
                    Currency = currencyText,
                    AddonCode = "uk-mys-stor",
                    AddonName = "Document Storage",
                    DefaultQuantity = Convert.ToInt32(docSize)
                };
            }
            else
            {
                var setToken3 = await httpService.setToken();
                cts = new CancellationToken();
                options = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                // The steps match the branch above but look up the "-an" add-on code.
                var storAddon = (await _httpClient.GetFromJsonAsync<List<Recurly.Resources.AddOn>>("/GetAddonsList", options, cts)).FirstOrDefault(x => x.Code == "uk-mys-stor-an");

                decimal? price = null;
                float? amount = null;
                long countryID = company.CompanyCountry.CountryID;
                string currencyText = "GBP";
                switch (countryID)
                {
                    case 1:
                        currencyText = "$";
                        price = storAddon.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "AUD").UnitAmount;
                        amount = (float?)price;
                        amount = amount * 100;
                        break;
                    case 2:
                        currencyText = "$";
                        price = storAddon.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "CAD").UnitAmount;
                        amount = (float?)price;
                        amount = amount * 100;
                        break;
                    case 3:
                        currencyText = "$";
                        price = storAddon.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "USD").UnitAmount;
                        amount = (float?)price;
                        amount = amount * 100;
                        break;
                    case 4:
                        currencyText = "£";
                        price = storAddon.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                        amount = (float?)price;
                        amount = amount * 100;
                        break;
                    default:
                        currencyText = "£";
                        price = storAddon.Tiers[0].Currencies.FirstOrDefault(x => x.Currency == "GBP").UnitAmount;
                        amount = (float?)price;
                        amount = amount * 100;
                        break;
                }

                var setToken1 = await httpService.setToken();
                cts = new CancellationToken();
                options = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                double docSize = (await _httpClient.GetFromJsonAsync<long>("/getContainerSize", options, cts)) / 1000d / 1000d / 1000d;
                return new MYSPlanAddOn()
                {
                    AmountCents = amount,
                    Currency = currencyText,
                    AddonCode = "uk-mys-stor-an",
                    AddonName = "Document Storage",
                    DefaultQuantity = Convert.ToInt32(docSize)
                };
            }
        }


        // Reached when GetSubscriptionForCompany yields no subscription. checkSubscription then
        // sends a null add-on.
        return null;
    }


    /// <summary>
    /// Clears includeTO on every quote item and re-renders. It does nothing when the grid data is
    /// null.
    /// </summary>
    public void desellectAll()
    {
        if (QuoteItemsGridData != null)
        {
            foreach (var a in QuoteItemsGridData)
            {
                a.includeTO = false;
            }

            StateHasChanged();
        }
    }

    /// <summary>
    /// Sets includeTO on every quote item, the counterpart of desellectAll, and likewise skips null
    /// grid data.
    /// </summary>
    public void sellectAll()
    {
        if (QuoteItemsGridData != null)
        {
            foreach (var a in QuoteItemsGridData)
            {
                a.includeTO = true;
            }

            StateHasChanged();
        }
    }

    /// <summary>
    /// The parameter hides the field of the same name, so the item is removed from whichever
    /// collection the caller passes.
    /// </summary>
    public async void deleteItem(QuickEstimateItemSelection selectedConts, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
    {
        QuoteItemsGridData.Remove(selectedConts);

        StateHasChanged();
    }





    /// <summary>
    /// Re-checks the customer after one is created, passing 0 when there is no page data or no
    /// CustomerID.
    /// </summary>
    public async void createdCustomer(string fieldN)
    {
        if (PageData != null)
        {
            if (PageData.CustomerID != null)
            {
                await checkCustomersChange((int)PageData.CustomerID);
            }
            else
            {
                await checkCustomersChange(0);
            }
        }
        else
        {
            await checkCustomersChange(0);
        }
    }



    /// <summary>
    /// isOpening drops further clicks while a dialog is loading, and it is cleared on both the
    /// permitted and the refused path.
    /// </summary>
    protected async void EditContactClicked(int customerID)
    {
        if (!isOpening)
        {
            isOpening = true;
            var setToken = await httpService.setToken();
            CancellationToken ct2 = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The fetched contact supplies the ContactID and Fullname that the details dialog
            // opens with.
            selectedContact = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + customerID, options, ct2);

            if (permMethods.Permission.EditSites)
            {
                // The flag lets the markup render the details dialog, and detailsDialogClosed
                // clears it again.
                canRenderContactsDetails = true;
                await InvokeAsync(StateHasChanged);

                //BUG Syncfusions
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    // Desktop browsers wait one second before openDialog is called, while Android
                    // and iOS open at once.
                    await Task.Delay(1000);
                }

                await ContactsDetailsDialog.openDialog(selectedContact.ContactID, selectedContact.Fullname);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
            }

            isOpening = false;
        }
    }

    /// <summary>
    /// Keeps the chosen plan pages and re-renders, once directly and once through the dispatcher.
    /// </summary>
    public async void selectPage(List<thumbFiles> _selectedPlans)
    {
        selectedPlans = _selectedPlans;
        StateHasChanged();

        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Only an argument of 0 opens the create-contact dialog, and every other value is ignored.
    /// </summary>
    private async void createContactCalled(int args)
    {
        if (args == 0)
        {
            openCreateCont();
        }
    }

    private async void createSiteContactCalled(int args)
    {
        if (args == 0)
        {
            openCreateSiteCont();
        }
    }

    public async void openCreateCont()
    {


        // contactClosed clears this flag when the create dialog closes.
        canRenderContactsCustCreateDetails = true;

        await InvokeAsync(StateHasChanged);

        //BUG Syncfusions
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }

        // Opens with the page's CustomerID, which may be null. The returned task is discarded, so
        // this method does not wait for the dialog.
        _ = contCreateDialog.openDialog(PageData.CustomerID);

        StateHasChanged();
    }

    public async void openCreateSiteCont()
    {

        // The site-contact dialog follows the same render-then-open order, but it opens with no
        // customer id.
        canRenderContactsSiteCreateDetails = true;
        await InvokeAsync(StateHasChanged);

        //BUG Syncfusions
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }

        _ = sitecontCreateDialog.openDialog(null);

        StateHasChanged();
    }

    // The supplier (layout panel 4), contact (5) and site (3) details dialogs this page opens are laid out by
    // the company's layouts for those panels; the customer search field loads its own options.
    public async Task setDropDowns(JobRequests d)
    {
        var options = new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        // One token call serves all three layout requests that follow.
        await httpService.setToken();
        currentCustomerCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=4", options);
        currentContactCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=5", options);
        currentSiteCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=3", options);
    }

    /// <summary>
    /// Looks up the request's address with the geocoder in the company's country (AU, CA, GB, else US); null when
    /// the lookup fails.
    /// </summary>
    protected async Task<Tuple<float?, float?>> GetCustGeocode()
    {
        try
        {
            // countryID is fetched only while it is 0, so the first successful call keeps the
            // company's country for later ones.
            if (countryID == 0)
            {
                await httpService.setToken();
                var options = new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                var result = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options);
                countryID = result.CountryID;
            }
            // Country id 4 maps to "GB", 1 to "AU" and 2 to "CA". Any other id, including 3,
            // searches "US".
            var countryToSearch = countryID == 4 ? "GB" : countryID == 1 ? "AU" : countryID == 2 ? "CA" : "US";
            var gv = new mibetix.Global.GlobalVariable();
            // Only Address1 and ZipCode go to the geocoder, along with the key from
            // GlobalVariable.
            return await gmm.GetGeocodefromAddress(gv.bingKey, countryToSearch, PageData.Address1, PageData.ZipCode);
        }
        catch (Exception)
        {
            // Any exception, such as a failed country request or a missing PageData, gives null
            // instead of coordinates.
            return null;
        }
    }

    // Send Request: the form passed validation, so the request is saved and sent to the invited suppliers.
    async void HandleValidSubmit()
    {
        await saveSubmit();
    }

    async void HandleInValidSubmit()
    {
        // Shows the error toast, and nothing is saved when validation fails.
        await ToastObjE.ShowAsync();
    }

    /// <summary>
    /// Tells the form's validation that field fieldN of PageData changed, so its messages are checked again.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            FieldIdentifier Irow = new FieldIdentifier(PageData, fieldN);
            if (Irow.FieldName != null && Irow.Model != null)
            {
                // Reporting the field change makes validators run again for that field, and the
                // state change then refreshes the shown messages.
                args.NotifyFieldChanged(Irow);
                args.NotifyValidationStateChanged();
            }
        }
    }

    // The subject box is bound to PageData.Details; each change is kept there.
    public void UserRefChanged(string args)
    {
        PageData.Details = args;
    }

    /// <summary>
    /// Only re-renders, and the dialog's result is ignored.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Both arguments are ignored, and closing just removes the contact details dialog from the
    /// render.
    /// </summary>
    public async void detailsDialogClosed(int refresh, bool b)
    {
        canRenderContactsDetails = false;
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Removes the supplier details dialog from the render, ignoring the refresh value.
    /// </summary>
    public async void detailsDialogClosedcust(int refresh)
    {
        canRenderCustomerDetails = false;
        await InvokeAsync(StateHasChanged);
    }

    public async void contactClosed(bool args)
    {
        canRenderContactsCustCreateDetails = false;
        await InvokeAsync(StateHasChanged);
    }

    public async void custClosed(bool args)
    {
        canRenderCustCreateDetails = false;
        await InvokeAsync(StateHasChanged);
    }

    private async void createCalled(int args)
    {
        // As for contacts: only an argument of 0 opens the create dialog.
        if (args == 0)
        {
            openCreateCust();
        }
    }

    /// <summary>
    /// Opens the chosen contractor's details over the request, for users who may edit suppliers.
    /// </summary>
    protected async void EditCustomerClicked(int customerID)
    {
        // isOpening is shared with EditContactClicked, so a contact dialog that is still opening
        // also blocks this one.
        if (!isOpening)
        {
            isOpening = true;
            if (permMethods.Permission.EditSuppliers)
            {
                canRenderCustomerDetails = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                // The dialog title falls back to an empty string when no Customer is loaded on the
                // page.
                await CustomersDetailsDialog.openDialog(customerID, PageData.Customer != null ? PageData.Customer.CustomerName : "");
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a supplier.");
            }
            isOpening = false;
        }
    }
}

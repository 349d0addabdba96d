/*
 * Drives an estimate's detail page, keeping the loaded `PageData` record in step with the server.
 * Callbacks from the customer and contact create dialogs copy the new record into `PageData` and
 * into the picker lists (`CustomersSuppliers`, `Contacts`). They then refresh billing fields and
 * persist through `saveSubmit`, which geocodes the address and PUTs the whole record. Dialogs open
 * in a fixed order: set a visibility flag, request a render, wait on desktop, then call
 * `openDialog` on the component reference. Template menus are built from two GET calls into
 * `QLData` and `QLQuoteData`, and template choices write back through their own PUT calls.
 */
using Blazored.LocalStorage;
using FluentValidation;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.DocDesigner.DocDesignerPages.DetailsPages;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents;
using static System.Runtime.InteropServices.JavaScript.JSType;
using System.ComponentModel.DataAnnotations;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Calendars;
using System.Drawing;
using System.Threading.Tasks;
using FluentValidation.Results;
using mibetix.shared.ModelsCore;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Maps;
using System.Linq;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Recurly;
using Microsoft.Extensions.Configuration;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesDetailsPage : EstimatesBase
    {
        /// <summary>
        /// Builds a field identifier on `PageData` for the named property and notifies the edit
        /// context, first of the field change and then of a validation-state change. Validators
        /// that listen for field changes then run for that field, and the form redraws its
        /// messages. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var fieldIdentifier = new FieldIdentifier(PageData, fieldN);
                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        /// <summary>
        /// Handles a created or chosen contact: attaches it to the order, saves, then reloads the
        /// page data for `selContact`. Any exception from the save or reload is caught, and the
        /// handler only hides the spinner, so the spinner is not left showing.
        /// </summary>
        public async void contCreated(bool refresh, Customers_Contacts contact)
        {

            try
            {

                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }

                if (contact != null)
                {
                    PageData.ContactID = contact.ContactID;
                    PageData.Contact = contact;
                }

                // Order matters: the order is stored with the new `ContactID` before
                // `setDataForPage` runs. A null contact skips the assignment but still saves and
                // reloads.
                await saveSubmit();
                await setDataForPage(selContact);


                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
            }
            catch (Exception ex)
            {
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
            }
        }

        /// <summary>
        /// Unlike `contCreated`, this handler does not save. It adds the contact to the `Contacts`
        /// picker list, attaches it to `PageData`, and may rewrite billing, leaving persistence to
        /// a later `saveSubmit`.
        /// </summary>
        public async void contCustCreated(bool refresh, Customers_Contacts contact)
        {

            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }

            try
            {


                if (contact != null)
                {
                    MiniContact newcontact = new MiniContact();
                    newcontact.CustomerContactID = contact.ContactID;
                    newcontact.FullName = contact.Fullname;
                    newcontact.Email = contact.WorkEmail;
                    newcontact.Phone = contact.WorkPhone;
                    // The picker entry takes the contact's work email and work phone, not any
                    // other address fields.
                    Contacts.Add(newcontact);
                }


                if (contact != null)
                {
                    PageData.ContactID = contact.ContactID;
                    PageData.Contact = contact;
                }

                // Billing is overwritten only when the contact has a postal name or a zip code. A
                // contact with only `Address1` filled in leaves the existing billing untouched.
                if (!string.IsNullOrEmpty(PageData.Contact.PostalName) || !string.IsNullOrEmpty(PageData.Contact.ZipCode))
                {
                    SetActivityBilling(PageData, PageData.Contact.PostalName, PageData.Contact.City, PageData.Contact.State, PageData.Contact.ZipCode, PageData.Contact.Country, PageData.Contact.Address1, PageData.Contact.Address2, PageData.Contact.Address3, PageData.Contact.Address4);
                }

                StateHasChanged();
                // Keeps the spinner up for 200 ms after the render request before hiding it.
                await Task.Delay(200);

                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }



            }
            catch (Exception ex)
            {
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
            }

        }

        /// <summary>
        /// Handles a newly created customer. It adds the customer to the customer picker, attaches
        /// it to `PageData`, replaces the contact picker with the customer's default contact when
        /// one exists, copies the customer's billing address, re-renders, then saves.
        /// </summary>
        public async void custCreated(bool refresh, Customers customer)
        {

            try
            {

                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }

                if (customer != null)
                {
                    MiniCustomer mincust = new MiniCustomer();
                    mincust.CustomerRef = customer.CustomerRef;
                    mincust.CustomerName = customer.CustomerNameFull;
                    mincust.BillingAddress1 = customer.BillingAddress1;
                    mincust.BillingEmail = customer.BillingEmail;
                    mincust.CustomerID = customer.CustomerID;
                    mincust.BillingZipCode = customer.BillingZipCode;
                    mincust.Phone = customer.Phone;
                    CustomersSuppliers.Add(mincust);
                }


                if (customer != null)
                {
                    PageData.CustomerID = customer.CustomerID;
                    PageData.Customer = customer;
                }

                if (customer != null && customer.DefaultCustomerContactsID != null)
                {

                    await httpService.setToken();
                    CancellationToken cancellationToken;
                    cancellationToken = default(CancellationToken);
                    // These serializer options recur in every request in this class. Property
                    // names match case-sensitively, and `Preserve` reads and writes `$id`/`$ref`
                    // metadata so shared or circular references survive the round trip. Nesting is
                    // allowed to 128 levels.
                    JsonSerializerOptions options = new()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // Fetches the full record of the customer's default contact by id.
                    var contdets = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + customer.DefaultCustomerContactsID.Value.ToString(), options, cancellationToken);

                    // The contact list is cleared before the null check. If the fetch returns
                    // null, the list stays empty while `ContactID` is still set to the default id
                    // below.
                    Contacts.Clear();

                    if (contdets != null)
                    {
                        MiniContact newcontact = new MiniContact();
                        newcontact.CustomerContactID = contdets.ContactID;
                        newcontact.FullName = contdets.Fullname;
                        newcontact.Email = contdets.WorkEmail;
                        newcontact.Phone = contdets.WorkPhone;
                        Contacts.Add(newcontact);
                    }
                    // Takes the id from the customer's default rather than from the fetched
                    // contact.
                    PageData.ContactID = customer.DefaultCustomerContactsID;
                }
                else
                {
                    // With no default contact, only `ContactID` is cleared. `PageData.Contact` and
                    // the `Contacts` list are left as they were.
                    PageData.ContactID = null;
                }

                SetActivityBilling(PageData, customer.BillingPostalName, customer.BillingCity, customer.BillingState, customer.BillingZipCode, customer.BillingCountry, customer.BillingAddress1, customer.BillingAddress2, customer.BillingAddress3, customer.BillingAddress4);

                StateHasChanged();

                // The save runs after the render request, so the sent record already carries the
                // new customer, contact id and billing fields.
                await saveSubmit();


                await Task.Delay(200);

                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }

            }
            catch (Exception ex)
            {

                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
            }

        }

        /// <summary>
        /// Maps order status to a CSS class. Cancelled wins over complete: with both flags true the
        /// class is "status-cancelled". When `IsCancelled` is not true and `IsComplete` is null,
        /// `progClass` keeps its previous value. Both paths return true.
        /// </summary>
        private async Task<bool> InitProgressCircle()
        {
            if (PageData != null)
            {
                if (PageData.IsCancelled == true)
                {
                    progClass = "status-cancelled";
                }
                else if (PageData.IsComplete == true)
                {
                    progClass = "status-complete";
                }
                else if (PageData.IsComplete == false)
                {
                    progClass = "status-awaiting";
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Compares the squared RGB distance with distance squared, which avoids a square root.
        /// Example: (255,0,0) and (230,20,10) give 625+400+100 = 1125, which is within 40² = 1600,
        /// so the result is true. The byte channels subtract as int, so the differences stay signed.
        /// </summary>
        bool ColorsAreClose(Color a, Color z, int distance = 40)
        {
            int r = a.R - z.R,
                g = a.G - z.G,
                b = a.B - z.B;
            // Alpha is not compared. A distance of 0 accepts only identical RGB values, and a
            // negative distance acts like its absolute value because it is squared.
            return (r * r + g * g + b * b) <= distance * distance;
        }

        /// <summary>
        /// Only the value 0 opens the customer create dialog; any other value is ignored.
        /// </summary>
        private async void createCalled(int args)
        {
            if (args == 0)
            {
                openCreateCust();
            }


        }

        /// <summary>
        /// Only the value 0 opens the contact create dialog; any other value is ignored.
        /// </summary>
        private async void createContactCalled(int args)
        {
            if (args == 0)
            {
                openCreateCont();
            }


        }

        /// <summary>
        /// The flag puts the dialog component into the markup. Blazor fills a component reference
        /// only after the render that includes it, so the render is awaited before `openDialog` is
        /// called. On desktop a further one-second wait follows; on Android and iOS there is none.
        /// </summary>
        public async void openCreateCont()
        {
            custcontactcreatedetailsvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);

            if (contCreateDialog != null)
            {
                // Passes the order's current `CustomerID`, which is null when no customer is set.
                contCreateDialog.openDialog(PageData.CustomerID);
            }

            StateHasChanged();
        }

        /// <summary>
        /// Same flag, render and wait sequence as `openCreateCont`, but it opens the customer
        /// dialog with no id.
        /// </summary>
        public async void openCreateCust()
        {
            customercreatedetailsvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);

            custCreateDialog.openDialog(null);
            StateHasChanged();
        }

        /// <summary>
        /// Same sequence as `openCreateCust`, applied to the OEM create dialog.
        /// </summary>
        public async void openCreateOEM()
        {
            oemcreatedetailsvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);

            oemCreateDialog.openDialog(null);
            StateHasChanged();
        }

        private async void onRowOEMChange(int args)
        {

        }

        /// <summary>
        /// The focus handlers from here down accept the callback and return without doing anything.
        /// </summary>
        public async void setFocusedJobTitles(bool args)
        {
        }

        public async void setFocusedRegions(bool args)
        {
        }

        public async void setFocusedStockTax(bool args)
        {
        }

        public async void setFocusedStockCat(bool args)
        {
        }



        public async void setFocusedDepartments(bool args)
        {
        }

        public async void setFocusedDefaultPhone(bool args)
        {
        }

        public async void setFocusedDefaultEmail(bool args)
        {
        }
        /// <summary>
        /// The close and create callbacks from here down only request a re-render;
        /// `diagClosedAlertNT` also closes the progress alert.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        public async void diagClosedAlertNT(bool args)
        {
            // Closes the "Generating Email" alert opened in `diagConfirmClosedSaveSendAlert`.
            pdfEmailAlert.closeDialog();
            StateHasChanged();
        }
        public async void InventoryAdditionalDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void InventoryBarCodeDetailsPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }
        public async void InventoryAdditionalDetailsPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void InventoryBarCodeDetailsPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Persists the whole `PageData` record. It first fills latitude and longitude from
        /// `GetCustGeocode`, then PUTs the record and reads a bool reply, showing the error toast
        /// when the reply is false. The method returns true even after a false reply. Exceptions
        /// propagate to the caller, and the three create callbacks catch them.
        /// </summary>
        public async Task<bool> saveSubmit()
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            Tuple<float?, float?> coords = await GetCustGeocode();

            // A null float coordinate stays null; otherwise the float widens to double. A float
            // keeps about seven significant digits, so the stored double carries the float's
            // rounding.
            PageData.Latitude = coords.Item1 != null ? coords.Item1.GetValueOrDefault() : default(double?);
            PageData.Longitude = coords.Item2 != null ? coords.Item2.GetValueOrDefault() : default(double?);

            await httpService.setToken();
            CancellationToken cancellationToken;
            cancellationToken = default(CancellationToken);
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PutAsJsonAsync("/UpdateOrderNoFormsNoCats", PageData, options, cancellationToken);
            var addresult = await response.Content.ReadFromJsonAsync<bool>(options);
            if (!addresult)
            {
                await ToastObjE.ShowAsync();
            }

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

            // Runs after every completed save, including one the server answered with false.
            addressChanged(true);

            return true;

        }

        /// <summary>
        /// Bound to the form's valid submit; it saves the record through `saveSubmit`.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await saveSubmit();
            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// The invalid submit path only writes a console line; nothing is saved.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Opens the item-type dialog with the current `_Types`, using the same flag, render and
        /// wait sequence. A second fixed one-second pause follows before the spinner hides.
        /// </summary>
        public async void editType(string args)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            renderacttype = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);

            estTypeDDDialog.openDialog(1, _Types);
            StateHasChanged();

            await Task.Delay(1000);
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        /// <summary>
        /// Loads the item types and replaces `_Types` with a new collection instead of refilling
        /// the old one. Anything still holding the old collection has to be given the new one, as
        /// `actitemTypeDialogClosed` does.
        /// </summary>
        public async Task setTypes()
        {
            await httpService.setToken();
            CancellationToken cancellationToken;
            cancellationToken = default(CancellationToken);
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var _res = await _httpClient.GetFromJsonAsync<List<Orders_Item_Types>>("/GetEstItemTypes", options, cancellationToken);
            _Types = new ObservableCollection<Orders_Item_Types>(_res);
        }

        /// <summary>
        /// Removing the flag drops the proposal review dialog from the markup on the next render.
        /// </summary>
        public async void estpropDialogClosed(bool args)
        {
            renderpropret = false;
            StateHasChanged();
        }

        /// <summary>
        /// Reloads the types, since the dialog may have changed them, and passes the new collection
        /// to the type dropdown.
        /// </summary>
        public async void actitemTypeDialogClosed(bool args)
        {
            renderacttype = false;
            await setTypes();

            assTypeDD.triggerBinding2(_Types);
        }

        /// <summary>
        /// Builds two menus, `QLData` from `/GetTemplates` and `QLQuoteData` from
        /// `/GetQuoteTemplates`. Each starts with action entries that have negative string Ids and
        /// `isTemp` false, followed by one entry per template whose Id is the TemplateID as text
        /// and `isTemp` true.
        /// </summary>
        private async Task<bool> loadTemplateItemsList()
        {
            QLData.Clear();
            await httpService.setToken();
            CancellationToken cancellationToken;
            cancellationToken = default(CancellationToken);
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var templateRes = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetTemplates", options, cancellationToken);

            // The Preview ("-1"), Email ("-6"), PDF ("-2") and Edit Current ("-3") actions appear
            // only when at least one template came back. "New Quote Document" ("-4") is added in
            // every case.
            if (templateRes != null && templateRes.Count > 0)
            {
                QLData.Add(new QLListData() { Text = "Preview", Id = "-1", isTemp = false });
                QLData.Add(new QLListData() { Text = "Email to Client", Id = "-6", isTemp = false });

                // PDF for Print is left out when `isiOS` is set or the runtime is iOS or Android.
                if(!isiOS && !OperatingSystem.IsIOS() && !OperatingSystem.IsAndroid())
                    QLData.Add(new QLListData() { Text = "PDF for Print", Id = "-2", isTemp = false });

                QLData.Add(new QLListData() { Text = "Edit Current", Id = "-3", isTemp = false });
            }

            QLData.Add(new QLListData() { Text = "New Quote Document", Id = "-4", isTemp = false });

            foreach (var template in templateRes.ToList())
            {
                // A template is marked selected when it matches either the proposal or the quote
                // reference. For example, with `TemplateIDRef` 12, `TemplateQuoteIDRef` 30 and
                // templates 12, 20 and 30, both 12 and 30 come out selected in each list.
                if (template.TemplateID == PageData.TemplateIDRef)
                {
                    QLData.Add(new QLListData() { Text = template.TemplateName, Id = template.TemplateID.ToString(), isTemp = true, Selected = true });
                }
                else if (template.TemplateID == PageData.TemplateQuoteIDRef)
                {
                    QLData.Add(new QLListData() { Text = template.TemplateName, Id = template.TemplateID.ToString(), isTemp = true, Selected = true });
                }
                else
                {
                    QLData.Add(new QLListData() { Text = template.TemplateName, Id = template.TemplateID.ToString(), isTemp = true, Selected = false });
                }
            }


            // The quote list repeats the same build as `QLData`, using the quote template
            // endpoint.
            QLQuoteData.Clear();
            await httpService.setToken();
            cancellationToken = default(CancellationToken);
            JsonSerializerOptions options2 = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var templateQuoteRes = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetQuoteTemplates", options2, cancellationToken);

            if (templateQuoteRes != null && templateQuoteRes.Count > 0)
            {
                QLQuoteData.Add(new QLListData() { Text = "Preview", Id = "-1", isTemp = false });
                QLQuoteData.Add(new QLListData() { Text = "Email to Client", Id = "-6", isTemp = false });

                if (!isiOS && !OperatingSystem.IsIOS() && !OperatingSystem.IsAndroid())
                    QLQuoteData.Add(new QLListData() { Text = "PDF for Print", Id = "-2", isTemp = false });

                QLQuoteData.Add(new QLListData() { Text = "Edit Current", Id = "-3", isTemp = false });
            }

            QLQuoteData.Add(new QLListData() { Text = "New Quote Document", Id = "-4", isTemp = false });

            foreach (var template in templateQuoteRes.ToList())
            {
                if (template.TemplateID == PageData.TemplateIDRef)
                {
                    QLQuoteData.Add(new QLListData() { Text = template.TemplateName, Id = template.TemplateID.ToString(), isTemp = true, Selected = true });
                }
                else if (template.TemplateID == PageData.TemplateQuoteIDRef)
                {
                    QLQuoteData.Add(new QLListData() { Text = template.TemplateName, Id = template.TemplateID.ToString(), isTemp = true, Selected = true });
                }
                else
                {
                    QLQuoteData.Add(new QLListData() { Text = template.TemplateName, Id = template.TemplateID.ToString(), isTemp = true, Selected = false });
                }
            }

            // On desktop the render waits 200 ms after both lists are filled.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(200);
            
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Opens the subscription dialog using the same flag, render and wait sequence as the
        /// create dialogs.
        /// </summary>
        public async void upgrade()
        {
            canshowSub = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);
            wrapSub.openDialog("", true, false);
        }

        /// <summary>
        /// Stores true under the local storage key "proAdvice", then reads it back into
        /// `proAdvice`, so the field reflects what was actually stored in the browser.
        /// </summary>
        public async void dismiss()
        {
            await localStorage.SetItemAsync<bool?>("proAdvice", true);
            proAdvice = await localStorage.GetItemAsync<bool?>("proAdvice");
            StateHasChanged();
        }

        /// <summary>
        /// Appends to `TemplateItems` without clearing it, so each call adds another full set of
        /// entries. Template entries carry the TemplateID as their Id, and the fixed actions carry
        /// no Id.
        /// </summary>
        private async Task loadTemplateItemsListOld()
        {
            TemplateItems.Add(new DropDownMenuItem() { Text = "Preview" });
            if (!isiOS && !OperatingSystem.IsIOS() && !OperatingSystem.IsAndroid())
                TemplateItems.Add(new DropDownMenuItem() { Text = "PDF for Print" });
            TemplateItems.Add(new DropDownMenuItem() { Text = "Edit Current" });
            TemplateItems.Add(new DropDownMenuItem() { Text = "Create Template" });
            await httpService.setToken();
            CancellationToken cancellationToken;
            cancellationToken = default(CancellationToken);
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var templateRes = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetTemplates", options, cancellationToken);
            foreach (var template in templateRes.ToList())
            {
                TemplateItems.Add(new DropDownMenuItem() { Text = template.TemplateName, Id = template.TemplateID.ToString() });
            }
            StateHasChanged();
        }

        /// <summary>
        /// Also appends without clearing. The review entry's label depends on the company industry,
        /// compared case-insensitively, so "Builder" gives "Review Sent Bids &amp; Proposals".
        /// `MoreItemsClick` matches on these exact texts, so the labels must be changed together.
        /// </summary>
        private async Task loadMoreList()
        {
            MoreItems.Add(new DropDownMenuItem() { Text = "Misc Data" });
            MoreItems.Add(new DropDownMenuItem() { Text = "Delete" });
            MoreItems.Add(new DropDownMenuItem() { Text = "Clone" });
            if (CompanyG.Industry.ToLower() == "builder")
            {
                MoreItems.Add(new DropDownMenuItem() { Text = "Review Sent Bids & Proposals" });
            }
            else
            {
                MoreItems.Add(new DropDownMenuItem() { Text = "Review Sent Quotes & Proposals" });
            }
            StateHasChanged();
        }

        /// <summary>
        /// Dispatches on the clicked item's text. Every branch brackets its work with
        /// `SpinnerObj2`, shown before and hidden after a fixed pause.
        /// </summary>
        public async void MoreItemsClick(MenuEventArgs args)
        {

            if (args.Item.Text == "Misc Data")
            {
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }

                additionalvisible = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    await Task.Delay(1000);

                // Hands the live `PageData` record to the misc data dialog.
                estimateAdditionalDetailsPage.openDialog(PageData);

                await Task.Delay(1000);
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }

            }
            // Repeats the industry test from `loadMoreList`, so only the review label that was
            // actually added is recognised.
            if (CompanyG.Industry.ToLower() == "builder")
            {
                if (args.Item.Text == "Review Sent Bids & Proposals")
                {
                    if (SpinnerObj2 != null)
                    {
                        await SpinnerObj2.ShowAsync();
                    }

                    renderpropret = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        await Task.Delay(1000);
                    // Without the `EditQuotes` permission the review dialog is not opened, and the
                    // "Nothing sent" alert is shown instead.
                    if (permMethods.Permission.EditQuotes)
                    {
                        await estimatesProposalReview.openDialog(PageData.OrderID);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Nothing sent", "You have not yet sent a bid or proposal for a client to review.");
                    }

                    await Task.Delay(1000);
                    if (SpinnerObj2 != null)
                    {
                        await SpinnerObj2.HideAsync();
                    }
                }
            }
            else
            {
                if (args.Item.Text == "Review Sent Quotes & Proposals")
                {
                    if (SpinnerObj2 != null)
                    {
                        await SpinnerObj2.ShowAsync();
                    }

                    renderpropret = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        await Task.Delay(1000);
                    if (permMethods.Permission.EditQuotes)
                    {
                        await estimatesProposalReview.openDialog(PageData.OrderID);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Nothing sent", "You have not yet sent a quote or proposal for a client to review.");
                    }

                    await Task.Delay(1000);
                    if (SpinnerObj2 != null)
                    {
                        await SpinnerObj2.HideAsync();
                    }
                }
            }

            if (args.Item.Text == "Delete")
            {
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }

                // The spinner is hidden after a fixed one-second pause that follows this call.
                callDelete(true, PageData.OrderID);

                await Task.Delay(1000);
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
            }

            if (args.Item.Text == "Clone")
            {
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }

                // Like Delete, the spinner is hidden after a fixed one-second pause rather than
                // when cloning reports back.
                callClone(true, PageData.OrderID);

                await Task.Delay(1000);
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
            }

        }

        /// <summary>
        /// Only clears the flag; no render is requested here.
        /// </summary>
        public async void invstageTypeDialogClosed(bool args)
        {
            renderinvstage = false;
        }

        /// <summary>
        /// Sets the proposal template when a non-empty Id is checked, so "42" becomes 42.
        /// Unchecking keeps the previous reference. All other `QLData` entries are then deselected,
        /// so at most one stays marked, and the whole record is PUT to `/updateTemplateID`. The
        /// bool reply is read but not acted on.
        /// </summary>
        public async void selTemplateChange(ChangeEventArgs<bool> args, string Id, bool isProp)
        {
            if (Id != "")
            {
                if (args.Checked == true)
                {
                    PageData.TemplateIDRef = Convert.ToInt64(Id);
                }
            }

            foreach (var val in QLData.Where(m => m.Id != Id).ToList())
            {
                val.Selected = false;
            }

            await httpService.setToken();
            CancellationToken cancellationToken;
            cancellationToken = default(CancellationToken);
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PutAsJsonAsync("/updateTemplateID", PageData, options, cancellationToken);
            var addresult = await response.Content.ReadFromJsonAsync<bool>(options);
        }

        /// <summary>
        /// Unlike `selTemplateChange`, this ignores the checked state and sets the quote template
        /// whenever the Id is non-empty. It then deselects the other `QLQuoteData` entries and
        /// persists through `setCheckbox`.
        /// </summary>
        public async void selTemplateQuoteChange(ChangeEventArgs<bool> args, string Id, bool isProp)
        {
            if (Id != "")
            {
                PageData.TemplateQuoteIDRef = Convert.ToInt64(Id);
            }

            foreach (var val in QLQuoteData.Where(m => m.Id != Id).ToList())
            {
                val.Selected = false;
            }

            await setCheckbox();

        }

        /// <summary>
        /// PUTs the whole record to `/updateTemplateQuoteID`. The bool reply is read but not acted
        /// on.
        /// </summary>
        public async Task setCheckbox()
        {

            await httpService.setToken();
            CancellationToken cancellationToken;
            cancellationToken = default(CancellationToken);
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PutAsJsonAsync("/updateTemplateQuoteID", PageData, options, cancellationToken);
            var addresult = await response.Content.ReadFromJsonAsync<bool>(options);

        }

        /// <summary>
        /// Switches the record to quote mode and tells `propChange`. The `isProp` argument is not
        /// read; the value is fixed here.
        /// </summary>
        public async void selRadioTemplateQChange(bool isProp)
        {
            PageData.IsProp = false;
            propChange(false);

        }

        /// <summary>
        /// Switches the record to proposal mode and tells `propChange`. The `isProp` argument is
        /// not read; the value is fixed here.
        /// </summary>
        public async void selRadioTemplatePChange(bool isProp)
        {
            PageData.IsProp = true;
            propChange(true);

        }


        /// <summary>
        /// On confirm, shows a progress alert, which `diagClosedAlertNT` later closes, and renders
        /// the design page. On desktop it waits two seconds first. It then opens the design page
        /// with the proposal or quote template chosen by `stringChecked`, passing the email address
        /// and signing flag. When `args` is false, nothing happens.
        /// </summary>
        public async void diagConfirmClosedSaveSendAlert(bool args, string emailadd, bool toSign, bool isDraft)
        {
            if (args)
            {

                pdfEmailAlert.openDialog("Generating Email", "Generating proposal documents, please wait...");

                popCont = false;
                templatedesvisible = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    await Task.Delay(2000);

                // The proposal and quote calls differ only in the template reference and the
                // second-to-last flag, which is true here and false for quotes.
                if (stringChecked == "proposal")
                {
                    if (PageData.TemplateIDRef != null)
                    {
                        estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, emailadd, toSign, null, null, true, false);
                    }
                    else
                    {
                        // A missing template reference shows this alert instead of opening the
                        // design page.
                        AlertDialogsNoTemplate.openDialog("Nothing selected", "There is currently no proposal template selected.");
                    }
                }

                // If `stringChecked` is neither "proposal" nor "quote", no design page opens after
                // the progress alert.
                if (stringChecked == "quote")
                {
                    if (PageData.TemplateQuoteIDRef != null)
                    {
                        estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, emailadd, toSign, null, null, false, false);
                    }
                    else
                    {
                        AlertDialogsNoTemplate.openDialog("Nothing selected", "There is currently no quote template selected.");
                    }
                }
            }
        }
    }
}

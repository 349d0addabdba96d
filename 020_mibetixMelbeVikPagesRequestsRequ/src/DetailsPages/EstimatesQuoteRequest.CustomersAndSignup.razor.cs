/*
 * Handles picking or creating a customer and contact on an estimate/quote request page, and
 * provides the signup, staging-portal and tax-code helpers that call server endpoints. When a
 * customer row is chosen, onRowCustomersChange loads the customer, rebuilds Contacts from its
 * default contact, and fills the office email/contact fields, billing address and PageData
 * customer. contCustCreated adds a newly created contact in the same way and refreshes the office
 * fields. CreateAccount checks that the email is unique and well formed, resets a staging record
 * once it is older than 14 days, and claims a free staging portal whose id it returns. Contacts,
 * currentContactID, OfficeEmailTE, OfficeContactTE, PageData and emailSent are state shared with
 * the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using BlazorTemplater;
using MatBlazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using mibetix.Global;
using mibetix.shared.ModelsCore;
using mibetix.MelbeVik.Pages.Purchasing.SupplierPages;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.Admin.Emailers;
#pragma warning disable CS8602 // Dereference of a possibly null reference.
#pragma warning disable CS8600
#pragma warning disable CS8604
#pragma warning disable BL0005

namespace mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages
{
    public partial class EstimatesQuoteRequest : RequestsBase, IDisposable
    {
        /// <summary>
        /// Sets the render flag and requests a render before custCreateDialog.openDialog is called.
        /// On platforms other than Android and iOS, a one-second pause sits between the two.
        /// </summary>
        public async void openCreateCust()
        {
            canRenderCustCreateDetails = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            custCreateDialog.openDialog();
            StateHasChanged();
        }
        /// <summary>
        /// args is the selected customer id, and -1 means no selection, which only blanks the
        /// office fields. For example, args 42 requests /GetCustomerById?id=42. Both branches end
        /// by showing the toast and re-rendering.
        /// </summary>
        private async void onRowCustomersChange(int args)
        {
            if (args != -1)
            {
                await httpService.setToken();
                // Property names must match exactly. Preserve reads $id/$ref metadata so that
                // repeated or cyclic objects in the customer graph deserialize. MaxDepth allows
                // nesting up to 128 levels.
                System.Text.Json.JsonSerializerOptions customerOptions = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                Customers customer = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + args, customerOptions);
                if (customer != null)
                {
                    parentID = args;
                    // With a default contact id, Contacts is reduced to that one contact. Contacts
                    // is cleared before the fetch result is checked, so if the fetch returns null
                    // the list ends up empty while currentContactID still holds the id.
                    if (customer != null && customer.DefaultCustomerContactsID != null)
                    {
                        //set Contact to be default:
                        await httpService.setToken();
                        System.Text.Json.JsonSerializerOptions contactOptions = new System.Text.Json.JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        Customers_Contacts contact = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + customer.DefaultCustomerContactsID.Value, contactOptions);
                        Contacts.Clear();
                        if (contact != null)
                        {
                            MiniContact newCont = new MiniContact();
                            newCont.CustomerContactID = contact.ContactID;
                            newCont.FullName = contact.Fullname;
                            newCont.Email = contact.WorkEmail;
                            newCont.Phone = contact.WorkPhone;
                            Contacts.Add(newCont);
                        }
                        currentContactID = customer.DefaultCustomerContactsID;
                    }
                    else
                    {
                        currentContactID = null;
                    }
                    OfficeEmailTE = customer.BillingEmail;
                    OfficeContactTE = customer.CustomerNameFull;
                    // Called whether or not a default contact exists, so a null id is passed when
                    // the customer has none.
                    customerContactChanged(customer.DefaultCustomerContactsID);
                    PageData.Latitude = (float?)customer.BillingLatitude;
                    PageData.Longitude = (float?)customer.BillingLongitude;
                    // The choice depends on the DefaultCustomerContacts object, not the id. A
                    // customer whose id is set but whose contact object was not included uses its
                    // own Billing* fields.
                    if (customer.DefaultCustomerContacts == null)
                    {
                        SetActivityBilling(PageData, customer.BillingPostalName, customer.BillingCity, customer.BillingState, customer.BillingZipCode, customer.BillingCountry, customer.BillingAddress1, customer.BillingAddress2, customer.BillingAddress3, customer.BillingAddress4);
                    }
                    else
                    {
                        Customers_Contacts contact = customer.DefaultCustomerContacts;
                        SetActivityBilling(PageData, contact.PostalName, contact.City, contact.State, contact.ZipCode, contact.Country, contact.Address1, contact.Address2, contact.Address3, contact.Address4);
                    }
                }
                // Set before checkCustomersChange and UpdateCustSiteMailPhone run, so both see the
                // newly loaded customer.
                PageData.CustomerID = customer?.CustomerID;
                PageData.Customer = customer;
                await checkCustomersChange(args);
                PageData.UpdateCustSiteMailPhone();
            }
            else
            {
                OfficeEmailTE = "";
                OfficeContactTE = "";
            }
            await ShowToast();
            StateHasChanged();
        }

        /// <summary>
        /// Runs after a contact has been created. The new contact is appended to Contacts, not
        /// swapped in, and becomes current. If contact is null but a current contact already
        /// exists, the office fields are still reloaded from that existing contact.
        /// </summary>
        public async void contCustCreated(bool refresh, Customers_Contacts contact)
        {
            if (contact != null)
            {
                MiniContact newCont = new MiniContact();
                newCont.CustomerContactID = contact.ContactID;
                newCont.FullName = contact.Fullname;
                newCont.Email = contact.WorkEmail;
                newCont.Phone = contact.WorkPhone;
                Contacts.Add(newCont);
            }
            if (contact != null)
            {
                currentContactID = contact.ContactID;
            }
            if (currentContactID != null)
            {
                await httpService.setToken();
                System.Text.Json.JsonSerializerOptions contactOptions = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The office email and name come from a fresh server copy of the current contact,
                // not from the contact object passed in.
                Customers_Contacts contacts = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + currentContactID.Value, contactOptions);
                OfficeEmailTE = contacts.WorkEmail;
                OfficeContactTE = contacts.Fullname;
            }
            StateHasChanged();
        }

        #region
        /// <summary>
        /// Async wrapper that delegates to testUniqueProfileD. CreateAccount uses it as its first
        /// check.
        /// </summary>
        public async Task<bool> BeUniqueEmail(string email)
        {
            return await testUniqueProfileD(email);
        }
        /// <summary>
        /// Posts the email as a JSON string to /testUniqueProfileSD and returns the boolean the
        /// server writes in the response body.
        /// </summary>
        public async Task<bool> testUniqueProfileD(string email)
        {
            System.Text.Json.JsonSerializerOptions HttpUtilsJSONOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var taxReturn = await _httpClient.PostAsJsonAsync<string>("/testUniqueProfileSD", email, HttpUtilsJSONOptions);

            return await taxReturn.Content.ReadFromJsonAsync<bool>(HttpUtilsJSONOptions);
        }

        /// <summary>
        /// Posts the literal string "test" to /precreateStaged and returns the string the server
        /// responds with.
        /// </summary>
        private async Task<string> createStaged()
        {
            System.Text.Json.JsonSerializerOptions HttpUtilsJSONOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var taxReturn = await _httpClient.PostAsJsonAsync<string>("/precreateStaged", "test", HttpUtilsJSONOptions);

            return await taxReturn.Content.ReadFromJsonAsync<string>(HttpUtilsJSONOptions);
        }



        /// <summary>
        /// Packs the arguments into a createTaxCodesDataRet and returns the server's boolean reply.
        /// </summary>
        public async Task<bool> CreateTaxCode(int? purch = null, string refs = "", int? value = 0, string valtext = "", string dnManeGuid = "")
        {
            System.Text.Json.JsonSerializerOptions HttpUtilsJSONOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            createTaxCodesDataRet calDAta = new mibetix.shared.ModelsCore.createTaxCodesDataRet()
            {
                purch = purch,
                refs = refs,
                valtext = valtext,
                value = value,
                compID = dnManeGuid.Replace("{", "").Replace("}", "").Replace("-", "")
            };


            var taxReturn = await _httpClient.PostAsJsonAsync<createTaxCodesDataRet>("/CreateTaxCodeInit", calDAta, HttpUtilsJSONOptions);

            return await taxReturn.Content.ReadFromJsonAsync<bool>(HttpUtilsJSONOptions);
        }
        /// <summary>
        /// Sends the GUID, stripped the same way as in CreateTaxCode, to
        /// /clearTemplateStockTaxcodes and returns the server's boolean.
        /// </summary>
        public async Task<bool> clearTemplateStockTaxcodes(string dnManeGuid = "")
        {

            System.Text.Json.JsonSerializerOptions HttpUtilsJSONOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            string idGuiid = dnManeGuid.Replace("{", "").Replace("}", "").Replace("-", "");

            var taxReturn = await _httpClient.PostAsJsonAsync<string>("/clearTemplateStockTaxcodes", idGuiid, HttpUtilsJSONOptions);

            return await taxReturn.Content.ReadFromJsonAsync<bool>(HttpUtilsJSONOptions);
        }
        /// <summary>
        /// The counterpart of clearTemplateStockTaxcodes. It posts the stripped GUID to
        /// /setTemplateStockTaxcodes and returns the server's boolean.
        /// </summary>
        public async Task<bool> setTemplateStockTaxcodes(string dnManeGuid = "")
        {

            System.Text.Json.JsonSerializerOptions HttpUtilsJSONOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            string idGuiid = dnManeGuid.Replace("{", "").Replace("}", "").Replace("-", "");

            var taxReturn = await _httpClient.PostAsJsonAsync<string>("/setTemplateStockTaxcodes", idGuiid, HttpUtilsJSONOptions);

            return await taxReturn.Content.ReadFromJsonAsync<bool>(HttpUtilsJSONOptions);
        }

        /// <summary>
        /// Returns the claimed staging portal id on success and null otherwise. Uniqueness is
        /// checked first, and format validity only after that.
        /// </summary>
        private async Task<Guid?> CreateAccount(SignupData signupData)
        {
            bool isValidEmail = IsValidEmail(signupData.email);

            // Attempt to create the user
            if (await BeUniqueEmail(signupData.email))
            {
                if (isValidEmail)
                {
                    try
                    {
                        // Holds the single staging record returned by /getStageTaken, so the loop
                        // runs exactly once.
                        List<toDelList> toReset = new List<toDelList>();
                        //Get Stage List
                        await httpService.setToken();
                        System.Text.Json.JsonSerializerOptions stageOptions = new System.Text.Json.JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        toDelList stageMap = await _httpClient.GetFromJsonAsync<toDelList>("/getStageTaken", stageOptions);
                        toReset.Add(stageMap);
                        foreach (toDelList todel in toReset.ToList())
                        {

                            // TimeSpan.Days counts whole days only. A record taken 14 days and 23
                            // hours ago gives 14 and is left alone; one taken 15 days ago has its
                            // stagesID sent to /setStagingPortal.
                            if ((DateTime.UtcNow - todel.takenDate).Days > 14)
                            {
                                await httpService.setToken();
                                System.Text.Json.JsonSerializerOptions jSO = new System.Text.Json.JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                };
                                var result = await _httpClient.PutAsJsonAsync<Guid>("/setStagingPortal", todel.stagesID, jSO);
                                var resultSF = await result.Content.ReadFromJsonAsync<bool>(jSO);

                            }
                        }
                        toReset.Clear();
                        await httpService.setToken();
                        System.Text.Json.JsonSerializerOptions freeOptions = new System.Text.Json.JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The GUID from /getFreeStagingPortal is sent back in string form to
                        // /setStagingPortalCreate and is also the value the method returns.
                        Guid stageID = await _httpClient.GetFromJsonAsync<Guid>("/getFreeStagingPortal", freeOptions);
                        string dbName = stageID.ToString();
                        await httpService.setToken();
                        System.Text.Json.JsonSerializerOptions options12 = new System.Text.Json.JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        var result12 = await _httpClient.PutAsJsonAsync<string>("/setStagingPortalCreate", dbName, options12);
                        var resultSF12 = await result12.Content.ReadFromJsonAsync<bool>(options12);
                        // createStaged is started without being awaited, so emailSent is set and
                        // the page re-renders without waiting for /precreateStaged.
                        createStaged();
                        emailSent = true;
                        StateHasChanged();
                        return stageID;
                    }
                    catch (Exception ex)
                    {
                        return null;
                    }
                }
                else
                {
                    // Reached when the email passed the uniqueness check but IsValidEmail returned
                    // false.
                    AlertDialogs.openDialog("Email already exists", "An account with this email address already exists.");
                    return null;
                }

            }
            else
            {
                // Reached when the server reports the email is not unique. Execution then falls
                // through to return null.
                AlertDialogs.openDialog("UserName", "Must be a unique email address");
            }
            return null;
        }
        public async Task<bool> ProcessSignUpEmail(String qrSubject, string qrBody, string emailTo)
        {
            try
            {
                EmailDetails returnObj = new EmailDetails();
                returnObj.Body = qrBody;
                returnObj.Subject = qrSubject;
                await SendEmailSignup("", "", returnObj, "no-reply@" + glob.Domain, "support@" + glob.Domain, emailTo);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Queues sendMeth.SendSignupEmailThread on the thread pool without awaiting it, passing
        /// the arguments in parameter order as one object array. It returns true as soon as the
        /// work is queued, so errors raised inside the thread are never seen here.
        /// </summary>
        private async Task<bool> SendEmailSignup(string username, string password, EmailDetails emailObject, string replyTo = null, string fromEmail = null, string toEmail = null)
        {
            // Send the email in the background.
            Task.Run(() => sendMeth.SendSignupEmailThread(new object[] { username, password, emailObject, replyTo, fromEmail, toEmail }));

            return true;
        }
        #endregion
    }
}

/*
 * Backs a Blazor quote-request page that gathers recipients and sends each one a rendered email.
 * Recipients come from four routes: a typed address, a chosen contact, a chosen customer, and a
 * random draw of nearby supplier leads. Typed, contact and customer recipients go into EmailsData,
 * while leads go into ReqEmailsData. Every change to EmailsData rebuilds PageData.EmailTo as the
 * entries' Ids joined by semicolons. OfficeEmailTE, OfficeContactTE and currentContactID are
 * shared between the customer and contact callbacks and the add methods, so they must be set
 * before the add methods run. sendEmailOut then renders one template per recipient with
 * ComponentRenderer and passes each result to ProcessSignUpEmail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using mibetix.MelbeVik.Pages.CRM;
using mibetix.Global;
using mibetix.MelbeVik.Pages.Requests.RequestsPages;
using BlazorTemplater;
using mibetix.EmailTemplatesMethods;

namespace mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages;

public partial class EstimatesQuoteRequest : RequestsBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Runs four regex passes in a fixed order: decode entities, collapse the gaps between tags,
    /// turn br into newlines, then remove the remaining tags. For example,
    /// "&lt;p&gt;Hi&lt;/p&gt;\n&lt;br/&gt;Bye" becomes "&lt;p&gt;Hi&lt;/p&gt;&lt;br/&gt;Bye", then
    /// "&lt;p&gt;Hi&lt;/p&gt;" followed by a newline and "Bye", and finally "Hi", a newline, "Bye".
    /// </summary>
    string HtmlToPlainText(string html)
    {
        // Matches "<br>", "<BR>", "<br/>" and "<br />", with at most one space and one slash, and
        // matches only all-lower or all-upper case.
        Regex ReplaceANewLine = new Regex(@"<(br|BR)\s{0,1}\/{0,1}>", RegexOptions.Multiline);
        // With Multiline, "$" matches at the end of any line, so a "<" with no closing ">" strips
        // the rest of that line.
        Regex StripHTML = new Regex(@"<[^>]*(>|$)", RegexOptions.Multiline);
        // \W covers punctuation as well as whitespace, so any run of non-word characters between
        // two tags is removed, not only blank space.
        Regex CompactWhitespace = new Regex(@"(>|$)(\W|\n|\r)+<", RegexOptions.Multiline);


        string Stripped = html;
        // Entities are decoded first, so an encoded "&lt;br&gt;" becomes a real "<br>" and is then
        // turned into a newline. That also means decoded angle brackets in ordinary text are later
        // stripped as if they were tags.
        Stripped = WebUtility.HtmlDecode(Stripped);
        // Collapsing runs before br is replaced. If the order were swapped, a newline made from a
        // <br> that is directly followed by another tag would be matched here and removed.
        Stripped = CompactWhitespace.Replace(Stripped, "><");
        Stripped = ReplaceANewLine.Replace(Stripped, Environment.NewLine);
        Stripped = StripHTML.Replace(Stripped, string.Empty);



        return Stripped;
    }

    public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// Builds a new ScreenSizeJSInterop on every call and overwrites JSscreen. Because the
        /// method is async void, a caller cannot await the scroll or catch its errors.
        /// </summary>
        public async void scrollOpen(string args)
        {

            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.scrollTop(args);

        }


    /// <summary>
    /// Sends each recipient the email for its kind. Entries in ReqEmailsData and EmailsData get a
    /// signup email if isNewAccount is set, and a new-request email otherwise. Entries in
    /// ExEmailsData get an update email. If anything throws, the spinner is hidden and the method
    /// returns false; emails already handed to ProcessSignUpEmail before the failure stay sent.
    /// True only means every render and hand-off finished without throwing.
    /// </summary>
    public async Task<bool> sendEmailOut()
    {

        try {

            // Leads are combined with the other recipients into one list so both go through the
            // same branch, with leads handled first.
            List<EmailData> all = new List<EmailData>();
            all.AddRange(ReqEmailsData);
            all.AddRange(EmailsData);

            foreach (var n in all)
            {
                // A recipient flagged as a new account gets the Registration template, built with
                // its own newDbName and without the page's estimate body or estID.
                if (n.isNewAccount)
                {
                    SignupData signupDatamb = new SignupData();

                    bool isProd1 = true;
                    isProd1 = true;



                    // FullName fills both businessName and firstName. This branch does not set
                    // lastName, while the other two branches set it to empty.
                    signupDatamb.businessName = n.FullName;

                    signupDatamb.email = n.EmailTo;
                    signupDatamb.firstName = n.FullName;


                    // A null phone becomes an empty string, so the template always receives a
                    // non-null phone.
                    if (n.phoneN == null)
                    {
                        signupDatamb.phone = "";
                    }
                    else
                    {

                        signupDatamb.phone = n.phoneN;
                    }


                    var emailBody = new ComponentRenderer<Registration>()
                        .Set(c => c.CompanyName, "unused")
                        .Set(c => c.dbName, n.newDbName)
                        .Set(c => c.signupData, signupDatamb)
                        .Set(c => c.SystemName, glob.Name)
                        .Set(c => c.StorageName, glob.StorageName)
                        .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
                        .Set(c => c.domains, glob.Domain)
                        .Set(c => c.isProd, isProd1)
                        .Set(c => c.emailType, EmailerTypesReg.SubSignup)
                        .Render();


                    // The subject is glob.Domain followed by " Quote Request". The address used
                    // here is the one copied into signupDatamb, which equals n.EmailTo.
                    ProcessSignUpEmail(glob.Domain + " Quote Request", emailBody, signupDatamb.email);
                }
                else
                {
                    bool isProd1 = true;
                    isProd1 = true;


                    SignupData signupDatamb = new SignupData();



                    signupDatamb.businessName = n.FullName;
                    signupDatamb.email = n.EmailTo;
                    signupDatamb.firstName = n.FullName;
                    signupDatamb.lastName = "";
                    if (n.phoneN == null)
                    {
                        signupDatamb.phone = "";
                    }
                    else
                    {

                        signupDatamb.phone = n.phoneN;
                    }

                    // Every recipient gets the same body text and the page-level signupData.estID,
                    // so all the emails point at one estimate.
                    signupDatamb.emailBody = PageData.EmailBody;


                    signupDatamb.estID = signupData.estID;



                    var emailBody = new ComponentRenderer<QuoteRequest>()
                        .Set(c => c.CompanyName, "unused")
                        .Set(c => c.dbName, "unused")
                        .Set(c => c.signupData, signupDatamb)
                        .Set(c => c.SystemName, glob.Name)
                        .Set(c => c.StorageName, glob.StorageName)
                        .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
                        .Set(c => c.domains, glob.Domain)
                        .Set(c => c.isProd, isProd1)
                        .Set(c => c.emailType, EmailerTypesQR.NewRequest)
                        .Render();


                    ProcessSignUpEmail(glob.Domain + " Quote Request", emailBody, n.EmailTo);
                }

            }

            // Recipients in ExEmailsData get the UpdateRequest template. Unlike the loop above,
            // they also receive PageData.Details as the title, and their subject ends in " Quote
            // Request Update".
            foreach (var n in ExEmailsData)
            {

                bool isProd1 = true;
                isProd1 = true;


                SignupData signupDatamb = new SignupData();



                signupDatamb.businessName = n.FullName;
                signupDatamb.email = n.EmailTo;
                signupDatamb.firstName = n.FullName;
                signupDatamb.lastName = "";
                if (n.phoneN == null)
                {
                    signupDatamb.phone = "";
                }
                else
                {

                    signupDatamb.phone = n.phoneN;
                }

                signupDatamb.emailBody = PageData.EmailBody;


                signupDatamb.estID = signupData.estID;


                signupDatamb.title = PageData.Details;



                var emailBody = new ComponentRenderer<QuoteRequest>()
                    .Set(c => c.CompanyName, "unused")
                    .Set(c => c.dbName, "unused")
                    .Set(c => c.signupData, signupDatamb)
                    .Set(c => c.SystemName, glob.Name)
                    .Set(c => c.StorageName, glob.StorageName)
                    .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
                    .Set(c => c.domains, glob.Domain)
                    .Set(c => c.isProd, isProd1)
                    .Set(c => c.emailType, EmailerTypesQR.UpdateRequest)
                    .Render();


                ProcessSignUpEmail(glob.Domain + " Quote Request Update", emailBody, n.EmailTo);
            }

        }
        catch (Exception ex)
        {
            
            // Hidden here so a failure does not leave the spinner showing over the page.
            await SpinnerObj.HideAsync();
            return false;
        }



        return true;
    }

    
    /// <summary>
    /// Handles the customer-created callback. The new customer is added to CustomersSuppliers so
    /// the picker can show it, then it is made the page's selected customer. Its billing email and
    /// full name are preloaded into OfficeEmailTE and OfficeContactTE, ready for addData. If
    /// customer is null, the method only re-renders.
    /// </summary>
    public async void custCreated(bool refresh, Customers customer)
    {       
        if (customer != null)
        {
        MiniCustomer mc = new MiniCustomer();
        mc.CustomerRef=customer.CustomerRef ;
        mc.CustomerName=customer.CustomerNameFull ;
        mc.BillingAddress1=customer.BillingAddress1 ;
        mc.BillingEmail=customer.BillingEmail ;
        mc.CustomerID=customer.CustomerID ;
        mc.BillingZipCode=customer.BillingZipCode ;
        mc.Phone=customer.Phone ;
        CustomersSuppliers.Add(mc);
        }



        if (customer != null)
        {
            PageData.CustomerID = customer.CustomerID;
            PageData.Customer = customer;


            //adding office email to the email box
            OfficeEmailTE = customer.BillingEmail;

            OfficeContactTE=customer.CustomerNameFull;

        }


        StateHasChanged();
    }




        /// <summary>
        /// Holds the address waiting to be added. addDataC, addDataS and OnDelete clear it after a
        /// change; addData leaves it as it is.
        /// </summary>
        private string OfficeEmailTE { get; set; }
        private string OfficeContactTE { get; set; }


    //radius lookup
    
        public async Task<bool> lookUpDiscovery(bool args)
        {

            // If args is true, the method needs a non-empty Address1 plus both coordinates, then
            // adds up to five leads drawn at random. If any of these is missing, a dialog is shown
            // instead. If args is false, every lead recipient is removed. Each path returns true.
            // Turning the option on again appends another draw without removing the earlier one.
            if (args)
            {

                if (currentOrder.Address1 != null && currentOrder.Address1 != "")
                {
                // An address without a latitude or longitude drops through to the same "No
                // Address" dialog below as a missing address.
                if (currentOrder.Latitude != null)
                {
                    if (currentOrder.Longitude != null)
                    {
                        radiusLeadsData rldata = new radiusLeadsData();
                        rldata.latitude = currentOrder.Latitude.Value;
                        rldata.longitude= currentOrder.Longitude.Value;
                        rldata.groupcatIDS=selectVals;

                        await httpService.setToken();
                        CancellationToken cancellationToken = default(CancellationToken);
                        // ReferenceHandler.Preserve reads and writes $id/$ref metadata, so the
                        // server's JSON for this call must use the same scheme.
                        JsonSerializerOptions options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128
                        };

                        var responsepath = await _httpClient.PostAsJsonAsync("/GetRadiusLeads", rldata, options, cancellationToken);
                        

                        List<ContractorLeads> response1 = await responsepath.Content.ReadFromJsonAsync<List<ContractorLeads>>(options, default(CancellationToken));

                        // Sorting by fresh GUIDs shuffles the list, and Take(5) keeps at most
                        // five. For example, 12 leads give a random 5, while 3 leads give all 3.
                        foreach(var n in response1.OrderBy(n=> Guid.NewGuid()).Take(5))
                        {
                            // A lead's email serves as its Id, Text and EmailTo, and isLead
                            // together with leadID links the entry back to the lead record.
                            ReqEmailsData.Add(new EmailData(){
                                Id = n.Email,
                                Text = n.Email,
                                EmailTo = n.Email,
                                FullName = n.CompanyName,
                                phoneN = n.WorkPhone,
                                isLead = true,
                                leadID = n.ContractorLeadID
                            });            
                        }


                        StateHasChanged();
                        return true;
                    }
                }

                            AlertDialogs.openDialog("No Address", "Your estimate must have a valid address to proceed.");

                } else {

                            AlertDialogs.openDialog("No Address", "Your estimate must have a valid address to proceed.");

                }
                
                
            }
            else
            {
                // Switching discovery off removes every entry in ReqEmailsData, including leads
                // from earlier lookups.
                ReqEmailsData.Clear();
                
            }
            return true;
        }


    /// <summary>
    /// Handler for the discovery switch; it forwards the new checked state to lookUpDiscovery.
    /// </summary>
    private async void dicchange(ChangeEventArgs<bool> args)
    {

        await lookUpDiscovery(args.Checked);
        
    }

    private async void DiscoverInfo()
    {
        AlertDialogs.openDialog("Discover Suppliers", "When enabled the system will invite the top 5 suppliers that are located close to the work site. They may or may not choose to repsond to your quote request.");

    }




    /// <summary>
    /// Removes the first entry whose Id matches, then rebuilds PageData.EmailTo. For example, Ids
    /// a, b and c become "a;c" once b is deleted. If the list becomes empty, EmailTo is set to
    /// empty, but the office fields are left alone and no re-render is requested.
    /// </summary>
    private async void OnDelete( EmailData listDataMode )
    {
        EmailsData.RemoveAt(EmailsData.ToList().FindIndex(e => e.Id == listDataMode.Id));

        if (EmailsData.Count() > 0)
        {
            var vc = EmailsData.ToArray();
            string estbc = "";




            // Joins the Ids with ";" and no separator after the last one, the same result as
            // string.Join.
            for (var cde = 0; cde < vc.Count(); cde++)
            {
                if (cde == 0)
                {
                    estbc = vc[cde].Id;
                }
                else
                {
                    estbc = estbc + ";" + vc[cde].Id;
                }
            }


            PageData.EmailTo = estbc;
            OfficeEmailTE = "";
            OfficeContactTE = "";
            StateHasChanged();
        }
        else
        {

            PageData.EmailTo = "";
        }
    }


    

 

        private bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }


        }




         /// <summary>
         /// Applies exactly the same parse-and-compare test as IsValidEmail.
         /// </summary>
         private bool IsValidEmailDom(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
               
                
                return addr.Address == email;
            }
            catch
            {
                return false;
            }


        }



     /// <summary>
     /// Opening the scope panel collapses the others. invExp may be null, but itemExp must already
     /// exist.
     /// </summary>
     private async void scopeExpCh()
        {
            if (invExp != null)
            {  
                invExp.Expanded = false;
            }
            itemExp.Expanded = false;
        }

    /// <summary>
    /// Opening the item panel collapses the scope panel and, if it exists, the invoice panel.
    /// </summary>
    private async void itemExpCh()
        {
             if (invExp != null)
            {  
            invExp.Expanded = false;
             }
            scopeExp.Expanded = false;
        }


    private async void ddex()
        {

        }

    /// <summary>
    /// Opening this panel turns on AutoPopulateSearch in the customer selector (if there is one)
    /// and collapses the scope and item panels.
    /// </summary>
    private async void invExpCh()
        {
            if (customerSelection != null)
            {
                customerSelection.AutoPopulateSearch = true;
            }
            
            scopeExp.Expanded = false;
            itemExp.Expanded = false;
        }

    
    
    /// <summary>
    /// Marks step one as done and moves to tab index 1; next2 and next3 do the same for indexes 2
    /// and 3.
    /// </summary>
    private async void next1()
    {
        step1 = true;
        await QRtab.SelectAsync(1);
    }

     private async void next2()
    {
        step2 = true;
        await QRtab.SelectAsync(2);
    }

     private async void next3()
    {
        step3 = true;
        await QRtab.SelectAsync(3);
    }




        /// <summary>
        /// Adds OfficeEmailTE as a recipient when it is non-empty, valid and not already used.
        /// "Already used" is an exact, case-sensitive match against EmailsData and
        /// PageData.JobRequests_Rec. A duplicate shows ToastObjEmA and an invalid address shows
        /// ToastObjEm. In both the added and rejected cases, PageData.EmailTo is rebuilt
        /// afterwards.
        /// </summary>
        private async void addData()
        {
             bool alreadyThere = false;
            foreach(var n in EmailsData)
            {
                if (n.EmailTo == OfficeEmailTE)
                {
                    alreadyThere = true;
                }
            }

            foreach(var n in PageData.JobRequests_Rec)
            {
                if (OfficeEmailTE == n.EmailTo)
                {
                    alreadyThere = true;
                }
            }


            if (OfficeEmailTE != null && OfficeEmailTE != "" && IsValidEmailDom(OfficeEmailTE) && alreadyThere == false) {



            // Applies when a customer is chosen but no contact is. The customer is loaded, and the
            // typed address is saved as the customer's billing email if that field is empty.
            if (PageData.CustomerID != null && currentContactID == null)
            {

                await httpService.setToken();
                CancellationToken cancellationToken = default(CancellationToken);
                        JsonSerializerOptions options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128
                        };
                var selectedItem = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + PageData.CustomerID.ToString(), options, cancellationToken);



                // The bool returned by the update is read but not checked, so the recipient is
                // added whatever the server answers.
                if (selectedItem.BillingEmail == null || selectedItem.BillingEmail == "")
                {
                    selectedItem.BillingEmail = OfficeEmailTE;
                    await httpService.setToken();
                    cancellationToken = default(CancellationToken);
                        options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128
                        };

                    var responsepath = await _httpClient.PutAsJsonAsync("/UpdateCustomer", selectedItem, options, cancellationToken);

                    var response1 = await responsepath.Content.ReadFromJsonAsync<bool>(options, default(CancellationToken));


                }

                

                if (selectedItem != null)
                {
                    EmailsData.Add(new EmailData()
                    {
                        Id = OfficeEmailTE,
                        Text = OfficeEmailTE,
                        CustomerID = PageData.CustomerID,
                        EmailTo = OfficeEmailTE,
                        ContactID = null,
                        FullName = OfficeContactTE,
                        phoneN = selectedItem.Phone
                    });

                }
            }
            else if (PageData.CustomerID != null)
            {

                // Applies when both a customer and a contact are chosen. currentContactID is
                // non-null here because the branch above took the null case. An empty WorkEmail on
                // the contact is filled with the typed address.
                await httpService.setToken();
                CancellationToken cancellationToken = default(CancellationToken);
                        JsonSerializerOptions options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128
                        };
                var selectedItem = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + currentContactID.Value.ToString(), options, cancellationToken);



                if (selectedItem.WorkEmail == null || selectedItem.WorkEmail == "")
                {
                    selectedItem.WorkEmail = OfficeEmailTE;
                    await httpService.setToken();
                    cancellationToken = default(CancellationToken);
                        options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128
                        };

                    var responsepath = await _httpClient.PutAsJsonAsync("/UpdateContact", selectedItem, options, cancellationToken);

                    var response1 = await responsepath.Content.ReadFromJsonAsync<bool>(options, default(CancellationToken));


                }


                if (selectedItem != null)
                {
                    EmailsData.Add(new EmailData()
                    {
                        Id = OfficeEmailTE,
                        Text = OfficeEmailTE,
                        CustomerID = PageData.CustomerID,
                        EmailTo = OfficeEmailTE,
                        ContactID = currentContactID,
                        FullName = OfficeContactTE,
                        phoneN = selectedItem.WorkPhone
                    });

                }
            }
            else
            {
                // With no customer chosen, the entry carries only the address and name: no
                // CustomerID, ContactID or phone.
                EmailsData.Add(new EmailData()
                {
                    Id = OfficeEmailTE,
                    Text = OfficeEmailTE,
                    EmailTo = OfficeEmailTE,
                    FullName = OfficeContactTE,
                    
                });
            }

            
            }
            else if (alreadyThere)
            {
            await ToastObjEmA.ShowAsync();  
            }else{
            await ToastObjEm.ShowAsync();
            }


            // Rebuilds PageData.EmailTo from the Ids. For example, Ids "a" and "b" give "a;b".
            if (EmailsData.Count() > 0)
            {
                var vc = EmailsData.ToArray();
                string estbc = "";




                for (var cde = 0; cde < vc.Count(); cde++)
                {
                    if (cde == 0)
                    {
                        estbc = vc[cde].Id;
                    }
                    else
                    {
                        estbc = estbc + ";" + vc[cde].Id;
                    }
                }


                PageData.EmailTo = estbc;


                StateHasChanged();
            }

        }

        /// <summary>
        /// Adds the chosen contact's WorkEmail as a recipient when it is non-empty and valid, and
        /// shows ToastObjEm otherwise. Unlike addData, this method does not check for duplicates.
        /// The entry's Id is taken from OfficeEmailTE, and PageData.EmailTo is built from Ids. If
        /// no contact is chosen, nothing happens.
        /// </summary>
        private async void addDataC()
        {
            

            if (currentContactID != null )
            {

                await httpService.setToken();
                CancellationToken cancellationToken = default(CancellationToken);
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128
                };
                var selectedItem = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + currentContactID.ToString(), options, cancellationToken);



                if (selectedItem != null && selectedItem.WorkEmail != "" && IsValidEmail(selectedItem.WorkEmail) )
                {

                    // The two additions differ only in whether PageData.CustomerID is copied into
                    // the entry.
                    if (PageData.CustomerID != null)
                    {
                        EmailsData.Add(new EmailData()
                        {
                            Id = OfficeEmailTE,
                            Text = selectedItem.WorkEmail,

                            CustomerID = PageData.CustomerID,
                            EmailTo = selectedItem.WorkEmail,
                            ContactID = selectedItem.ContactID,
                            FullName = selectedItem.Fullname
                        });
                    }
                    else
                    {
                        EmailsData.Add(new EmailData()
                        {
                            Id = OfficeEmailTE,
                            Text = selectedItem.WorkEmail,
                            CustomerID = null,
                            EmailTo = selectedItem.WorkEmail,
                            ContactID = selectedItem.ContactID,
                            FullName = selectedItem.Fullname
                        });
                    }
                }
                else
                {
                    await ToastObjEm.ShowAsync();
                }

                if (EmailsData.Count() > 0)
                {
                    var vc = EmailsData.ToArray();
                    string estbc = "";




                    for (var cde = 0; cde < vc.Count(); cde++)
                    {
                        if (cde == 0)
                        {
                            estbc = vc[cde].Id;
                        }
                        else
                        {
                            estbc = estbc + ";" + vc[cde].Id;
                        }
                    }


                    PageData.EmailTo = estbc;


                    // Clearing OfficeEmailTE after adding means the next typed address starts
                    // empty.
                    OfficeEmailTE = "";

                    StateHasChanged();
                }

            }

        }



        /// <summary>
        /// Runs only when a contact is chosen, yet it loads and adds the customer
        /// (PageData.CustomerID) using its billing email and full name. An empty or invalid billing
        /// email shows ToastObjEm instead.
        /// </summary>
        private async void addDataS()
        {
           
            if (currentContactID != null )
            {

                await httpService.setToken();
                CancellationToken cancellationToken = default(CancellationToken);
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128
                };
                var selectedItem = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + PageData.CustomerID, options, cancellationToken);



                if (selectedItem != null && selectedItem.BillingEmail != "" && IsValidEmail(selectedItem.BillingEmail) )
                {

                    if (PageData.CustomerID != null)
                    {

                        EmailsData.Add(new EmailData()
                        {
                            Id = OfficeEmailTE,
                            Text = selectedItem.BillingEmail,
                            CustomerID = PageData.CustomerID,
                            EmailTo = selectedItem.BillingEmail,
                            ContactID = null,

                            FullName = selectedItem.CustomerNameFull,
                            
                        });
                    }
                    else
                    {
                        EmailsData.Add(new EmailData()
                        {
                            Id = OfficeEmailTE,
                            Text = selectedItem.BillingEmail,
                            CustomerID = null,
                            EmailTo = selectedItem.BillingEmail,
                            ContactID = null,

                            FullName = selectedItem.CustomerNameFull,

                        });
                    }
                }
                else
                {
                    await ToastObjEm.ShowAsync();
                }

                if (EmailsData.Count() > 0)
                {
                    var vc = EmailsData.ToArray();
                    string estbc = "";




                    for (var cde = 0; cde < vc.Count(); cde++)
                    {
                        if (cde == 0)
                        {
                            estbc = vc[cde].Id;
                        }
                        else
                        {
                            estbc = estbc + ";" + vc[cde].Id;
                        }
                    }


                    PageData.EmailTo = estbc;


                    OfficeEmailTE = "";
                    StateHasChanged();
                }

            }

        }




        /// <summary>
        /// Loads the search-all-sites setting, then passes args on as custContact.RelatedObject.
        /// Both branches assign the same value, so positive, zero and negative args all reach
        /// custContact when it exists. Always returns true.
        /// </summary>
        private async Task<bool> checkCustomersChange(int args)
        {

             await httpService.setToken();
                CancellationToken cancellationToken = default(CancellationToken);
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128
                };
            var allowSA = await _httpClient.GetFromJsonAsync<bool>("/GetAllowSearchAllCustomerSites", options, cancellationToken);

            if (args > 0)
            {
                if (custContact != null)
                {
                    custContact.RelatedObject = args;
                }
            }
            else{
                if (custContact != null)
                {
                    custContact.RelatedObject = args;
                }
            }
             



            return true;
        }



        /// <summary>
        /// Null means no contact is chosen. This value picks the branch in addData and gates
        /// addDataC and addDataS.
        /// </summary>
        public int? currentContactID { get; set; }

    }

/*
 * Sends a quote request to every chosen recipient and returns the saved request, or null on
 * failure or when the page has no recipients. For each recipient it finds or creates a customer
 * and a contact, then finds or creates a separate company account keyed by a GUID. A new account
 * also gets tax codes and group categories. It then creates or updates an order and a request
 * record in that account, copies selected plan pages, plan objects and chosen files into it, and
 * finally sends the emails. It reads shared page state throughout, mainly PageData,
 * QuoteItemsGridData, currentOrder, selectedPlans and selectedFiletoUpload, and the loop steps
 * must run in the order shown because each one uses the GUID, customer or order found earlier.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Notifications;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages
{
    [Route("/Requests/RequestsPages/EstimatesQuoteRequest")]
    public partial class EstimatesQuoteRequest : RequestsBase, IDisposable, IAsyncDisposable
    {
        public async Task<JobRequests?> saveSubmit()
        {
            try
            {
                // ExEmailsData is rebuilt below from PageData on updates, so it is emptied first;
                // otherwise each repeated save would append the existing recipients again and
                // process them twice.
                ExEmailsData.Clear();
                await SpinnerObj.ShowAsync();
                // resultjr ends up holding the request returned for the last recipient processed,
                // and that is what the method returns.
                JobRequests resultjr = null;
                // Set to true after the first recipient's request comes back, which switches later
                // create calls to isFirst = false.
                bool reqcreated = false;
                // One options object is shared by every HTTP call below: property names match
                // case-sensitively, object references are kept through JSON reference metadata so
                // shared or cyclic entities round-trip, and nesting may go up to 128 levels.
                JsonSerializerOptions jsonOptions = new JsonSerializerOptions();
                jsonOptions.PropertyNameCaseInsensitive = false;
                jsonOptions.ReferenceHandler = ReferenceHandler.Preserve;
                jsonOptions.MaxDepth = 128;
                List<EmailData> emailsList = new List<EmailData>();


                // Recipients are merged from two page lists into one working list that the loop
                // walks.
                emailsList.AddRange(EmailsData);
                emailsList.AddRange(ReqEmailsData);

                // On an update the recipients already stored on PageData.JobRequests_Rec are
                // turned into EmailData entries flagged isUpdate and added too, so they are
                // processed along with any new ones.
                if (isUpdate == true)
                {
                    foreach (var curEM in PageData.JobRequests_Rec)
                    {
                        EmailData newem = new EmailData();
                        newem.ContactID = curEM.ContactID;
                        newem.CustomerID = curEM.CustomerID;
                        newem.EmailTo = curEM.EmailTo;
                        newem.FullName = curEM.FullName;
                        newem.RecID = curEM.RecID;
                        newem.Id = curEM.EmailTo;
                        newem.isLead = false;
                        newem.Text = curEM.EmailTo;
                        newem.isUpdate = true;
                        ExEmailsData.Add(newem);
                    }
                    emailsList.AddRange(ExEmailsData);
                }
                else
                {
                    // Only a new request is refused when there is nobody to send to; an update can
                    // go ahead with just the stored recipients.
                    if (emailsList.Count == 0)
                    {
                        AlertDialogs.openDialog("Warning", "Please add recipients using the 'ADD TO INVITE LIST' first.");
                        await SpinnerObj.HideAsync();
                        return null;
                    }
                }

                // ToList iterates over a snapshot, so the loop never enumerates the list it is
                // walking while the recipient entries are being changed.
                foreach (var em in emailsList.ToList())
                {
                    // jobrec is the per-recipient request record; its CustomerID may be replaced
                    // below once the customer in this company is known.
                    JobRequests_Rec jobrec = new JobRequests_Rec();
                    jobrec.EmailTo = em.EmailTo;
                    jobrec.ContactID = em.ContactID;
                    jobrec.CustomerID = em.CustomerID;
                    jobrec.FullName = em.FullName;
                    // currentQRguid identifies the recipient's own company account; every
                    // cross-account call later in the loop is keyed by it.
                    Guid? currentQRguid = null;
                    Customers cust = null;

                    // A recipient with a CustomerID is looked up by id. Otherwise it is looked up
                    // by email, and when that finds nobody a quick customer template is created,
                    // filled with the recipient's name and email, marked as neither customer nor
                    // site, and saved together with its groups.
                    if (em.CustomerID != null)
                    {
                        await httpService.setToken();
                        cust = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + em.CustomerID.ToString(), jsonOptions);
                    }
                    else
                    {
                        await httpService.setToken();
                        cust = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerByEmail?email=" + jobrec.EmailTo, jsonOptions);
                        if (cust == null)
                        {
                            quickCustomerData args = new quickCustomerData();
                            args.parentID = null;
                            args.profileData = profileData;
                            await httpService.setToken();
                            var temp = await (await _httpClient.PostAsJsonAsync("/CreateCustomerQuick", args, jsonOptions)).Content.ReadFromJsonAsync<Customers>(jsonOptions);
                            temp.CustomerName = em.FullName;
                            temp.BillingEmail = em.EmailTo;
                            temp.IsCustomer = false;
                            temp.IsSite = false;
                            await httpService.setToken();
                            cust = await (await _httpClient.PostAsJsonAsync("/CreateCustomerPlusGroups", temp, jsonOptions)).Content.ReadFromJsonAsync<Customers>(jsonOptions);
                        }
                    }
                    // An existing contact is fetched only when the recipient carries a CustomerID;
                    // in every other case a new contact is built below.
                    Customers_Contacts cont = null;
                    if (em.CustomerID != null)
                    {
                        await httpService.setToken();
                        cont = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetContactByIdAsync?id=" + em.CustomerID.ToString(), jsonOptions);
                    }
                    if (cont == null)
                    {
                        // A blank contact is obtained from the server, then filled in and saved
                        // through a second call.
                        createNewContactsData args = new createNewContactsData() { parentID = parentID, profileData = profileData };
                        await httpService.setToken();
                        Customers_Contacts contT = await (await _httpClient.PostAsJsonAsync("/CreateNewContact", args, jsonOptions)).Content.ReadFromJsonAsync<Customers_Contacts>(jsonOptions);
                        // The full name is split on single spaces: "First Middle Last" gives
                        // Firstname "First" and Surname "Middle", and any further words are not
                        // stored.
                        var firstname = em.FullName.Split(" ").FirstOrDefault();
                        if (firstname != null)
                            contT.Firstname = firstname;
                        if (em.FullName.Split(" ").Count() > 1)
                        {
                            var surname = em.FullName.Split(" ")[1];
                            if (surname != null)
                                contT.Surname = surname;
                        }
                        // The new contact is attached to the customer resolved above, so cust must
                        // be non-null at this point.
                        contT.CustomerID = cust.CustomerID;

                        await httpService.setToken();
                        cont = await (await _httpClient.PostAsJsonAsync("/CreateContact", contT, jsonOptions)).Content.ReadFromJsonAsync<Customers_Contacts>(jsonOptions);
                    }

                    // If the recipient's email belongs to a user with a company, that company is
                    // reused and its CompanyCatalog becomes the account GUID instead of creating a
                    // new account.
                    await httpService.setToken();
                    var user = await _httpClient.GetFromJsonAsync<ProfileData>("/GetUserByEmail?Email=" + em.EmailTo, jsonOptions);
                    Companies comp = null;
                    if (user != null)
                    {
                        if (user.ProfileCompanyID != null)
                        {
                            await httpService.setToken();
                            comp = await _httpClient.GetFromJsonAsync<Companies>("/GetCompanyFromProfileDataCompID?companyID=" + (long)user.ProfileCompanyID, jsonOptions);
                        }

                    }
                    // No company exists, so CreateAccount is called to produce the GUID. The
                    // signup data comes from the customer when one was found, from the contact's
                    // customer when only a contact exists, and from the raw recipient entry
                    // otherwise.
                    if (comp == null)
                    {
                        if (cust != null)
                        {
                            SignupData signupData = new SignupData();
                            signupData.businessName = cust.CustomerNameFull;
                            signupData.email = cust.BillingEmail;
                            signupData.firstName = cust.CustomerNameFull;
                            signupData.phone = cust.Phone;
                            signupData.catGroupsID = new List<int>();
                            // Only the branch built from a customer copies its group ids; the
                            // contact branch sets none and the fallback branch passes an empty
                            // list.
                            foreach (var groups in cust.Customers_Groups)
                            {
                                signupData.catGroupsID.Add(groups.GroupID);
                            }
                            signupData.isLead = em.isLead;
                            currentQRguid = await CreateAccount(signupData);
                        }
                        else if (cust == null && cont != null)
                        {
                            SignupData signupDataT = new SignupData();
                            await httpService.setToken();
                            var contC = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + cont.CustomerID, jsonOptions);
                            signupDataT.businessName = contC.CustomerNameFull;
                            signupDataT.email = contC.BillingEmail;
                            signupDataT.firstName = contC.CustomerNameFull;
                            signupDataT.phone = contC.Phone;
                            signupDataT.isLead = em.isLead;
                            currentQRguid = await CreateAccount(signupDataT);
                        }
                        else
                        {
                            SignupData signupData = new SignupData();
                            signupData.businessName = em.FullName;
                            signupData.email = em.EmailTo;
                            signupData.firstName = em.FullName;
                            signupData.phone = em.phoneN;
                            signupData.catGroupsID = new List<int>();
                            signupData.isLead = em.isLead;
                            currentQRguid = await CreateAccount(signupData);
                        }
                    }
                    else
                    {
                        //exist
                        currentQRguid = new Guid(comp.CompanyCatalog);
                    }
                    await httpService.setToken();
                    // Country of the calling company; it sets the new account's CountryID and
                    // chooses which tax codes are seeded.
                    var compnyC = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", jsonOptions);
                    string dbNameProc = "";
                    // Only a freshly created account is provisioned here: the company row, its
                    // folders and staging. Reused companies skip straight to the customer update
                    // below.
                    if (comp == null)
                    {
                        // The new company is a sub account named after the recipient, with the
                        // recipient as admin and a trial ending trialInfoData.trialLengthDays from
                        // now in UTC; for example, a 14-day length saved at noon UTC ends 14 days
                        // later at noon UTC.
                        createComp args = new createComp()
                        {
                            companyID = currentQRguid.Value,
                            CompanyName = em.FullName,
                            A1 = "",
                            A2 = "",
                            A3 = "",
                            A4 = "",
                            City = "",
                            State = "",
                            Country = "",
                            Postcode = "",
                            WorkPhone = em.phoneN,
                            Fax = "",
                            Logo = null,
                            UsesSage = false,
                            VatNo = "",
                            Industry = "",
                            NumEmployees = 1,
                            SDataURL = "",
                            SDataUN = "",
                            SDataPW = "",
                            AdminEmail = em.EmailTo,
                            AdminFirst = em.FullName,
                            AdminLast = "",
                            AdminPassword = "<ADMIN_PASSWORD>",
                            ResellerID = null,
                            ResellerName = "Sub Contractor",
                            TrialEndDate = DateTime.UtcNow.AddDays(trialInfoData.trialLengthDays),
                            subscriptionStatus = 0
                        };
                        args.CountryID = Convert.ToInt32(compnyC.CountryID);
                        args.isSub = true;
                        await httpService.setToken();
                        var isdone = await (await _httpClient.PostAsJsonAsync("/CreateCompany", args, jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);
                        // The folder and database name is the GUID without hyphens, e.g.
                        // 1b4e28ba-2fa1-11d2-883f-0016d3cca427 becomes
                        // 1b4e28ba2fa111d2883f0016d3cca427; the same form is used later for plan
                        // and file folders.
                        dbNameProc = currentQRguid.ToString().Replace("-", "");
                        await httpService.setToken();
                        await (await _httpClient.PostAsJsonAsync("/createNewAccountfoldersComp", dbNameProc.ToString(), jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);

                        // The recipient entry is marked as a new account with its database name.
                        em.newDbName = dbNameProc;
                        em.isNewAccount = true;

                        await httpService.setToken();
                        // The staging call runs whether or not CreateCompany reported success;
                        // only the tax setup below depends on isdone.
                        await (await _httpClient.PutAsJsonAsync("/setStaging",currentQRguid.ToString(), jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);


                        // Tax codes are seeded only when CreateCompany returned true. Each country
                        // id gets one set; in all four sets the first argument is 2 for entries
                        // named as income and 1 for entries named as expenses.
                        if (isdone)
                        {
                            Guid? dnManeGuid = currentQRguid.Value;
                            // CountryID 4 gets four codes: income and expense rates of 20 and 0.
                            if (compnyC.CountryID == 4)
                            {
                                await CreateTaxCode(2, "Income VAT", 20, "VAT on Income", dnManeGuid.ToString());

                                await CreateTaxCode(2, "Income Free VAT", 0, "VAT Free Income", dnManeGuid.ToString());

                                await CreateTaxCode(1, "Expense VAT", 20, "VAT on Expenses", dnManeGuid.ToString());

                                await CreateTaxCode(1, "Expense Free VAT", 0, "VAT Free Expenses", dnManeGuid.ToString());

                            }

                            // CountryID 1 gets four codes with rates 10 and 0.
                            if (compnyC.CountryID == 1)
                            {
                                await CreateTaxCode(2, "Income GST", 10, "GST on Income", dnManeGuid.ToString());

                                await CreateTaxCode(2, "Income Free GST", 0, "GST Free Income", dnManeGuid.ToString());

                                await CreateTaxCode(1, "Expense GST", 10, "GST on Expenses", dnManeGuid.ToString());

                                await CreateTaxCode(1, "Expense Free GST", 0, "GST Free Expenses", dnManeGuid.ToString());


                            }
                            // CountryID 2 gets four codes with rates 15 and 0.
                            if (compnyC.CountryID == 2)
                            {
                                await CreateTaxCode(2, "Income GST", 15, "GST on Income", dnManeGuid.ToString());

                                await CreateTaxCode(2, "Income Free GST", 0, "GST Free Income", dnManeGuid.ToString());

                                await CreateTaxCode(1, "Expense GST", 15, "GST on Expenses", dnManeGuid.ToString());

                                await CreateTaxCode(1, "Expense Free GST", 0, "GST Free Expenses", dnManeGuid.ToString());

                            }
                            // CountryID 3 gets six codes, three for income and three for expenses,
                            // with one rate of 5 and the rest 0.
                            if (compnyC.CountryID == 3)
                            {
                                await CreateTaxCode(2, "SST-Inc", 5, "SST on Income", dnManeGuid.ToString());

                                await CreateTaxCode(2, "LST-Inc", 0, "LST on Income", dnManeGuid.ToString());

                                await CreateTaxCode(2, "TAX-IncFree", 0, "Tax Free Income", dnManeGuid.ToString());



                                await CreateTaxCode(1, "SST-Exc", 5, "GST on Expenses", dnManeGuid.ToString());

                                await CreateTaxCode(1, "LST-Exc", 0, "LST on Expenses", dnManeGuid.ToString());

                                await CreateTaxCode(1, "TAX-ExcFree", 0, "Tax Free Expenses", dnManeGuid.ToString());

                               

                            }

                            await httpService.setToken();
                            // The response of this call is not used.
                            await _httpClient.GetFromJsonAsync<Companies>("/GetCompanyCountry", jsonOptions);
                            // Runs after the tax codes are seeded and is given the same account
                            // GUID.
                            await clearTemplateStockTaxcodes(dnManeGuid.ToString());
                        }
                        await httpService.setToken();
                        // The new company is fetched by its hyphenless GUID so its
                        // ProfileCompanyID can receive group categories.
                        Companies workingComp = await _httpClient.GetFromJsonAsync<Companies>("/GetCompanyFromProfileDataCompGUID?companyID=" + dbNameProc, jsonOptions);
                        // A non-lead recipient with a known customer gets that customer's groups
                        // copied into the new company.
                        if(em.isLead == false && cust != null)
                        {
                            foreach (Customers_Groups group in cust.Customers_Groups.ToList())
                            {
                                insertGroupCats gcts = new insertGroupCats() { GroupID = group.GroupID, ProfileCompanyID = workingComp.ProfileCompanyID };
                                await httpService.setToken();
                                await (await _httpClient.PostAsJsonAsync("/InsertGroupCats", gcts, jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);
                            }
                        }
                        
                        // A lead with a leadID gets its stored lead groups copied instead; a null
                        // or empty group list copies nothing.
                        if(em.isLead == true)
                        {
                            if (em.leadID != null)
                            {
                                List<ContractorLeads_GroupsCat> leadsGroups = new List<ContractorLeads_GroupsCat>();
                                await httpService.setToken();
                                leadsGroups = await _httpClient.GetFromJsonAsync<List<ContractorLeads_GroupsCat>>("/GetContractorLeadsGroups?leadID=" + (long)em.leadID, jsonOptions);
                                if(leadsGroups != null)
                                {
                                    if(leadsGroups.Count > 0)
                                    {
                                        foreach(var group in leadsGroups.ToList())
                                        {
                                            insertGroupCats gcts = new insertGroupCats() { GroupID = (int)group.GroupID, ProfileCompanyID = workingComp.ProfileCompanyID };
                                            await httpService.setToken();
                                            await (await _httpClient.PostAsJsonAsync("/InsertGroupCats", gcts, jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The customer record in the calling company is tied to the recipient's
                    // account by setting QRIdentifier: a new customer is created when neither
                    // customer nor contact exists, the contact's customer is updated when only a
                    // contact exists, and otherwise the resolved customer is updated.
                    if (cust == null && cont == null)
                    {
                        var cuslead = new Customers();
                        cuslead.CustomerName = em.FullName;
                        cuslead.BillingEmail = em.EmailTo;
                        cuslead.QRIdentifier = currentQRguid;
                        await httpService.setToken();
                        var newcust = await (await  _httpClient.PostAsJsonAsync("/CreateCustomer", cuslead, jsonOptions)).Content.ReadFromJsonAsync<Customers>(jsonOptions);
                        jobrec.CustomerID = newcust.CustomerID;
                        // The new CustomerID is also written back to the recipient entry, so the
                        // entry no longer has a null CustomerID.
                        em.CustomerID = newcust.CustomerID;
                    }
                    else if (cust == null && cont != null)
                    {
                        await httpService.setToken();
                        var custN = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + cont.CustomerID, jsonOptions);
                        // If the contact's customer cannot be fetched, jobrec keeps the CustomerID
                        // it was given from the recipient.
                        if(custN != null)
                        {
                            custN.QRIdentifier = currentQRguid;
                            await httpService.setToken();
                            await (await  _httpClient.PutAsJsonAsync("/UpdateCustomer", custN, jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);
                            jobrec.CustomerID = custN.CustomerID;
                        }
                        
                    }
                    else
                    {

                        cust.QRIdentifier = currentQRguid;
                        await httpService.setToken();
                        await (await  _httpClient.PutAsJsonAsync("/UpdateCustomer", cust, jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);
                        jobrec.CustomerID = cust.CustomerID;
                    }
                    jobrec.QRIdentifiter = currentQRguid;
                    // jobparts is filled only on the create-order branch below; on the update
                    // branch it stays empty.
                    List<JobRequest_Parts> jobparts = new List<JobRequest_Parts>();

                    await httpService.setToken();
                    // The calling company is turned into a customer record (custn) that the order
                    // in the recipient's account is raised against, with address, email and
                    // catalog copied from it.
                    var curComp = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", jsonOptions);
                    Customers custn = new Customers();

                    custn.CustomerNameFull = curComp.CompanyName;
                    custn.BillingAddress1 = curComp.Address1;
                    custn.BillingAddress2 = curComp.Address2;
                    custn.BillingCity = curComp.City;
                    custn.BillingState = curComp.State;
                    custn.BillingZipCode = curComp.ZipCode;
                    custn.BillingCountry = curComp.Country;
                    // GetCustGeocode returns a pair whose first item is stored as latitude and
                    // second as longitude.
                    var geo = await GetCustGeocode();

                    custn.BillingLatitude = geo.Item1;
                    custn.BillingLongitude = geo.Item2;

                    custn.BillingEmail = curComp.Email;
                    custn.CreatedBy = "System";
                    custn.DateAdded = DateTime.UtcNow;
                    custn.Active = true;
                    custn.IsCustomer = true;
                    custn.IsSite = false;
                    custn.CallingCatalog = curComp.CompanyCatalog;

                    // True when a stored recipient record already has this account GUID; combined
                    // with isUpdate it picks the update paths for both the order and the request
                    // record, while new recipients on an update still go through the create paths.
                    bool alreadyexistrec = PageData.JobRequests_Rec.Any(x => x.QRIdentifiter == currentQRguid.Value);

                    Orders result = null;
                    // The update path sends the full PageData as requests; the create path does
                    // not, and both send the quote grid items, the page's order and the calling
                    // company's customer record.
                    if (isUpdate && alreadyexistrec)
                    {
                        OrderUpdateRequeestCSNoFormsData args = new OrderUpdateRequeestCSNoFormsData()
                        {
                            qeisel = QuoteItemsGridData.ToList(),
                            foreigncompanyGuid = currentQRguid.Value,
                            RequestedJobDate = PageData.RequestedJobDate,
                            cust = custn,
                            desc = PageData.ScopeOfWorks,
                            order = currentOrder,
                            requests = PageData,
                            refer = PageData.Details
                        };
                        await httpService.setToken();
                        result = await (await _httpClient.PostAsJsonAsync("/UpdateOrderCSNoFormsForRequest", args, jsonOptions)).Content.ReadFromJsonAsync<Orders>(jsonOptions);
                        // The order id is written to the page's signupData member here, not to any
                        // of the local signup objects.
                        if (result != null)
                        {
                            signupData.estID = result.OrderID;
                        }

                    }
                    else
                    {
                        OrderCSNoFormsData args = new OrderCSNoFormsData()
                        {
                            qeisel = QuoteItemsGridData.ToList(),
                            foreigncompanyGuid = currentQRguid.Value,
                            RequestedJobDate = PageData.RequestedJobDate,
                            cust = custn,
                            desc = PageData.ScopeOfWorks,
                            order = currentOrder,
                            refer = PageData.Details
                        };
                        await httpService.setToken();
                        result = await (await _httpClient.PostAsJsonAsync("/CreateOrderCSNoFormsForRequest", args, jsonOptions)).Content.ReadFromJsonAsync<Orders>(jsonOptions);

                        // A failed order create ends the whole run at once, so requests already
                        // saved for earlier recipients stay saved and no emails are sent.
                        if(result  == null)
                        {
                            AlertDialogs.openDialog("Saving Failed", "Please try to create the request again.");
                            await SpinnerObj.HideAsync();
                            return null;
                        }
                        
                        if(result != null)
                        {
                            signupData.estID = result.OrderID;
                        }
                        // PageData takes the page's own order id, not the id of the order just
                        // created in the recipient's account.
                        PageData.OrderID = currentOrder.OrderID;
                        PageData.IsQuoteRequest = true;
                        // Each returned order item becomes a request part. Order_ItemsID takes the
                        // item's OriginatingOrderID and OriginatingOrderID takes its OrderItemID.
                        // Details uses the description, falling back to the stock name, then to an
                        // empty string.
                        foreach (var jobparti in result.Orders_Items.ToList())
                        {
                            JobRequest_Parts jobpart = new JobRequest_Parts();
                            jobpart.Order_ItemsID = jobparti.OriginatingOrderID;
                            jobpart.Quantity = jobparti.Quantity;
                            if (jobparti.Description == null)
                            {
                                if (jobparti.Stock != null)
                                {
                                    jobpart.Details = jobparti.Stock.StockName;
                                }
                                else
                                {
                                    jobpart.Details = "";
                                }
                            }
                            else
                            {
                                jobpart.Details = jobparti.Description;
                            }
                            jobpart.includeTO = jobparti.includeTO;
                            jobpart.OriginatingOrderID = jobparti.OrderItemID;
                            jobparts.Add(jobpart);
                        }
                    }

                    // Both branches build the same calls; the only difference is isFirst on a new
                    // request, which is true until one request has been returned. With three new
                    // recipients and all calls succeeding, the first is created with isFirst true
                    // and the other two with false.
                    if (!reqcreated)
                    {

                        if (isUpdate && alreadyexistrec)
                        {
                            updateRequestNoformsData j = new updateRequestNoformsData()
                            {
                                requests = PageData,
                                requestRec = jobrec
                            };
                            await httpService.setToken();
                            resultjr = await (await _httpClient.PutAsJsonAsync("/UpdateReqCSNoForms", j, jsonOptions)).Content.ReadFromJsonAsync<JobRequests>(jsonOptions);

                        }
                        else
                        {
                            createRequestNoformsData argsjr = new createRequestNoformsData()
                            {
                                requests = PageData,
                                reqParts = jobparts,
                                requestRec = jobrec,
                                isFirst = true,
                                OrderID = currentOrder.OrderID
                            };
                            await httpService.setToken();
                            resultjr = await (await _httpClient.PostAsJsonAsync("/CreateReqCSNoForms", argsjr, jsonOptions)).Content.ReadFromJsonAsync<JobRequests>(jsonOptions);

                        }

                    }
                    else
                    {


                        if (isUpdate && alreadyexistrec)
                        {
                            updateRequestNoformsData j = new updateRequestNoformsData()
                            {
                                requests = PageData,
                                requestRec = jobrec
                            };
                            await httpService.setToken();
                            resultjr = await (await _httpClient.PutAsJsonAsync("/UpdateReqCSNoForms", j, jsonOptions)).Content.ReadFromJsonAsync<JobRequests>(jsonOptions);

                        }
                        else
                        {
                            createRequestNoformsData argsjr = new createRequestNoformsData()
                            {
                                requests = PageData,
                                reqParts = jobparts,
                                requestRec = jobrec,
                                isFirst = false,
                                OrderID = currentOrder.OrderID
                            };
                            await httpService.setToken();
                            resultjr = await (await _httpClient.PostAsJsonAsync("/CreateReqCSNoForms", argsjr, jsonOptions)).Content.ReadFromJsonAsync<JobRequests>(jsonOptions);

                        }


                    }
                    // A null result leaves reqcreated unchanged, so the next recipient is still
                    // sent as the first.
                    if (resultjr != null)
                    {
                        reqcreated = true;
                    }
                    // Plans are copied only when some are selected. All selected pages are stored
                    // under one document in the recipient's account, named after the first
                    // selected plan's document.
                    if(selectedPlans != null)
                    {
                        if(selectedPlans.Count > 0)
                        {
                            long documentID  = 0;
                            docsCreateAndAddDocAzureRet docInfo = null;
                            await httpService.setToken();
                            var doc = await _httpClient.GetFromJsonAsync<Documents>("/getExistingdocument?docID=" + selectedPlans.FirstOrDefault().docID, jsonOptions);

                            docsExistisData args = new docsExistisData() { foreigncompanyGuid = currentQRguid, orderID = result.OrderID, name = doc.Name };
                            await httpService.setToken();
                            // The document is looked up on the estimate in the recipient's account
                            // by name; an existing id is reused, otherwise a new plan document is
                            // created against the Orders entity with the new order's id.
                            long? exdocid = await (await _httpClient.PostAsJsonAsync("/checkIfDocumentExistsOnEstimateCrossDB", args, jsonOptions)).Content.ReadFromJsonAsync<long?>(jsonOptions);

                            if (exdocid == null)
                            {
                                string? extension = System.IO.Path.GetExtension(doc.Name)?.ToString();
                                string baseEntity = "Orders";
                                string baseEntityID = result.OrderID.ToString();

                                docsCreateAndAddDocAzure argsD = new docsCreateAndAddDocAzure() { fileSize = doc.FileSize, baseEntity = baseEntity, baseEntityID = baseEntityID, name = doc.Name, description = doc.Name, ext = extension, totalContainerSize = 0, isImage = false, isProject = false, isPlan = true, foreigncompanyGuid = currentQRguid };
                                await httpService.setToken();
                                docInfo = await (await _httpClient.PostAsJsonAsync("/CreateAndAddDocumentAzureCrossDB", argsD, jsonOptions)).Content.ReadFromJsonAsync<docsCreateAndAddDocAzureRet>(jsonOptions);
                                documentID = docInfo.did;
                            }
                            else
                            {
                                documentID = (long)exdocid;
                            }
                            // Each selected page is uploaded twice to the recipient's folder: once
                            // as a thumbnail and once as the full image. Both come back as data
                            // URLs whose "data:image/png;base64," prefix is removed before
                            // decoding.
                            foreach (var planf in selectedPlans)
                            {
                                thumbFiles selPlan = planf;
                                planThumb _args = new planThumb() { docID = selPlan.docID, pageN = selPlan.pageN };
                                await httpService.setToken();
                                thumbFiles documents = await (await _httpClient.PostAsJsonAsync("/getPlanThumb", _args, jsonOptions)).Content.ReadFromJsonAsync<thumbFiles>(jsonOptions);
                                byte[] decodedBytes = Convert.FromBase64String(documents.byteData.Replace("data:image/png;base64,", ""));
                                // A missing scale is sent as an empty string.
                                var scalef = "";
                                if(selPlan.Scale != null)
                                {
                                    scalef = selPlan.Scale;
                                }
                                UploadSplitImagesSupData ifdata = new UploadSplitImagesSupData()
                                {
                                    bitmapimageStr = decodedBytes,
                                    fileName = documents.Name,
                                    docID = documentID,
                                    isThumb = true,
                                    pageLoaded = selPlan.pageN,
                                    folder = currentQRguid.ToString().Replace("-", ""),
                                    scale = scalef
                                };
                                await httpService.setToken();
                                await (await _httpClient.PostAsJsonAsync("/UploadSplitImagestoSupplier", ifdata, jsonOptions)).Content.ReadFromJsonAsync<Boolean>(jsonOptions);

                                // The full-size page request reports whether the client runs on
                                // Android or iOS.
                                getPlanData getdata = new getPlanData() { docID = selPlan.docID, pageN = selPlan.pageN, isDroid = System.OperatingSystem.IsAndroid(), isIOS = System.OperatingSystem.IsIOS() };
                                await httpService.setToken();
                                thumbFiles documents2 = await (await _httpClient.PostAsJsonAsync("/getPlan", getdata, jsonOptions)).Content.ReadFromJsonAsync<thumbFiles>(jsonOptions);
                                byte[] decodedBytes2 = Convert.FromBase64String(documents2.byteData.Replace("data:image/png;base64,", ""));
                                UploadSplitImagesSupData ifdata2 = new UploadSplitImagesSupData()
                                {
                                    bitmapimageStr = decodedBytes2,
                                    fileName = documents2.Name,
                                    docID = documentID,
                                    isThumb = false,
                                    pageLoaded = selPlan.pageN,
                                    folder = currentQRguid.ToString().Replace("-", ""),
                                    scale = scalef
                                };
                                await httpService.setToken();
                                await (await _httpClient.PostAsJsonAsync("/UploadSplitImagestoSupplier", ifdata2, jsonOptions)).Content.ReadFromJsonAsync<Boolean>(jsonOptions);

                            }
                            // Plan objects are copied for every selected page times every part
                            // with includeTO true; with 2 pages and 3 such parts that makes 6
                            // load-and-save pairs.
                            foreach (var planf in selectedPlans.ToList())
                            {
                                //copy over all plan objects
                                thumbFiles selPlan = planf;
                                foreach (var jobpart in jobparts.ToList())
                                {
                                    if (jobpart.includeTO == true)
                                    {
                                        // Objects are loaded by the source document and the part's
                                        // Order_ItemsID, and saved under the new document id and
                                        // the part's OriginatingOrderID.
                                        planObjectsData plandata = new planObjectsData() { docID = selPlan.docID, orderItemID = jobpart.Order_ItemsID, PageN = selPlan.pageN, isChange = false };
                                        await httpService.setToken();
                                        // The body is read as raw text, and the literal "failed"
                                        // means there is nothing to copy.
                                        string planObjectsJSON = await (await _httpClient.PostAsJsonAsync("/loadOrderPlanObjects", plandata, jsonOptions, new CancellationToken())).Content.ReadAsStringAsync();
                                        if (planObjectsJSON != "failed" && planObjectsJSON != null)
                                        {
                                            saveOrderPlanObjectsToSupplierData argse = new saveOrderPlanObjectsToSupplierData()
                                            {
                                                data = planObjectsJSON,
                                                docID = documentID,
                                                PageN = selPlan.pageN,
                                                quan = selPlan.quantity,
                                                orderItemID = jobpart.OriginatingOrderID,
                                                folderGuid = currentQRguid.ToString().Replace("-", "")
                                            };
                                            await httpService.setToken();
                                            await (await _httpClient.PostAsJsonAsync("/saveOrderPlanObjectsToSupplier", argse, jsonOptions)).Content.ReadFromJsonAsync<bool>(jsonOptions);
                                        }


                                    }

                                }
                            }
                        }
                    }
                   
                    // counti is reset for each recipient and passed as a 1-based index with the
                    // total, so two files are uploaded as 1 of 2 and then 2 of 2.
                    counti = 0;
                    try
                    {
                        if (selectedFiletoUpload.Count > 0)
                        {
                            foreach (var curFile in selectedFiletoUpload.ToList())
                            {

                                // Each file is attached using this recipient's request, account
                                // GUID and order.
                                await readFileFullInputFile(curFile, resultjr, counti + 1, selectedFiletoUpload.Count(),currentQRguid,result);
                                counti += 1;
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                    }

                }
                // The file list is cleared only after the loop, so every recipient receives the
                // same files; emails go out only after all recipients are done.
                selectedFiletoUpload.Clear();
                await sendEmailOut();
                await SpinnerObj.HideAsync();
                // Only the last recipient's result decides success here; if it is null an error
                // toast is shown and null is returned.
                if (resultjr == null)
                {
                    await ToastObjE.ShowAsync();
                    selectedFiletoUpload.Clear();
                    return null;
                }
                return resultjr;
            }
            catch (Exception ar)
            {
                // Any exception ends the run, hides the spinner, tells the user, and returns null.
                await SpinnerObj.HideAsync();
                // Shown for any exception, including a failed lookup or a null response used
                // above; work already done for earlier recipients is not undone.
                AlertDialogs.openDialog("Saving Failed", "Please try to create the request again.");
                return null;
            }
        }
    }
}

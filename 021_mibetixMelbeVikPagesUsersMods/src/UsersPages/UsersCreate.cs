/*
 * Drives a dialog for creating a user. Opening it posts the incoming profile to the server to get
 * a temporary user, and that user becomes the edited PageData. Choosing a user type overwrites its
 * permissions from a template by reflection. On submit, the entered email and passwords are
 * checked locally, then the email's uniqueness is checked on the server, and only then is the user
 * created by a path chosen from the company's subscription status. Each request first awaits
 * httpService.setToken and then uses the injected HttpClient; a created user goes to
 * contactCreated, and failures are shown through AlertDialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Reflection;
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParMain.ComplexTypes;
namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages {
    [Route(@"/Work/UserPages/UsersCreate")]
    public partial class UsersCreate : ComponentBase, IDisposable, IAsyncDisposable {
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        private DotNetObjectReference<UsersCreate> ObjectReference = null!;
        private SfDialog DialogObj = null!;
        private SfSpinner SpinnerObj = null!;
        private EditForm mainForm = null!;
        /// <summary>
        /// Filled by an ancestor cascading value whose Name is renameFields; it stays null when no
        /// such value is supplied.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields {
            get;
            set;
        }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }
        private SpareDDDialog<SpareDropdownValues> SpareDDDialogs;
        private DropDownListField<SpareDropdownValues> spareDD1;
        private DropDownListField<SpareDropdownValues> spareDD2;
        private DropDownListField<SpareDropdownValues> spareDD3;
        private DropDownListField<SpareDropdownValues> spareDD4;
        public IEnumerable<SpareDropdownValues> _spareDropDownValues {
            get;
            set;
        }

        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        [Parameter]
        public Action<bool> dialogDisposed { get; set; }
        /// <summary>
        /// HandleValidSubmit invokes this with the user returned by CreateNewUser before hiding the
        /// dialog, and it is called with no null check, so the parent must set it.
        /// </summary>
        [Parameter]
        public Action<ProfileData> contactCreated { get; set; }
        [Parameter]
        public ProfileData profileData { get; set; }
        public SfDropDownList<int?, PermissionsTemplates> UserTypesDD;
        public int? selectUsertype { get; set; }
        private Type curType = typeof(PermissionsTemplates);
        private AlertDialog AlertDialogs = null!;
        /// <summary>
        /// Holds the temporary user returned by /CreateNewTempUser; openDialog also assigns it to
        /// PageData, which the form edits.
        /// </summary>
        public ProfileData pageDataEntity;

        [Inject]
        private IServiceProvider ServiceProvider { get; set; }

        public bool firstNameField {
            get;
            set;
        }
        /// <summary>
        /// The dialog is shown before the request, so it is visible while the temporary user loads;
        /// StateHasChanged is needed because the data arrives after the render that followed the
        /// triggering event.
        /// </summary>
        public async void openDialog() {
            await DialogObj.ShowAsync();
            await httpService.setToken();
            // Case-sensitive property names and ReferenceHandler.Preserve mean the server must use
            // the same property names and the $id/$ref metadata that Preserve writes and reads.
            pageDataEntity = await (await _httpClient.PostAsJsonAsync<ProfileData>("/CreateNewTempUser",
                 profileData, new JsonSerializerOptions {
                     PropertyNameCaseInsensitive = false,
                     ReferenceHandler = ReferenceHandler.Preserve,
                     MaxDepth = 128
                 })).Content.ReadFromJsonAsync<ProfileData>(new JsonSerializerOptions {
                     PropertyNameCaseInsensitive = false,
                     ReferenceHandler = ReferenceHandler.Preserve,
                     MaxDepth = 128
                 });
            PageData = pageDataEntity;
            await setDropDowns(PageData);
            StateHasChanged();
        }
        /// <summary>
        /// Selecting user type 0, 1 or 2 overwrites the permissions with the office, field or
        /// planner template, and a field user (1) is marked as an engineer, the flag the users
        /// list reads its type from. Any other value leaves the permissions unchanged, and
        /// clearing the selection (null) does nothing.
        /// </summary>
        public async void usertypechange(ChangeEventArgs<int?, PermissionsTemplates> args) {
            if (args.Value != null) {
                PageData.IsEngineer = args.Value == 1;
                // A missing Permissions is created first so CopyPropertiesTo has a target, since
                // it reads the target's type.
                if (PageData.Permissions == null) {
                    PageData.Permissions = new Permissions();
                }
                if (args.Value == 0) {
                    mibetix.shared.PermissionTemplates.OfficeTemplate template = new mibetix.shared.PermissionTemplates.OfficeTemplate();
                    CopyPropertiesTo(template, PageData.Permissions);
                }
                if (args.Value == 1) {
                    mibetix.shared.PermissionTemplates.FieldTemplate template = new mibetix.shared.PermissionTemplates.FieldTemplate();
                    CopyPropertiesTo(template, PageData.Permissions);
                }
                if (args.Value == 2) {
                    mibetix.shared.PermissionTemplates.PlannerTemplate template = new mibetix.shared.PermissionTemplates.PlannerTemplate();
                    CopyPropertiesTo(template, PageData.Permissions);
                }
            }
        }
        /// <summary>
        /// For each public property of the target, looks up a source property of the same name and
        /// copies its value only when that source property has a setter. Target properties with no
        /// match keep their values, so a template changes only the properties it shares by name.
        /// </summary>
        public void CopyPropertiesTo(object fromObject, object toObject) {
            foreach (PropertyInfo toPropertyInfo in toObject.GetType().GetProperties()) {
                PropertyInfo? fromPropertyInfo = fromObject.GetType().GetProperty(toPropertyInfo.Name);
                if (fromPropertyInfo != null) {
                    if (fromPropertyInfo.CanWrite) {
                        toPropertyInfo.SetValue(toObject, fromPropertyInfo.GetValue(fromObject, null), null);
                    }
                }
            }
        }
        /// <summary>
        /// Loads the list of PermissionsTemplates from /GetUserTypes and replaces
        /// _permissionsTemplatesMethods with a new ObservableCollection built from it.
        /// </summary>
        public async Task setUserTypesMethods() {
            await httpService.setToken();
            List<PermissionsTemplates> userType = await _httpClient.GetFromJsonAsync<List<PermissionsTemplates>>("/GetUserTypes",
                new JsonSerializerOptions {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
            _permissionsTemplatesMethods = new ObservableCollection<PermissionsTemplates>(userType);
        }

        private SfTextBox TextBoxObj;
        private SfTextBox TextBoxObj2;
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg) {
            // A bool's ToString gives True or False with no space, so Xvalue gets that whole word,
            // and Yvalue, having no second element, is set to null by ElementAtOrDefault.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ').ElementAtOrDefault(1);
            StateHasChanged();
        }
        /// <summary>
        /// Passes when the text has at least 6 characters, one upper-case letter and one digit.
        /// Abc123 passes, abc123 fails for lack of a capital, and Abc12 fails on length.
        /// </summary>
        private bool PasswordAuth(string newPass) {
            if (newPass.Length >= 6 && newPass.Any(char.IsUpper) && newPass.Any(char.IsDigit)) {
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// The query string is built from PageData.UserName, escaped, with null sent as an empty
        /// string; HandleValidSubmit treats a true reply as meaning the email is unique.
        /// </summary>
        public async Task<bool> BeUniqueEmail(string email) {
            await httpService.setToken();
            return await _httpClient.GetFromJsonAsync<bool>("/testUniqueProfileD?email=" + Uri.EscapeDataString(PageData.UserName ?? ""),
                new JsonSerializerOptions {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
        }
        private bool IsValidEmail(string email) {
            try {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            } catch {
                return false;
            }
        }
        public async Task onCreateIcon() {
            // Creating the callback with this as receiver makes the component re-render after the
            // icon click, so the new TextBoxType and CssClass take effect.
            EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs> meh = EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, iconClick);
            await TextBoxObj.AddIconAsync("append", "fa fa-eye-slash", new Dictionary<string, object> { { "onclick", meh } });
        }
        /// <summary>
        /// Visible text switches back to Password with the password class, and any other type
        /// switches to Text with the text class.
        /// </summary>
        public void iconClick() {
            if (TextBoxType == InputType.Password) {
                TextBoxType = InputType.Text;
                CssClass = "text";
                return;
            }
            TextBoxType = InputType.Password;
            CssClass = "password";
            return;
        }
        /// <summary>
        /// Works like onCreateIcon for the second box, bound to iconClick2 and its own TextBoxType2
        /// and CssClass2 so the two boxes toggle independently.
        /// </summary>
        public async Task onCreateIcon2() {
            EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs> meh = EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, iconClick2);
            await TextBoxObj2.AddIconAsync("append", "fa fa-eye-slash", new Dictionary<string, object> { { "onclick", meh } });
        }
        public void iconClick2() {
            if (TextBoxType2 == InputType.Password) {
                TextBoxType2 = InputType.Text;
                CssClass2 = "text";
                return;
            }
            TextBoxType2 = InputType.Password;
            CssClass2 = "password";
            return;
        }
        /// <summary>
        /// Checks run in this order and stop at the first failure, each with its own alert: email
        /// present and well formed, both passwords equal, password present and strong, then server
        /// uniqueness. The network is reached only after the local checks pass.
        /// </summary>
        private async void HandleValidSubmit() {

            if (PageData.UserName != null && PageData.UserName != "" && IsValidEmail(PageData.UserName)) {
                // Equality is tested before the null check, so when both passwords are null they
                // match and the strength alert is shown instead.
                if (iS.ConfPassword == iS.Password) {
                    if (iS.Password != null && PasswordAuth(iS.Password)) {
                        if (await BeUniqueEmail(PageData.UserName) == true) {
                            await httpService.setToken();
                            var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany",
                                    new JsonSerializerOptions {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128
                                    });
                            ProfileData newu = await CreateNewUser();
                            // A null result covers every failure path of CreateNewUser, including
                            // a missing subscription and a request that threw.
                            if (newu == null) {
                                AlertDialogs.openDialog("User", "The user could not be created");
                                return;
                            }
                            // The parent receives the new user before the dialog closes.
                            contactCreated(newu);
                            await DialogObj.HideAsync();
                            Console.WriteLine("OnValidSubmit");
                        } else {
                            AlertDialogs.openDialog("UserName", "Must be a unique email address");
                        }
                    } else {
                        AlertDialogs.openDialog("Password", "Must contain 1 upper case character and 1 number and be larger than 6 characters");
                    }
                } else {
                    AlertDialogs.openDialog("Password", "Passwords must match");
                }
            } else {
                AlertDialogs.openDialog("Email", "Please enter a valid email address");
            }
        }
        /// <summary>
        /// Returns the created user or null. A company with SubscriptionStatus 0 goes straight to
        /// cnuw_Closed with no subscription. Any other status first fetches the subscription, and a
        /// null subscription leaves the result null without calling cnuw_Closed.
        /// </summary>
        internal async Task<ProfileData> CreateNewUser() {
            // The spinner is optional: when it is not set, creation goes ahead without one.
            if(SpinnerObj != null) {
                await SpinnerObj.ShowAsync();
            }
            ProfileData? newu = null;
            await httpService.setToken();
            var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany",
                    new JsonSerializerOptions {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
            if (company.SubscriptionStatus == 0) {
                newu = await cnuw_Closed(null);
            } else {
                // An exception while fetching the subscription or inside cnuw_Closed hides the
                // spinner and returns null at once, skipping the hide at the end.
                try {
                    await httpService.setToken();
                    MYSSubscription? sub = await _httpClient.GetFromJsonAsync<MYSSubscription>("/GetSubscriptionForCompanyNoInv",
                         new JsonSerializerOptions {
                             PropertyNameCaseInsensitive = false,
                             ReferenceHandler = ReferenceHandler.Preserve,
                             MaxDepth = 128
                         });
                    if (sub != null) {
                        newu = await cnuw_Closed(sub);
                    }
                } catch (Exception c) {
                    await SpinnerObj.HideAsync();
                    return null;
                }
            }
            if (SpinnerObj != null) { 
                await SpinnerObj.HideAsync(); 
            }
            return newu;
       }
    }
}

/*
 * Holds the page's disposal logic and the state it tears down: the lookup lists, menu items and
 * toast messages the page uses. DisposeAsync and Dispose run the same steps. Each clears
 * CustomersSuppliers, contPeriod, _stages and ActionItems, then disposes ObjectReference only when
 * it is set.
 */
using System.Collections.ObjectModel;

using Accelist.FluentValidation.Blazor;
using FluentValidation;

using Blazored.LocalStorage;

using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;

using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParMain.ComplexTypes;
using mibetix.MelbeVik.TimeSheetCard;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    public partial class UsersPermissionsPage: ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Clears the four shared collections in place, so anything bound to them sees them empty,
        /// then releases ObjectReference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            CustomersSuppliers.Clear();
            contPeriod.Clear();
            _stages.Clear();
            ActionItems.Clear();

            // ObjectReference may never have been assigned, so disposal is skipped when it is
            // null.
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Repeats the DisposeAsync steps so the same cleanup happens through the synchronous
        /// interface.
        /// </summary>
        public async void Dispose()
        {
            CustomersSuppliers.Clear();
            contPeriod.Clear();
            _stages.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// An id selector string that names the element with id containerSpin.
        /// </summary>
        string target { get; set; } = "#containerSpin";

        public ObservableCollection<MiniUser> UsersL { get; set; } = new ObservableCollection<MiniUser>();


        public ObservableCollection<PermissionsTemplates> _permissionsTemplatesMethods { get; set; } = new ObservableCollection<PermissionsTemplates>();
        public ObservableCollection<Stage> _stages { get; set; } = new ObservableCollection<Stage>();
        public ProfileData PageData { get; set; } = new ProfileData();

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        /// <summary>
        /// Success message for the copy-and-save path, paired with ToastContentE2 for its failure.
        /// </summary>
        string ToastContent2 { get; set; } = "Succesfully copied and saved user permissions";

        string ToastContent { get; set; } = "Succesfully Saved";

        /// <summary>
        /// Fixed contract-period options whose IDs run 0 to 4 in list order, so ID 1 is Monthly and
        /// ID 4 is Hourly.
        /// </summary>
        public ObservableCollection<contractLength> contPeriod = new ObservableCollection<contractLength>()
       {
           new contractLength(){ Name="Annually",ID=0},
           new contractLength(){ Name="Monthly",ID=1},
           new contractLength(){ Name="Weekly",ID=2},
           new contractLength(){ Name="Daily",ID=3},
           new contractLength(){ Name="Hourly",ID=4},
       };

        /// <summary>
        /// Failure messages matching ToastContent2 and ToastContent.
        /// </summary>
        string ToastContentE2 { get; set; } = "Error Copying";
        string ToastContentE { get; set; } = "Error Saving";

        public string defVal = "";
        public string nameOfString = "";

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        List<MiniUser> _usersList = new List<MiniUser>();
    }
}

/*
 * Defines small nested row types for filter and list choices, and empties the inventory list
 * page's data when the component is disposed. DisposeAsync first awaits disposal of the
 * screen-size JS interop, then clears the page's collections and releases the .NET object
 * reference. Dispose repeats the same clearing but leaves the interop alone. Some collections are
 * null-checked and others are cleared directly, so those others must already exist when either
 * method runs.
 */
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;
using Tewr.Blazor.FileReader;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Buttons;
using mibetix.UIComponents.Components.GenericControls;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
    public partial class InventoryList : ComponentBase, IAsyncDisposable, IDisposable
    {
        #region forFilter 

        public class Filter
        {
            public string ID { get; set; }
            public string Text { get; set; }
        }

        public class BoolFilter
        {
            /// <summary>
            /// A nullable flag gives a third state besides true and false, and null is the starting
            /// value.
            /// </summary>
            public bool? BVal { get; set; } = null;
            public string Text { get; set; }
        }

        #endregion

        /// <summary>
        /// The interop module is disposed before any clearing, so the imported script is released
        /// even though the later steps are synchronous.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if(JSscreen != null)
            {
                await JSscreen.DisposeAsync();

            }
            if (GridData != null) { GridData.Clear();}
    // Cleared without a null test, so a null list here throws and every later step in this method
    // is skipped.
    _hierarchyDefs.Clear();
            if (selectedConts != null) {selectedConts.Clear();}
                if (currentCompanyLayoutInfo != null){currentCompanyLayoutInfo.Clear();}
                    if (entityData != null){entityData.Clear();}
                        quickViewData.Clear();
            _stockTypes.Clear();
            _stockCategory.Clear();
            _stockManufacturer.Clear();
            _stockPriceList.Clear();
            _stockWarehouses.Clear();
            UsersL.Clear();
            if (renameFields != null) { renameFields.Clear(); }
            rowFilterData.Clear();
            Data.Clear();
            DataColumn.Clear();
            if (regionalVocab !=null){regionalVocab.Clear();}
        batchItems.Clear();
            ActionItems.Clear();
            // Disposing the reference releases the handle through which JavaScript can call back
            // into this component.
            if (ObjectReference != null) {ObjectReference?.Dispose();}

}

        /// <summary>
        /// Does the same clearing as DisposeAsync, in the same order, but never disposes JSscreen.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null) { GridData.Clear(); }
            _hierarchyDefs.Clear();
            if (selectedConts != null) { selectedConts.Clear(); }
            if (currentCompanyLayoutInfo != null) { currentCompanyLayoutInfo.Clear(); }
            if (entityData != null) { entityData.Clear(); }
            quickViewData.Clear();
            _stockTypes.Clear();
            _stockCategory.Clear();
            _stockManufacturer.Clear();
            _stockPriceList.Clear();
            _stockWarehouses.Clear();
            UsersL.Clear();
            if (renameFields != null) { renameFields.Clear(); }
            rowFilterData.Clear();
            Data.Clear();
            DataColumn.Clear();
            if (regionalVocab != null) { regionalVocab.Clear(); }
            batchItems.Clear();
            ActionItems.Clear();
            if (ObjectReference != null) { ObjectReference?.Dispose(); }


        }

        public class ListData
        {
            public string Text { get; set; }
            public string Id { get; set; }

            public string Class { get; set; }
        }


        /// <summary>
        /// Static, so one list is shared by every InventoryList instance and outlives each one;
        /// neither dispose method clears it.
        /// </summary>
        private static List<CategoryL> _category = new List<CategoryL>();

        /// <summary>
        /// Static like _category, so its value is shared across all instances and is not reset on
        /// disposal.
        /// </summary>
        private static bool aistatus = false;
    }
}

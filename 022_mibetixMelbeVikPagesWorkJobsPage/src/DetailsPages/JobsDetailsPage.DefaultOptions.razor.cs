using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Kanban;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx.MiniEntities;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.MelbeVik.Pages.CRM.SitePages;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    public partial class JobsDetailsPage : JobsBase, IDisposable, IAsyncDisposable
    {

        List<Activities_DefaultSettings> defOptions { get; set; } = new List<Activities_DefaultSettings>();


        //Sites Properties Dialog Start

        // A repeat: sitepropdetailsvisible is declared in JobsDetailsPage.razor.cs, and the expander handlers are built from
        // JobsDetailsPage.PageDataAndDialogs.razor.cs (this older pair calls a FinancialsDetails that exists nowhere).
#if false
        bool sitepropdetailsvisible { get; set; } = false;
      


        #region Methods - Expanders
        /// <summary>
        /// Bound to the accordion's Collapsed event; nothing needs resetting on collapse.
        /// </summary>
        void expanderclose()
        {
        }

        /// <summary>
        /// Runs when the Quick Stats accordion expands. The accordion only renders for users with
        /// ViewReports, so this never runs for anyone else. Figures are refreshed on each expand,
        /// not once at load.
        /// </summary>
        void expanderclick()
        {
            FinancialsDetails();


            // Forces a re-render so the stat boxes show whatever FinancialsDetails changed.
            StateHasChanged();


        }
        #endregion
#endif

    }
}

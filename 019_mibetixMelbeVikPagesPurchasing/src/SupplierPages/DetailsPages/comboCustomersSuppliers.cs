/*
 * Holds one customer's identity and billing contact details as plain settable properties with no
 * logic of its own.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Newtonsoft.Json;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System.Net.Http.Headers;
using System.Web;


using Microsoft.JSInterop;
using mibetix.UIComponents;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages.DetailsPages
{
    public class comboCustomersSuppliers
    {
        /// <summary>
        /// As a non-nullable int this defaults to 0 when never set, while every string property
        /// below defaults to null.
        /// </summary>
        public int CustomerID { get; set; }
        public string? CustomerRef { get; set; }
        public string? CustomerName { get; set; }
        /// <summary>
        /// Only the first billing address line and the zip code are kept here.
        /// </summary>
        public string? BillingAddress1 { get; set; }
        public string? BillingZipCode { get; set; }
        public string? BillingEmail { get; set; }
        public string? Phone { get; set; }
    }

}

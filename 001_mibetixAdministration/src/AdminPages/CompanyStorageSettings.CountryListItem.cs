/*
 * Declares a small data type nested inside the partial CompanyStorageSettings component: a plain
 * pair of a numeric key and a display label, with no behaviour of its own.
 */
using System;
using System.Formats.Asn1;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Mail;
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Microsoft.JSInterop;
using Recurly;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using static Microsoft.AspNetCore.Components.Web.RenderMode;
using static Syncfusion.Blazor.Inputs.FloatLabelType;
using static System.Net.Mime.MediaTypeNames;

namespace mibetix.Administration.AdminPages
{
    public partial class CompanyStorageSettings : ComponentBase, IDisposable, IAsyncDisposable { 

/// <summary>
/// Item for the country picker. ID is a long to match SfDropDownList&lt;long, CountryListItem&gt;.
/// Text is the label that is shown.
/// </summary>
public  class CountryListItem
{
    /// <summary>
    /// Left unset, ID is 0, which is itself a valid long, so a picker keyed on ID treats an item
    /// whose ID was never assigned like one whose ID really is 0.
    /// </summary>
    public long ID { get; set; }
    /// <summary>
    /// Text has no initializer, so it stays null until the code that fills the list assigns it.
    /// </summary>
    public string Text { get; set; }
}
}
}

/*
 * Pairs an optional Guid key with optional text in a plain mutable class that has no validation or
 * behaviour of its own.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using System;
using mibetix.shared;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Data;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Accelist.FluentValidation.Blazor;
using System.Text.Json;
using System.Net.Http.Json;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
    public class CategoryL
    {
        /// <summary>
        /// Nullable, so a new instance starts with no key until a caller assigns one.
        /// </summary>
        public Guid? ID { set; get; }
        public string? Text { set; get; }
    }
}

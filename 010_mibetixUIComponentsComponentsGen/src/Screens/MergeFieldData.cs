/*
 * Defines a plain data holder with three settable string properties and no behaviour, validation
 * or defaults.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using mibetix.Global;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.RichTextEditor;
using Microsoft.JSInterop;

namespace mibetix.UIComponents.Components.GenericControls.Screens
{
    /// <summary>
    /// No constructor or initializer sets values, so any property left unassigned stays null.
    /// </summary>
    public class MergeFieldData
    {
        public string Text { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// Type is a free-form string, and nothing here restricts its values.
        /// </summary>
        public string Type { get; set; }
    }
}

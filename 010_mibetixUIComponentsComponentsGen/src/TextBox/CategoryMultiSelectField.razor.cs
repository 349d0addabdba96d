using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// Picks several inventory categories from DataSource by their StockCategoryID. The chosen IDs
    /// are the value (an int?[]); each change is passed back through SyncValueChanged and
    /// categoriesSet, and reported for validation of nameOfString on pageData through
    /// blurredPassMS. The Edit button asks the caller, through editCalleding, to edit the list.
    /// </summary>
    public partial class CategoryMultiSelectField<TValue> : ComponentBase
    {
        [Parameter] public Type entityType { get; set; }
        [Parameter] public string nameOfString { get; set; }
        [Parameter] public string defaultNameOfString { get; set; }
        [Parameter] public object pageData { get; set; }
        [Parameter] public List<StockCategory> DataSource { get; set; }
        [Parameter] public TValue SyncValue { get; set; }
        [Parameter] public EventCallback<TValue> SyncValueChanged { get; set; }
        [Parameter] public Action<TValue> categoriesSet { get; set; }
        [Parameter] public Action<string> editCalleding { get; set; }
        [Parameter] public Action<EditContext, string> blurredPassMS { get; set; }

        private List<int?> Selected()
        {
            return (SyncValue as int?[])?.ToList() ?? new List<int?>();
        }

        private bool IsSelected(int categoryID)
        {
            return Selected().Contains(categoryID);
        }

        private async void OnToggle(int categoryID, bool isChecked)
        {
            var selected = Selected();
            selected.Remove(categoryID);
            if (isChecked)
                selected.Add(categoryID);
            SyncValue = (TValue)(object)selected.ToArray();
            await SyncValueChanged.InvokeAsync(SyncValue);
            categoriesSet?.Invoke(SyncValue);
            if (pageData != null)
                blurredPassMS?.Invoke(new EditContext(pageData), nameOfString);
        }
    }
}

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// Picks several forms from DataSource by their FormID. The chosen IDs are the value
    /// (a Guid?[]); each change is passed back through SyncValueChanged and formsSet, and reported
    /// for validation of nameOfString on pageData through blurredPassMS.
    /// </summary>
    public partial class FormsMultiSelectField<TValue> : ComponentBase
    {
        [Parameter] public Type entityType { get; set; }
        [Parameter] public string nameOfString { get; set; }
        [Parameter] public string defaultNameOfString { get; set; }
        [Parameter] public object pageData { get; set; }
        [Parameter] public List<MiniForm> DataSource { get; set; }
        [Parameter] public TValue SyncValue { get; set; }
        [Parameter] public EventCallback<TValue> SyncValueChanged { get; set; }
        [Parameter] public Action<TValue> formsSet { get; set; }
        [Parameter] public Action<EditContext, string> blurredPassMS { get; set; }

        private List<Guid?> Selected()
        {
            return (SyncValue as Guid?[])?.ToList() ?? new List<Guid?>();
        }

        private bool IsSelected(Guid formID)
        {
            return Selected().Contains(formID);
        }

        private async void OnToggle(Guid formID, bool isChecked)
        {
            var selected = Selected();
            selected.Remove(formID);
            if (isChecked)
                selected.Add(formID);
            SyncValue = (TValue)(object)selected.ToArray();
            await SyncValueChanged.InvokeAsync(SyncValue);
            formsSet?.Invoke(SyncValue);
            if (pageData != null)
                blurredPassMS?.Invoke(new EditContext(pageData), nameOfString);
        }
    }
}

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// Picks several skillsets from DataSource by their SkillsetID. The chosen IDs are the value
    /// (an int?[]); each change is passed back through SyncValueChanged and skillsSet, and reported
    /// for validation of nameOfString on pageData through blurredPassMS. Disabled false locks the choices (callers pass their edit permission).
    /// </summary>
    public partial class SkillsMultiSelectField<TValue> : ComponentBase
    {
        [Parameter] public Type entityType { get; set; }
        [Parameter] public bool Disabled { get; set; } = true;
        [Parameter] public string nameOfString { get; set; }
        [Parameter] public string defaultNameOfString { get; set; }
        [Parameter] public object pageData { get; set; }
        [Parameter] public List<Users_Skillsets> DataSource { get; set; }
        [Parameter] public TValue SyncValue { get; set; }
        [Parameter] public EventCallback<TValue> SyncValueChanged { get; set; }
        [Parameter] public Action<TValue> skillsSet { get; set; }
        [Parameter] public Action<EditContext, string> blurredPassMS { get; set; }

        private List<int?> Selected()
        {
            return (SyncValue as int?[])?.ToList() ?? new List<int?>();
        }

        private bool IsSelected(int skillsetID)
        {
            return Selected().Contains(skillsetID);
        }

        private async void OnToggle(int skillsetID, bool isChecked)
        {
            var selected = Selected();
            selected.Remove(skillsetID);
            if (isChecked)
                selected.Add(skillsetID);
            SyncValue = (TValue)(object)selected.ToArray();
            await SyncValueChanged.InvokeAsync(SyncValue);
            skillsSet?.Invoke(SyncValue);
            if (pageData != null)
                blurredPassMS?.Invoke(new EditContext(pageData), nameOfString);
        }
    }
}

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// Picks several hierarchy levels from DataSource by their HierarchyDefinitionID. The chosen IDs are the value
    /// (an int?[]); each change is passed back through SyncValueChanged and hierarchySet, and reported for
    /// validation of nameOfString on pageData through blurredPassMS. The label is the company's rename of
    /// entityType's nameOfString when it has one, else defaultNameOfString in the regional wording.
    /// </summary>
    public partial class HierarchyMultiSelectField<TValue> : ComponentBase
    {
        [Parameter] public Type entityType { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public string nameOfString { get; set; }
        [Parameter] public string defaultNameOfString { get; set; }
        [Parameter] public object pageData { get; set; }
        [Parameter] public List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; }
        [Parameter] public List<RegionalVocab> regionalVocab { get; set; }
        [Parameter] public List<MiniHierarchyDefinitions> DataSource { get; set; }
        [Parameter] public TValue SyncValue { get; set; }
        [Parameter] public EventCallback<TValue> SyncValueChanged { get; set; }
        [Parameter] public Action<TValue> hierarchySet { get; set; }
        [Parameter] public Action<EditContext, string> blurredPassMS { get; set; }

        private string Label()
        {
            var renamed = renameFields?.FirstOrDefault(x => entityType != null && x.ID == entityType.Name + "-" + nameOfString);
            if (renamed != null)
                return renamed.FieldName;
            string label = defaultNameOfString ?? "";
            foreach (var vocab in regionalVocab ?? new List<RegionalVocab>())
            {
                if (vocab.MergeName != null)
                    label = label.Replace(vocab.MergeName, vocab.MergeValue);
            }
            return label.Replace("{", "").Replace("}", "");
        }

        private List<int?> Selected()
        {
            return (SyncValue as int?[])?.ToList() ?? new List<int?>();
        }

        private bool IsSelected(int hierarchyDefinitionID)
        {
            return Selected().Contains(hierarchyDefinitionID);
        }

        private async void OnToggle(int hierarchyDefinitionID, bool isChecked)
        {
            var selected = Selected();
            selected.Remove(hierarchyDefinitionID);
            if (isChecked)
                selected.Add(hierarchyDefinitionID);
            SyncValue = (TValue)(object)selected.ToArray();
            await SyncValueChanged.InvokeAsync(SyncValue);
            hierarchySet?.Invoke(SyncValue);
            if (pageData != null)
                blurredPassMS?.Invoke(new EditContext(pageData), nameOfString);
        }
    }
}

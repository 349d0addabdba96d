using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;

    /// <summary>
    /// The user picker of a record whose user field holds the user's id (a Guid, MiniUser.UserID), where
    /// UsersDropDownListField holds the profile number. The label is defaultNameOfString, or the company's
    /// rename of "&lt;entity type&gt;-&lt;nameOfString&gt;", with the regional vocabulary merged in; a rename
    /// marked not visible hides the picker. Enabled while Disabled is true (callers pass their edit permission).
    /// Picking a user sets CustomUValue and tells CustomUValueChanged, CValueChanged and CValueSelect.
    /// </summary>
    public partial class UsersDropDownListFieldUseID : ComponentBase
    {
        [Parameter] public bool Disabled { get; set; } = true;
        [Parameter] public Type entityType { get; set; }
        [Parameter] public List<RenameField> renameFields { get; set; }
        [Parameter] public List<RegionalVocab> regionalVocab { get; set; }
        [Parameter] public string nameOfString { get; set; }
        [Parameter] public string defaultNameOfString { get; set; }
        [Parameter] public object pageData { get; set; }
        [Parameter] public List<MiniUser> DataSource { get; set; } = new List<MiniUser>();
        [Parameter] public Guid? CustomUValue { get; set; }
        [Parameter] public EventCallback<Guid?> CustomUValueChanged { get; set; }
        [Parameter] public Action<EditContext, string> blurredPassMS { get; set; }
        [Parameter] public Action CValueSelect { get; set; }
        [Parameter] public Action<Guid?> CValueChanged { get; set; }

        public string genericPickerVal { get; set; } = "User";
        public string genericTextBoxVis { get; set; } = "block";

        protected override void OnParametersSet()
        {
            string label = defaultNameOfString ?? genericPickerVal;
            if (label != null && regionalVocab != null)
            {
                foreach (RegionalVocab item in regionalVocab)
                {
                    if (item.MergeName != null)
                    {
                        label = label.Replace(item.MergeName, item.MergeValue);
                    }
                }
            }
            genericTextBoxVis = "block";
            if (entityType != null && renameFields != null)
            {
                RenameField renamed = renameFields.FirstOrDefault(x => x.ID == entityType.Name + "-" + nameOfString);
                if (renamed != null)
                {
                    label = renamed.FieldName;
                    genericTextBoxVis = renamed.IsVisible ? "block" : "none";
                }
            }
            genericPickerVal = label;
        }

        private async Task valueChanged(Guid? value)
        {
            CustomUValue = value;
            await CustomUValueChanged.InvokeAsync(value);
            CValueChanged?.Invoke(value);
            CValueSelect?.Invoke();
        }
    }
}

/*
 * Represents one field placed on a custom form, holding its position, size, font and value as
 * text, a check state or bytes. A field can be the link target of other fields. When a linkable
 * field's value is set through FieldContent, FieldIsChecked or FieldData, the value is copied into
 * every field in InverseLinker and PropertyChanged is raised. Writing Content, IsChecked or Data
 * directly skips both the copying and the notification.
 */
#nullable disable
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using static mibetix.shared.ModelsEx.CustomFieldTypes;

namespace mibetix.shared.ModelsCore;

public class Activities_Items_CustomFieldDetailsNID : INotifyPropertyChanged
{
    public long FieldID { get; set; }
    public long FormID { get; set; }
    public int FieldX { get; set; }
    public int FieldY { get; set; }
    public double FieldH { get; set; }
    public double FieldW { get; set; }
    public int FontSize { get; set; }
    public byte[] Data { get; set; }
    public string Content { get; set; }
    public bool IsChecked { get; set; }
    public int FieldType { get; set; }
    public bool Required { get; set; }
    public long? MobileOrder { get; set; }
    public int? ColumnNum { get; set; }
    public string TableColumnID { get; set; }
    public int? TableRowID { get; set; }
    public long? CertNumberStartValue { get; set; }
    public int? CertNumberIncrementValue { get; set; }
    public bool? IsFooterField { get; set; }
    public bool? IsLinkable { get; set; }
    public long? LinkerID { get; set; }
    public bool? IsLinked { get; set; }
    public byte? CustomTableFieldAlign { get; set; }
    public string CustomFieldName { get; set; }
    public bool? IsMultiLine { get; set; }
    public string FontName { get; set; }
    public int? FontStyle { get; set; }

    public virtual Activities_Items_CustomFormDetailsNID Form { get; set; }
    public virtual Activities_Items_CustomFieldDetailsNID? Linker { get; set; }
    /// <summary>
    /// Multiple fields can be linked to this one if it is linkable.
    /// </summary>
    public virtual ICollection<Activities_Items_CustomFieldDetailsNID> InverseLinker { get; set; } = new List<Activities_Items_CustomFieldDetailsNID>();

    public event PropertyChangedEventHandler? PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
        // Raise the PropertyChanged event, passing the name of the property whose value has changed.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    #region ExtendedProperties
    /// <summary>
    /// Casts the stored integer to ToolType. A number that is not defined in the enum still casts
    /// and comes out as an unnamed value.
    /// </summary>
    public ToolType CustomFieldType => (ToolType)FieldType;
    /// <summary>
    /// Exposes the owning form typed only as object.
    /// </summary>
    public object Parent => Form;
    public Guid? tempID { get; set; }
    public string FieldContent
    {
        // Each linked field is updated through its own FieldContent setter. If a linked field is
        // itself linkable, the value therefore keeps spreading down its own InverseLinker, and
        // each field raises its own notification.
        get => Content; set
        {
            Content = value;
            // A null or false IsLinkable means only this field changes.
            if (IsLinkable == true)
                foreach (Activities_Items_CustomFieldDetailsNID @field in InverseLinker)
                    @field.FieldContent = value;
            OnPropertyChanged(nameof(FieldContent));
        }
    }
    public bool FieldIsChecked
    {
        get => IsChecked; set
        {
            IsChecked = value;
            // This propagates through the FieldIsChecked setter in the same way FieldContent does,
            // so a chain of linkable fields gets the check state at every level.
            if (IsLinkable == true)
                foreach (Activities_Items_CustomFieldDetailsNID @field in InverseLinker)
                    @field.FieldIsChecked = value;
            OnPropertyChanged(nameof(FieldIsChecked));
        }
    }
    public byte[] FieldData
    {
        get => Data; set
        {
            Data = value;
            // This writes Data directly on each linked field rather than going through FieldData.
            // The byte value therefore reaches only direct links, and those fields raise no
            // PropertyChanged of their own.
            if (IsLinkable == true)
                foreach (Activities_Items_CustomFieldDetailsNID @field in InverseLinker)
                    @field.Data = value;
            OnPropertyChanged(nameof(FieldData));
        }
    }
    #endregion
}

/*
 * Describes a custom form layout with title and logo placement, background colour and flags that
 * mark which documents the form serves, and owns its field collection. The bool wrapper properties
 * read the nullable flags, treating null as false, and raise PropertyChanged on set. AddField and
 * AddCopyField build a new field with a name from GetComponentName, which scans the fields already
 * in the collection. The new field points at this form but is returned without being added, so the
 * caller adds it. A second field created before the first is added would get the same name.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using mibetix.shared.ModelsEx;
using static mibetix.shared.ModelsEx.CustomFieldTypes;

namespace mibetix.shared.ModelsCore;

public class Activities_Items_CustomFormDetailsNID : INotifyPropertyChanged
{
    public long FormID { get; set; }

    public long? ActivityItemID { get; set; }

    public bool ShowTitle { get; set; }

    public int TitleX { get; set; }

    public int TitleY { get; set; }

    public double TitleH { get; set; }

    public double TitleW { get; set; }

    public string BackColor { get; set; }

    public int TitleSize { get; set; }

    public bool ShowLogo { get; set; }

    public int LogoX { get; set; }

    public int LogoY { get; set; }

    public double LogoH { get; set; }

    public double LogoW { get; set; }

    public string TitleText { get; set; }

    public bool? ShowOnCustPDF { get; set; }

    public bool? ShowOnReceipt { get; set; }

    public bool? JobSheet1 { get; set; }

    public bool? JobSheet2 { get; set; }

    public bool? JobSheet3 { get; set; }

    public bool? AsInvoice { get; set; }

    public bool? JobSheet4 { get; set; }

    public int? PrefIndex { get; set; }

    public bool? IsLandscape { get; set; }

    public bool? IsMobileForm { get; set; }

    public bool? ViewFormInJobDetails { get; set; }

    public bool? IsQuoteForm { get; set; }

    public bool? IsInvoiceForm { get; set; }

    public bool? IsJobForm { get; set; }

    public bool? IsReceiptForm { get; set; }

    public int? ColumnNum { get; set; }

    public bool? IsPurchaseForm { get; set; }

    public int? SetCertNumber { get; set; }

    public bool? IsSalesInvoiceForm { get; set; }

    public bool? IsCreditForm { get; set; }

    public decimal? FooterHeight { get; set; }

    public bool? Inactive { get; set; }

    public Guid? AssetID { get; set; }

    public string FontName { get; set; }

    public int? FontStyle { get; set; }

    public long? OrderID { get; set; }

    public virtual ICollection<Activities_Items_CustomFieldDetailsNID> Activities_Items_CustomFieldDetailsNID { get; set; } = new List<Activities_Items_CustomFieldDetailsNID>();

    public virtual Activities_Items ActivityItem { get; set; }

    public virtual Assets Asset { get; set; }

    public virtual Orders Order { get; set; }
    #region ExtendedProperties
    public event PropertyChangedEventHandler? PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
        // Raise the PropertyChanged event, passing the name of the property whose value has changed.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    #region Properties
    public Guid? tempFormID { get; set; }
    /// <summary>
    /// Reading treats a null IsQuoteForm as false. Setting writes only IsQuoteForm.
    /// </summary>
    public bool IsCustomQuoteForm
    {
        get
        {
            if (IsQuoteForm.HasValue)
                if (IsQuoteForm.Value)
                    return true;
            return false;
        }
        set
        {
            IsQuoteForm = value;
            OnPropertyChanged(nameof(IsCustomQuoteForm));
        }
    }
    /// <summary>
    /// Reads true when either IsInvoiceForm or AsInvoice is true. The setter writes only
    /// IsInvoiceForm, so setting false still reads true while AsInvoice is true.
    /// </summary>
    public bool IsCustomInvoiceForm
    {
        get
        {
            if ((IsInvoiceForm.HasValue && IsInvoiceForm.Value) || (AsInvoice.HasValue && AsInvoice.Value))
                return true;
            return false;
        }
        set
        {
            IsInvoiceForm = value;
            OnPropertyChanged(nameof(IsCustomInvoiceForm));
        }
    }
    /// <summary>
    /// Reads true when IsJobForm is true, and also as a fallback when the form is none of quote,
    /// invoice or receipt. A form with every flag null therefore reads as a job form. Setting false
    /// has no visible effect unless one of the other types is true.
    /// </summary>
    public bool IsCustomJobForm
    {
        get
        {
            if ((IsJobForm.HasValue && IsJobForm.Value) || (!IsCustomQuoteForm && !IsCustomInvoiceForm && !IsCustomReceiptForm))
                return true;
            return false;
        }
        set
        {
            IsJobForm = value;
            OnPropertyChanged(nameof(IsCustomJobForm));
        }
    }
    /// <summary>
    /// ShowOnReceipt alone is enough to make this read true. The setter writes only IsReceiptForm.
    /// </summary>
    public bool IsCustomReceiptForm
    {
        get
        {
            if ((IsReceiptForm.HasValue && IsReceiptForm.Value) || (ShowOnReceipt.HasValue && ShowOnReceipt.Value == true))
                return true;
            return false;
        }
        set
        {
            IsReceiptForm = value;
            OnPropertyChanged(nameof(IsCustomReceiptForm));
        }
    }
    /// <summary>
    /// Returns the highest MobileOrder among the fields. For example, orders 3, null and 7 give 7.
    /// The default comparer ranks null below any number, so the result is null, and the method
    /// returns 0, only when every order is null. Fields made by AddField start at -1, so a form
    /// holding only such fields returns -1. Convert.ToInt32 throws OverflowException when the value
    /// is outside the int range.
    /// </summary>
    public int GetLastMobileNumber()
    {
        // An empty field collection returns 0.
        if (Activities_Items_CustomFieldDetailsNID.Count() > 0)
        {
            Activities_Items_CustomFieldDetailsNID lastmobileCustomFieldDetailsNID =
               this.Activities_Items_CustomFieldDetailsNID.OrderByDescending(x => x.MobileOrder).FirstOrDefault();
            if (lastmobileCustomFieldDetailsNID == null)
                return 0;
            if (lastmobileCustomFieldDetailsNID.MobileOrder == null)
                return 0;
            return Convert.ToInt32(lastmobileCustomFieldDetailsNID.MobileOrder);
        }
        return 0;
    }
    #endregion
    #region Methods
    /// <summary>
    /// Builds a field from the values the caller supplies, normally taken from an existing field.
    /// MobileOrder is reset to -1 and a fresh name is generated for the new field.
    /// </summary>
    public Activities_Items_CustomFieldDetailsNID AddCopyField(int type, int fontSize, bool isChecked, bool required, double defaultwidth, double defaultheight, byte[] data, string content, System.Drawing.Point p)
    {
        Activities_Items_CustomFieldDetailsNID newField =
            new Activities_Items_CustomFieldDetailsNID
            {
                FieldW = defaultwidth,
                FieldH = defaultheight,
                FieldType = type,
                FieldX = Convert.ToInt32(p.X),
                FieldY = Convert.ToInt32(p.Y),
                Data = data,
                Content = content,
                CustomFieldName = GetComponentName(type),
                FontSize = fontSize,
                IsChecked = isChecked,
                MobileOrder = -1,
                Required = required,
                Form = this,
            };
        return newField;
    }
    /// <summary>
    /// A missing width defaults to 100 and a missing height to 25. Font size is fixed at 11, and
    /// the new field starts unchecked, not required and with MobileOrder -1.
    /// </summary>
    public Activities_Items_CustomFieldDetailsNID AddField(int type, int? defaultwidth, int? defaultheight, string defaultContent, System.Drawing.Point p)
    {
        Activities_Items_CustomFieldDetailsNID newField =
            new Activities_Items_CustomFieldDetailsNID
            {
                FieldW = !defaultwidth.HasValue ? 100 : defaultwidth.Value,
                FieldH = !defaultheight.HasValue ? 25 : defaultheight.Value,
                FieldType = type,
                FieldX = Convert.ToInt32(p.X),
                FieldY = Convert.ToInt32(p.Y),
                Content = defaultContent,
                CustomFieldName = GetComponentName(type),
                FontSize = 11,
                IsChecked = false,
                MobileOrder = -1,
                Required = false,
                Form = this
            };
        return newField;
    }
    /// <summary>
    /// Picks the next free name for the given field type. If the default name is "Box" and fields
    /// "Box" and "Box2" exist, num goes from -1 to 0 and then to 2, and the method returns "Box3".
    /// With no such field, num rises from -1 to 0 and the bare "Box" is returned. If only "Box"
    /// exists, the result is "Box1".
    /// </summary>
    private string GetComponentName(int itemTypeID)
    {
        int num = -1;

        string name = GetDefaultName(itemTypeID);

        // The loop iterates the object array through dynamic, so FieldType and CustomFieldName are
        // resolved at run time.
        foreach (dynamic field in Fields)
        {
            int num2 = 0;
            if (field.FieldType == itemTypeID && !string.IsNullOrEmpty(field.CustomFieldName) && (field.CustomFieldName as string).IndexOf(name) == 0)
            {
                // An exact match counts as number 0, but only if no numbered name has been seen
                // yet, so it never lowers a higher number.
                if (((field.CustomFieldName as string)?.Equals(name) ?? false) && num < 0)
                {
                    num = 0;
                    continue;
                }

                // Splits on every character of the default name treated as a set, not on the name
                // as a whole. "Box12" leaves "12", while a suffix that contains any of those
                // letters breaks into several pieces and is ignored.
                string[] array = (field.CustomFieldName as string)?.Split(name.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Keeps the largest numeric suffix found so far.
                if (array.Length == 1 && int.TryParse(array[0], out num2) && num <= num2)
                    num = num2;
            }
        }

        num++;
        if (num == 0)
            return name;
        return name + num;
    }
    private string GetDefaultName(int itemTypeID)
    {
        // An undefined value gives a readable placeholder, for example 999 gives "Unknown
        // component (999)".
        if (!Enum.IsDefined(typeof(ToolType), itemTypeID))
            return "Unknown component (" + itemTypeID + ")";
        return Enum.GetName(typeof(ToolType), itemTypeID);
    }

    /// <summary>
    /// Converts the fields collection to an array type object.
    /// </summary>
    public object[] Fields
    {
        // Returns a new array on every read, so changes to the array do not touch the collection.
        get
        {
            return Activities_Items_CustomFieldDetailsNID.ToArray<Activities_Items_CustomFieldDetailsNID>();
        }
    }

    public bool IsFormLandscape
    {
        get
        {
            if (IsLandscape == true)
                return true;
            return false;
        }
        // Besides its own notification, the setter raises change notifications under the names
        // Height, Width, HeightPadding and WidthPadding. Anything bound to those names re-reads
        // them when the orientation flips.
        set
        {
            IsLandscape = value;
            OnPropertyChanged("Height");
            OnPropertyChanged("Width");
            OnPropertyChanged("HeightPadding");
            OnPropertyChanged("WidthPadding");
            OnPropertyChanged(nameof(IsFormLandscape));
        }
    }
    /// <summary>
    /// BackColor is read as four comma-separated decimal bytes in alpha, red, green, blue order.
    /// For example, "255,0,128,255" gives opaque alpha, red 0, green 128 and blue 255. Null, empty
    /// or any count other than four parts gives White. A part that is not a number, or is above
    /// 255, makes Convert.ToByte throw.
    /// </summary>
    public System.Drawing.Color GetBackColor()
    {
        if (string.IsNullOrEmpty(this.BackColor))
            return System.Drawing.Color.White;

        string[] aRGB = this.BackColor.Split(',');

        if (aRGB.Length == 4)
        {
            return System.Drawing.Color.FromArgb(Convert.ToByte(aRGB[0]),
                                               Convert.ToByte(aRGB[1]),
                                               Convert.ToByte(aRGB[2]),
                                               Convert.ToByte(aRGB[3]));
        }
        return System.Drawing.Color.White;
    }

    #endregion
    #endregion
}

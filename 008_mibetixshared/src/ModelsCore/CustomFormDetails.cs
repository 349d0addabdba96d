/*
 * Holds the layout and settings of one custom form and derives display values from them. Nullable
 * flags record which kind of form this is; the IsCustom* wrappers read them as plain booleans and,
 * when set to true, clear the other flags, while CustomFormTypeIndex and Formtype2 map the chosen
 * kind to a number or a label. Page Height and Width depend on the landscape flag and on the
 * company country read from the session store, and the footer and padding values build on them.
 * Clone, CopyFrom and Equals work over the scalar settings and the CustomFieldDetails collection.
 */
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using mibetix.Tools;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using System.Runtime.CompilerServices;
using System.Text;

namespace mibetix.shared.ModelsCore;

public class CustomFormDetails : INotifyPropertyChanged, IEquatable<CustomFormDetails>, ICloneable, IDisposable, IAsyncDisposable
{
	public Guid FormID { get; set; }

	public bool ShowTitle { get; set; }

	public int TitleX { get; set; }

	public int TitleY { get; set; }

	public double TitleH { get; set; }

	public double TitleW { get; set; }

	/// <summary>
	/// Stored as comma-separated alpha, red, green and blue parts, which GetBackColor parses.
	/// </summary>
	public string BackColor { get; set; }

	public int TitleSize { get; set; }

	public bool ShowLogo { get; set; }

	public int LogoX { get; set; }

	public int LogoY { get; set; }

	/// <summary>
	/// LogoH and LogoW are also reached through ScaleLogoH and ScaleLogoW, which can keep their
	/// ratio when one of them changes.
	/// </summary>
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

	/// <summary>
	/// The form-kind flags below stay null until set; a null flag reads as false through the
	/// matching IsCustom* property.
	/// </summary>
	public bool? IsQuoteForm { get; set; }

	public bool? IsInvoiceForm { get; set; }

	public bool? IsJobForm { get; set; }

	public bool? IsReceiptForm { get; set; }

	public int? ColumnNum { get; set; }

	public bool? IsPurchaseForm { get; set; }

	public int? SetCertNumber { get; set; }

	public bool? IsSalesInvoiceForm { get; set; }

	public bool? IsCreditForm { get; set; }

	public bool? IsUserForm { get; set; }

	/// <summary>
	/// Null here means FormFooterHeight falls back to 20.
	/// </summary>
	public decimal? FooterHeight { get; set; }

	public bool? IsAssetForm { get; set; }

	public string FontName { get; set; }

	public int? FontStyle { get; set; }

	public string LastupdatedBy { get; set; }

	public string CreatedBy { get; set; }

	public DateTime? LastUpdated { get; set; }

	public DateTime? DateAdded { get; set; }




    public async ValueTask DisposeAsync()
    {
    }



    public async void Dispose()
	{
	}

    public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// The handler is copied to a local first, so a subscriber removed between the null check and
	/// the call cannot cause a null invocation.
	/// </summary>
	protected virtual void OnPropertyChanged(string propertyName)
	{
		PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
		if (propertyChanged != null)
		{
			propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}



	/// <summary>
	/// Joins the ActivityItemType names of all associations with ", " as the separator, then drops
	/// the last character. Returns null when the association collection is null or when reading any
	/// name throws, for example when an association has no ActivityItemType.
	/// </summary>
	public string Formjobtype2
	{
		get
		{
			string text = "";
			if (CustomFormAssociations != null)
			{
				try
				{
					text = CustomFormAssociations.Aggregate(text, (string current, CustomFormAssociations association) => current + association.ActivityItemType.Name + ", ");
				}
				catch (Exception)
				{
					return null;
				}
				if (text.Length > 1)
				{
					return text.Remove(text.Length - 1, 1);
				}
				return text;
			}
			return null;
		}
	}

	/// <summary>
	/// Checks the flags in a fixed order and returns the label of the first one set, so if raw
	/// flags were set so that several are true, the earliest check wins. When no flag is set it
	/// returns "Job Form", while CustomFormTypeIndex returns -1 for the same state.
	/// </summary>
	public string Formtype2
	{
		get
		{
			if (IsCustomQuoteForm)
			{
				return "Estimate Form";
			}
			if (IsCustomJobForm)
			{
				return "Job Form";
			}
			if (IsCustomInvoiceForm)
			{
				return "Sales Order Form";
			}
			if (IsCustomReceiptForm)
			{
				return "Despatch Form";
			}
			if (IsCustomPurchaseForm)
			{
				return "Purchase Order Form";
			}
			if (IsCustomCreditForm)
			{
				return "Credit Form";
			}
			if (IsCustomSalesInvoiceForm)
			{
				return "Invoice Form";
			}
			if (IsCustomUserForm)
			{
				return "User Form";
			}
			if (IsCustomAssetForm)
			{
				return "Asset Form";
			}
			return "Job Form";
		}
	}

/// <summary>
/// Builds a new collection on every read, so callers never share or change a stored list. These IDs
/// run Estimate 0, Job 1, Sales Order 2 and so on, which is not the same order as
/// CustomFormTypeIndex, where Job is 0 and Estimate is 1.
/// </summary>
public ObservableCollection<CustomFormTypes> DefaultFormTypes
	{
		get
		{
			ObservableCollection<CustomFormTypes> observableCollection = new ObservableCollection<CustomFormTypes>();
			if (this != null)
			{
				observableCollection.Add(new CustomFormTypes
				{
					ID = 0,
					Text = "Estimate Form"
				});
				observableCollection.Add(new CustomFormTypes
				{
					ID = 1,
					Text = "Job Form"
				});
				observableCollection.Add(new CustomFormTypes
				{
					ID = 2,
					Text = "Sales Order Form"
				});
				observableCollection.Add(new CustomFormTypes
				{
					ID = 3,
					Text = "Despatch Form"
				});
				observableCollection.Add(new CustomFormTypes
				{
					ID = 4,
					Text = "Purchase Order Form"
				});
				observableCollection.Add(new CustomFormTypes
				{
					ID = 5,
					Text = "Credit Form"
				});
				observableCollection.Add(new CustomFormTypes
				{
					ID = 6,
					Text = "Invoice Form"
				});
				observableCollection.Add(new CustomFormTypes
				{
					ID = 7,
					Text = "User Form"
				});
				observableCollection.Add(new CustomFormTypes
				{
					ID = 8,
					Text = "Asset Form"
				});
			}
			return observableCollection;
		}
	}

	/// <summary>
	/// A null or empty string gives white, as does a string without exactly four comma-separated
	/// parts. For "255,0,128,255" the parts become alpha 255, red 0, green 128, blue 255. A part
	/// that is not a number from 0 to 255 makes Convert.ToByte throw instead of falling back.
	/// </summary>
	public Color GetBackColor()
	{
		if (string.IsNullOrEmpty(BackColor))
		{
			return Color.White;
		}
		string[] array = BackColor.Split(',', StringSplitOptions.None);
		if (array.Length == 4)
		{
			return Color.FromArgb(Convert.ToByte(array[0]), Convert.ToByte(array[1]), Convert.ToByte(array[2]), Convert.ToByte(array[3]));
		}
		return Color.White;
	}

	/// <summary>
	/// Setting true first clears every other kind flag and then sets this one, so only one kind
	/// reads true afterwards. Setting false clears only this flag and leaves the others as they
	/// were, so the form may end up with no kind. No PropertyChanged is raised here.
	/// </summary>
	public bool IsCustomQuoteForm
	{
		get
		{
			bool? isQuoteForm = IsQuoteForm;
			if (!isQuoteForm.HasValue)
			{
				return false;
			}
			return isQuoteForm.GetValueOrDefault();
		}
		set
		{
			if (value)
			{
				IsReceiptForm = false;
				IsInvoiceForm = false;
				IsJobForm = false;
				IsPurchaseForm = false;
				IsSalesInvoiceForm = false;
				IsCreditForm = false;
				IsUserForm = false;
				IsAssetForm = false;
			}
			IsQuoteForm = value;
		}
	}

	public bool IsCustomInvoiceForm
	{
		get
		{
			bool? isInvoiceForm = IsInvoiceForm;
			if (!isInvoiceForm.HasValue)
			{
				return false;
			}
			return isInvoiceForm.GetValueOrDefault();
		}
		set
		{
			if (value)
			{
				IsQuoteForm = false;
				IsReceiptForm = false;
				IsJobForm = false;
				IsPurchaseForm = false;
				IsSalesInvoiceForm = false;
				IsCreditForm = false;
				IsUserForm = false;
				IsAssetForm = false;
			}
			IsInvoiceForm = value;
		}
	}

	/// <summary>
	/// The getter checks kinds in the order job, quote, sales order, purchase, receipt, sales
	/// invoice, credit, user, asset, and returns the first match's index from 0 to 8, or -1 when
	/// none is set.
	/// </summary>
	public int CustomFormTypeIndex
	{
		get
		{
			if (IsCustomJobForm)
			{
				return 0;
			}
			if (IsCustomQuoteForm)
			{
				return 1;
			}
			if (IsCustomInvoiceForm)
			{
				return 2;
			}
			if (IsCustomPurchaseForm)
			{
				return 3;
			}
			if (IsCustomReceiptForm)
			{
				return 4;
			}
			if (IsCustomSalesInvoiceForm)
			{
				return 5;
			}
			if (IsCustomCreditForm)
			{
				return 6;
			}
			if (IsCustomUserForm)
			{
				return 7;
			}
			if (IsCustomAssetForm)
			{
				return 8;
			}
			return -1;
		}
		// The flag setters run only when the value differs from the current index, and each sets
		// one kind and clears the rest. A value outside 0 to 8 matches no branch and leaves the
		// flags alone. PropertyChanged for this name is raised every time, even when nothing
		// changed.
		set
		{
			if (value != CustomFormTypeIndex)
			{
				CustomFieldDetails.Any();
				if (value == 0)
				{
					IsCustomJobForm = true;
				}
				if (value == 1)
				{
					IsCustomQuoteForm = true;
				}
				if (value == 2)
				{
					IsCustomInvoiceForm = true;
				}
				if (value == 3)
				{
					IsCustomPurchaseForm = true;
				}
				if (value == 4)
				{
					IsCustomReceiptForm = true;
				}
				if (value == 5)
				{
					IsCustomSalesInvoiceForm = true;
				}
				if (value == 6)
				{
					IsCustomCreditForm = true;
				}
				if (value == 7)
				{
					IsCustomUserForm = true;
				}
				if (value == 8)
				{
					IsCustomAssetForm = true;
				}
			}
			OnPropertyChanged("CustomFormTypeIndex");
		}
	}

	/// <summary>
	/// Same exclusive pattern as IsCustomQuoteForm: true clears the other kinds before setting the
	/// job flag.
	/// </summary>
	public bool IsCustomJobForm
	{
		get
		{
			bool? isJobForm = IsJobForm;
			if (!isJobForm.HasValue)
			{
				return false;
			}
			return isJobForm.GetValueOrDefault();
		}
		set
		{
			if (value)
			{
				IsQuoteForm = false;
				IsInvoiceForm = false;
				IsReceiptForm = false;
				IsPurchaseForm = false;
				IsSalesInvoiceForm = false;
				IsCreditForm = false;
				IsUserForm = false;
				IsAssetForm = false;
			}
			IsJobForm = value;
		}
	}

	public bool IsCustomSalesInvoiceForm
	{
		get
		{
			bool? isSalesInvoiceForm = IsSalesInvoiceForm;
			if (!isSalesInvoiceForm.HasValue)
			{
				return false;
			}
			return isSalesInvoiceForm.GetValueOrDefault();
		}
		set
		{
			if (value)
			{
				IsQuoteForm = false;
				IsInvoiceForm = false;
				IsReceiptForm = false;
				IsPurchaseForm = false;
				IsCreditForm = false;
				IsJobForm = false;
				IsUserForm = false;
				IsAssetForm = false;
			}
			IsSalesInvoiceForm = value;
		}
	}

	/// <summary>
	/// The clearing list also sets IsUserForm to false, but the assignment after it puts the new
	/// value back, so the result matches the other kinds.
	/// </summary>
	public bool IsCustomUserForm
	{
		get
		{
			bool? isUserForm = IsUserForm;
			if (!isUserForm.HasValue)
			{
				return false;
			}
			return isUserForm.GetValueOrDefault();
		}
		set
		{
			if (value)
			{
				IsQuoteForm = false;
				IsInvoiceForm = false;
				IsReceiptForm = false;
				IsPurchaseForm = false;
				IsCreditForm = false;
				IsSalesInvoiceForm = false;
				IsJobForm = false;
				IsUserForm = false;
				IsAssetForm = false;
			}
			IsUserForm = value;
		}
	}

	/// <summary>
	/// The clearing list includes IsAssetForm itself; the last assignment restores the value given.
	/// </summary>
	public bool IsCustomAssetForm
	{
		get
		{
			bool? isAssetForm = IsAssetForm;
			if (!isAssetForm.HasValue)
			{
				return false;
			}
			return isAssetForm.GetValueOrDefault();
		}
		set
		{
			if (value)
			{
				IsQuoteForm = false;
				IsInvoiceForm = false;
				IsReceiptForm = false;
				IsPurchaseForm = false;
				IsCreditForm = false;
				IsSalesInvoiceForm = false;
				IsJobForm = false;
				IsUserForm = false;
				IsAssetForm = false;
			}
			IsAssetForm = value;
		}
	}

	public bool IsCustomCreditForm
	{
		get
		{
			bool? isCreditForm = IsCreditForm;
			if (!isCreditForm.HasValue)
			{
				return false;
			}
			return isCreditForm.GetValueOrDefault();
		}
		set
		{
			if (value)
			{
				IsQuoteForm = false;
				IsInvoiceForm = false;
				IsReceiptForm = false;
				IsPurchaseForm = false;
				IsCreditForm = false;
				IsSalesInvoiceForm = false;
				IsJobForm = false;
				IsUserForm = false;
				IsAssetForm = false;
			}
			IsCreditForm = value;
		}
	}

	public bool IsCustomPurchaseForm
	{
		get
		{
			bool? isPurchaseForm = IsPurchaseForm;
			if (!isPurchaseForm.HasValue)
			{
				return false;
			}
			return isPurchaseForm.GetValueOrDefault();
		}
		set
		{
			if (value)
			{
				IsQuoteForm = false;
				IsInvoiceForm = false;
				IsJobForm = false;
				IsReceiptForm = false;
				IsSalesInvoiceForm = false;
				IsCreditForm = false;
				IsUserForm = false;
				IsAssetForm = false;
			}
			IsPurchaseForm = value;
		}
	}

	public bool IsCustomReceiptForm
	{
		get
		{
			bool? isReceiptForm = IsReceiptForm;
			if (!isReceiptForm.HasValue)
			{
				return false;
			}
			return isReceiptForm.GetValueOrDefault();
		}
		set
		{
			if (value)
			{
				IsQuoteForm = false;
				IsInvoiceForm = false;
				IsJobForm = false;
				IsReceiptForm = false;
				IsSalesInvoiceForm = false;
				IsCreditForm = false;
				IsUserForm = false;
				IsAssetForm = false;
			}
			IsReceiptForm = value;
		}
	}

	/// <summary>
	/// Returns the highest MobileOrder among the fields, or 0 when there are no fields or the top
	/// value is null. Nulls sort lowest, so a null is only picked when every field has none. Fields
	/// made by AddField carry -1, so a form holding only such fields returns -1.
	/// </summary>
	public int GetLastMobileNumber()
	{
		if (CustomFieldDetails.Count <= 0)
		{
			return 0;
		}
		CustomFieldDetails customFieldDetails = CustomFieldDetails.OrderByDescending((CustomFieldDetails x) => x.MobileOrder).FirstOrDefault();
		if (customFieldDetails == null)
		{
			return 0;
		}
		if (!customFieldDetails.MobileOrder.HasValue)
		{
			return 0;
		}
		return Convert.ToInt32(customFieldDetails.MobileOrder);
	}

	/// <summary>
	/// Width and height default to 100 and 25 when not given. The new field starts with font size
	/// 11, MobileOrder -1, not required and not checked, gets a name unique among fields of its
	/// type, and points back to this form. It is returned but not added to CustomFieldDetails, so
	/// the caller must add it.
	/// </summary>
	public CustomFieldDetails AddField(int type, int? defaultwidth, int? defaultheight, string? defaultContent, Point p)
	{
		CustomFieldDetails customFieldDetails = new CustomFieldDetails();
		customFieldDetails.FieldID = Guid.NewGuid();
		customFieldDetails.FieldW = ((!defaultwidth.HasValue) ? 100 : defaultwidth.Value);
		customFieldDetails.FieldH = ((!defaultheight.HasValue) ? 25 : defaultheight.Value);
		customFieldDetails.FieldType = type;
		// For field type 76 the certificate numbering starts at 1 and steps by 1.
		if (type == 76)
		{
			customFieldDetails.CertNumberStartValue = 1L;
			customFieldDetails.CertNumberIncrementValue = 1;
		}
		customFieldDetails.FieldX = Convert.ToInt32(p.X);
		customFieldDetails.FieldY = Convert.ToInt32(p.Y);
		customFieldDetails.Content = defaultContent;
		customFieldDetails.FontSize = 11;
		customFieldDetails.IsChecked = false;
		customFieldDetails.MobileOrder = -1L;
		customFieldDetails.Required = false;
		customFieldDetails.CustomFieldName = GetComponentName(type);
		customFieldDetails.Form = this;
		return customFieldDetails;
	}

	/// <summary>
	/// Like AddField, but takes font, state, size, data and content from the caller, for copying an
	/// existing field. The data array reference is stored as given, so the copy shares it with the
	/// source field.
	/// </summary>
	public CustomFieldDetails AddCopyField(int type, int fontSize, bool isChecked, bool required, double defaultwidth, double defaultheight, byte[]? data, string? content, Point p)
	{
		return new CustomFieldDetails
		{
			FieldID = Guid.NewGuid(),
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
			MobileOrder = -1L,
			Required = required,
			Form = this
		};
	}

	/// <summary>
	/// Finds the highest number already used after the default name by fields of the same type and
	/// returns the next one. With no matching fields num stays -1, becomes 0, and the bare default
	/// name is returned.
	/// </summary>
	private string GetComponentName(int itemTypeID)
	{
		int num = -1;
		string defaultName = GetDefaultName(itemTypeID);
		// Fields is an object array, so each element is read through dynamic binding.
		foreach (dynamic field in Fields)
		{
			int result = 0;
			if (field.FieldType == itemTypeID)
			{
				string customFieldName = field.CustomFieldName;
				if (!string.IsNullOrEmpty(customFieldName) && customFieldName.IndexOf(defaultName) == 0)
				{
					// A field named exactly the default name counts as number 0.
					if (customFieldName.Equals(defaultName) && num < 0)
					{
						num = 0;
					}
					else
					{
						// The split removes every character that appears in the default name, not
						// the name as a whole. For default "Label" and existing names "Label" and
						// "Label2", "Label" sets num to 0 and "Label2" splits to "2" and sets num
						// to 2, so the result is "Label3". With only "Label" present the result is
						// "Label1".
						string[] array = customFieldName.Split(defaultName.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
						if (array.Length == 1 && int.TryParse(array[0], out result) && num <= result)
						{
							num = result;
						}
					}
				}
			}
		}
		num++;
		if (num == 0)
		{
			return defaultName;
		}
		return defaultName + num;
	}

	/// <summary>
	/// Uses the ToolType enum member name for the number, or a text holding the number when the
	/// enum has no such member.
	/// </summary>
	private string GetDefaultName(int itemTypeID)
	{
		if (!Enum.IsDefined(typeof(ModelsEx.CustomFieldTypes.ToolType), itemTypeID))
		{
			return "Unknown component (" + itemTypeID + ")";
		}
		return Enum.GetName(typeof(ModelsEx.CustomFieldTypes.ToolType), itemTypeID);
	}

	/// <summary>
	/// A new array snapshot of CustomFieldDetails on every read, so changes to the collection do
	/// not show up in an array already taken.
	/// </summary>
	public object[] Fields => CustomFieldDetails.ToArray();

/// <summary>
/// Page size plus 20 on each axis, for example 842 + 20 = 862 for a portrait A4 page.
/// </summary>
public int HeightPadding => Height + 20;

	public int WidthPadding => Width + 20;

	/// <summary>
	/// Reads the company country from the Blazor context or from the session, depending on
	/// AppContext3.isBlazor, and deserializes it to decide the paper size. The A4 branch gives 842
	/// for portrait and 595 for landscape, the other branch 792 and 612, so landscape swaps the two
	/// sides. Each read of the property repeats the session lookups.
	/// </summary>
	public int Height
	{
		get
		{
			byte[] value = new byte[500];
			if (AppContext3.isBlazor)
			{
				AppContext3.Current.TryGetValue("CompanyID", out value);
			}
			else
			{
				AppContext2.Current.Session.TryGetValue("CompanyID", out value);
			}
			Convert.ToInt64(Encoding.UTF8.GetString(value));
			byte[] value2 = new byte[500];
			if (AppContext3.isBlazor)
			{
				AppContext3.Current.TryGetValue("CompanyCountry", out value2);
			}
			else
			{
				AppContext2.Current.Session.TryGetValue("CompanyCountry", out value2);
			}
			Countries testcountry = CountryXMLHelper.deserializeCountries(Encoding.UTF8.GetString(value2));
			if (IsFormLandscape)
			{
				if (!FormSizeResolver.IsA4Format(testcountry))
				{
					return 612;
				}
				return 595;
			}
			if (!FormSizeResolver.IsA4Format(testcountry))
			{
				return 792;
			}
			return 842;
		}
	}

	/// <summary>
	/// Distance from the top of the page to the footer. For a portrait A4 page with no stored
	/// footer height, 842 - 20 = 822.
	/// </summary>
	public decimal FooterPosition => Height - FormFooterHeight;

	public decimal FormFooterHeight
	{
		get
		{
			if (!FooterHeight.HasValue)
			{
				return 20m;
			}
			return FooterHeight.Value;
		}
		// Raises FooterPosition as well, because it is derived from this value.
		set
		{
			FooterHeight = value;
			OnPropertyChanged("FormFooterHeight");
			OnPropertyChanged("FooterPosition");
		}
	}

	/// <summary>
	/// Mirror of Height: portrait A4 is 595 wide and the other branch 612, and in landscape these
	/// become 842 and 792.
	/// </summary>
	public int Width
	{
		get
		{
			byte[] value = new byte[500];
			if (AppContext3.isBlazor)
			{
				AppContext3.Current.TryGetValue("CompanyID", out value);
			}
			else
			{
				AppContext2.Current.Session.TryGetValue("CompanyID", out value);
			}
			Convert.ToInt64(Encoding.UTF8.GetString(value));
			byte[] value2 = new byte[500];
			if (AppContext3.isBlazor)
			{
				AppContext3.Current.TryGetValue("CompanyCountry", out value2);
			}
			else
			{
				AppContext2.Current.Session.TryGetValue("CompanyCountry", out value2);
			}
			Countries testcountry = CountryXMLHelper.deserializeCountries(Encoding.UTF8.GetString(value2));
			if (IsFormLandscape)
			{
				if (!FormSizeResolver.IsA4Format(testcountry))
				{
					return 792;
				}
				return 842;
			}
			if (!FormSizeResolver.IsA4Format(testcountry))
			{
				return 612;
			}
			return 595;
		}
	}

	/// <summary>
	/// True only when IsLandscape has a value and that value is true; null and false both read as
	/// portrait.
	/// </summary>
	public bool IsFormLandscape
	{
		get
		{
			bool? num = IsLandscape;
			if (num.HasValue)
			{
				num = IsLandscape;
				bool flag = false;
				if (!(num.GetValueOrDefault() == flag & num.HasValue))
				{
					return true;
				}
			}
			return false;
		}
		// Raises change notices for every size and footer value that depends on orientation, so
		// bound views redraw page dimensions.
		set
		{
			IsLandscape = value;
			OnPropertyChanged("Height");
			OnPropertyChanged("Width");
			OnPropertyChanged("HeightPadding");
			OnPropertyChanged("WidthPadding");
			OnPropertyChanged("IsFormLandscape");
			OnPropertyChanged("FormFooterHeight");
			OnPropertyChanged("FooterPosition");
		}
	}

	/// <summary>
	/// Each collection starts as an empty list, so it is not null unless a caller assigns null.
	/// </summary>
	public virtual ICollection<Asset_CustomForm_Association> Asset_CustomForm_Association { get; set; } = new List<Asset_CustomForm_Association>();


	public virtual ICollection<CustomFieldDetails> CustomFieldDetails { get; set; } = new List<CustomFieldDetails>();


	public virtual ICollection<CustomFormAssociations> CustomFormAssociations { get; set; } = new List<CustomFormAssociations>();


	public virtual ICollection<CustomFormUserAssociation> CustomFormUserAssociation { get; set; } = new List<CustomFormUserAssociation>();


	public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();


	public virtual ICollection<Assets_SubTypes> AssetSubType { get; set; } = new List<Assets_SubTypes>();


	public virtual ICollection<Assets_Types> AssetType { get; set; } = new List<Assets_Types>();


	/// <summary>
	/// Starts true, so logo resizing keeps the aspect ratio until UseLogoSizeScale is set to false.
	/// </summary>
	private bool useLogoSizeScale = true;

	/// <summary>
	/// Uses only FormID. Equals also requires equal FormID, so equal objects always give the same
	/// hash.
	/// </summary>
	public override int GetHashCode()
	{
		return FormID.GetHashCode();
	}

	/// <summary>
	/// Copies the scalar settings and builds a new CustomFieldDetails object for each field. The
	/// copy keeps the same FormID and field IDs, and each field's Data array is shared by reference
	/// with the source field.
	/// </summary>
	public object Clone()
	{
		CustomFormDetails customFormDetails = new CustomFormDetails();
		customFormDetails.AsInvoice = AsInvoice;
		customFormDetails.FormID = FormID;
		customFormDetails.ShowTitle = ShowTitle;
		customFormDetails.TitleX = TitleX;
		customFormDetails.TitleY = TitleY;
		customFormDetails.TitleH = TitleH;
		customFormDetails.TitleW = TitleW;
		customFormDetails.BackColor = BackColor;
		customFormDetails.TitleSize = TitleSize;
		customFormDetails.ShowLogo = ShowLogo;
		customFormDetails.LogoX = LogoX;
		customFormDetails.LogoY = LogoY;
		customFormDetails.LogoH = LogoH;
		customFormDetails.LogoW = LogoW;
		customFormDetails.TitleText = TitleText;
		customFormDetails.ShowOnCustPDF = ShowOnCustPDF;
		customFormDetails.ShowOnReceipt = ShowOnReceipt;
		customFormDetails.JobSheet1 = JobSheet1;
		customFormDetails.JobSheet2 = JobSheet2;
		customFormDetails.JobSheet3 = JobSheet3;
		customFormDetails.AsInvoice = AsInvoice;
		customFormDetails.JobSheet4 = JobSheet4;
		customFormDetails.PrefIndex = PrefIndex;
		customFormDetails.IsLandscape = IsLandscape;
		customFormDetails.IsMobileForm = IsMobileForm;
		customFormDetails.ViewFormInJobDetails = ViewFormInJobDetails;
		customFormDetails.IsQuoteForm = IsQuoteForm;
		customFormDetails.IsInvoiceForm = IsInvoiceForm;
		customFormDetails.IsJobForm = IsJobForm;
		customFormDetails.IsSalesInvoiceForm = IsSalesInvoiceForm;
		customFormDetails.IsCreditForm = IsCreditForm;
		customFormDetails.IsReceiptForm = IsReceiptForm;
		customFormDetails.ColumnNum = ColumnNum;
		customFormDetails.IsPurchaseForm = IsPurchaseForm;
		Fields.ToList();
		if (Fields.Any())
		{
			object[] fields = Fields;
			foreach (CustomFieldDetails customFieldDetails2 in fields)
			{
				CustomFieldDetails customFieldDetails3 = new CustomFieldDetails();
				customFieldDetails3.FormID = customFieldDetails2.FormID;
				customFieldDetails3.FieldID = customFieldDetails2.FieldID;
				customFieldDetails3.TableColumnID = customFieldDetails2.TableColumnID;
				customFieldDetails3.TableRowID = customFieldDetails2.TableRowID;
				customFieldDetails3.FieldX = customFieldDetails2.FieldX;
				customFieldDetails3.FieldY = customFieldDetails2.FieldY;
				customFieldDetails3.FieldH = customFieldDetails2.FieldH;
				customFieldDetails3.FieldW = customFieldDetails2.FieldW;
				customFieldDetails3.FontSize = customFieldDetails2.FontSize;
				customFieldDetails3.Data = customFieldDetails2.Data;
				customFieldDetails3.Content = customFieldDetails2.Content;
				customFieldDetails3.IsChecked = customFieldDetails2.IsChecked;
				customFieldDetails3.FieldType = customFieldDetails2.FieldType;
				customFieldDetails3.Required = customFieldDetails2.Required;
				customFieldDetails3.MobileOrder = customFieldDetails2.MobileOrder;
				customFieldDetails3.ColumnNum = customFieldDetails2.ColumnNum;
				customFormDetails.CustomFieldDetails.Add(customFieldDetails3);
			}
		}
		return customFormDetails;
	}

	/// <summary>
	/// Copies the same scalar settings as Clone but not FormID. Then each existing field takes its
	/// values from the source field with the same FieldID. Fields that only exist in source are not
	/// added, and an empty field collection skips this step.
	/// </summary>
	public void CopyFrom(CustomFormDetails source)
	{
		AsInvoice = source.AsInvoice;
		ShowTitle = source.ShowTitle;
		TitleX = source.TitleX;
		TitleY = source.TitleY;
		TitleH = source.TitleH;
		TitleW = source.TitleW;
		BackColor = source.BackColor;
		TitleSize = source.TitleSize;
		ShowLogo = source.ShowLogo;
		LogoX = source.LogoX;
		LogoY = source.LogoY;
		LogoH = source.LogoH;
		LogoW = source.LogoW;
		TitleText = source.TitleText;
		ShowOnCustPDF = source.ShowOnCustPDF;
		ShowOnReceipt = source.ShowOnReceipt;
		JobSheet1 = source.JobSheet1;
		JobSheet2 = source.JobSheet2;
		JobSheet3 = source.JobSheet3;
		AsInvoice = source.AsInvoice;
		JobSheet4 = source.JobSheet4;
		PrefIndex = source.PrefIndex;
		IsLandscape = source.IsLandscape;
		IsMobileForm = source.IsMobileForm;
		ViewFormInJobDetails = source.ViewFormInJobDetails;
		IsQuoteForm = source.IsQuoteForm;
		IsInvoiceForm = source.IsInvoiceForm;
		IsJobForm = source.IsJobForm;
		IsSalesInvoiceForm = source.IsSalesInvoiceForm;
		IsCreditForm = source.IsCreditForm;
		IsReceiptForm = source.IsReceiptForm;
		ColumnNum = source.ColumnNum;
		IsPurchaseForm = source.IsPurchaseForm;
		if (!CustomFieldDetails.Any())
		{
			return;
		}
		foreach (CustomFieldDetails field in CustomFieldDetails)
		{
			// Single throws if the source has no field with this ID or has more than one.
			CustomFieldDetails source2 = source.CustomFieldDetails.Single((CustomFieldDetails f) => f.FieldID == field.FieldID);
			field.CopyFrom(source2);
		}
	}

	/// <summary>
	/// Null or a different field count gives false at once. Fields are compared pairwise by
	/// position in enumeration order, so the same fields in another order make the forms unequal.
	/// The scalar comparison then requires equal FormID and equal settings.
	/// </summary>
	public bool Equals(CustomFormDetails other)
	{
		bool result = false;
		bool flag = false;
		if (other == null)
		{
			return false;
		}
		if (other.CustomFieldDetails.Count != CustomFieldDetails.Count)
		{
			return false;
		}
		if (CustomFieldDetails.Count > 0)
		{
			for (int i = 0; i < CustomFieldDetails.Count; i++)
			{
				if (other.CustomFieldDetails.ToArray()[i].Equals(CustomFieldDetails.ToArray()[i]))
				{
					flag = true;
					continue;
				}
				return false;
			}
		}
		else if (CustomFieldDetails.Count < 1)
		{
			flag = true;
		}
		if (FormID == other.FormID && ShowTitle == other.ShowTitle && TitleX == other.TitleX && TitleY == other.TitleY && TitleH.Equals(other.TitleH) && TitleW.Equals(other.TitleW) && BackColor == other.BackColor && TitleSize == other.TitleSize && ShowLogo == other.ShowLogo && LogoX == other.LogoX && LogoY == other.LogoY && LogoH.Equals(other.LogoH) && LogoW.Equals(other.LogoW) && TitleText == other.TitleText && ShowOnCustPDF == other.ShowOnCustPDF && ShowOnReceipt == other.ShowOnReceipt && JobSheet1 == other.JobSheet1 && JobSheet2 == other.JobSheet2 && JobSheet3 == other.JobSheet3 && AsInvoice == other.AsInvoice && JobSheet4 == other.JobSheet4 && PrefIndex == other.PrefIndex && IsLandscape == other.IsLandscape && IsMobileForm == other.IsMobileForm && ViewFormInJobDetails == other.ViewFormInJobDetails && IsQuoteForm == other.IsQuoteForm && IsInvoiceForm == other.IsInvoiceForm && IsJobForm == other.IsJobForm && IsSalesInvoiceForm == other.IsSalesInvoiceForm && IsCreditForm == other.IsCreditForm && IsReceiptForm == other.IsReceiptForm && ColumnNum == other.ColumnNum && IsPurchaseForm == other.IsPurchaseForm && flag)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// When scaling is on, the width follows the new height at the old ratio. With LogoW 200 and
	/// LogoH 100, setting 50 gives width round(200 / 100 * 50) = 100. With LogoW 50 and LogoH 100,
	/// setting 200 gives width round(200 / (100 / 50)) = 100. A zero current dimension makes the
	/// division produce infinity or NaN.
	/// </summary>
	public double ScaleLogoH
	{
		get
		{
			return LogoH;
		}
		set
		{
			if (useLogoSizeScale)
			{
				if (LogoW >= LogoH)
				{
					// Math.Round rounds halves to the even number, so 2.5 becomes 2.
					double logoW = Math.Round(LogoW / LogoH * value);
					LogoW = logoW;
				}
				else
				{
					double num = Math.Round(value / (LogoH / LogoW));
					LogoW = num;
				}
			}
			LogoH = value;
			OnPropertyChanged("ScaleLogoW");
			OnPropertyChanged("ScaleLogoH");
		}
	}

	/// <summary>
	/// Mirror of ScaleLogoH for the width. With LogoW 200 and LogoH 100, setting 100 gives height
	/// round(100 / (200 / 100)) = 50.
	/// </summary>
	public double ScaleLogoW
	{
		get
		{
			return LogoW;
		}
		set
		{
			if (useLogoSizeScale)
			{
				if (LogoW >= LogoH)
				{
					double num = Math.Round(value / (LogoW / LogoH));
					LogoH = num;
				}
				else
				{
					double logoH = Math.Round(LogoH / LogoW * value);
					LogoH = logoH;
				}
			}
			LogoW = value;
			OnPropertyChanged("ScaleLogoW");
			OnPropertyChanged("ScaleLogoH");
		}
	}

	/// <summary>
	/// Turning this off lets width and height change independently through the Scale properties.
	/// </summary>
	public bool UseLogoSizeScale
	{
		get
		{
			return useLogoSizeScale;
		}
		set
		{
			useLogoSizeScale = value;
			OnPropertyChanged("UseLogoSizeScale");
		}
	}
}

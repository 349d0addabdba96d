using static mibetix.shared.ModelsEx.CustomFieldTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace mibetix.shared.ModelsCore
{
	/// <summary>
	/// A field placed on a custom form, with size scaling, cloning, copying and a field-by-field
	/// comparison used by the form viewer.
	/// </summary>
	public  class CustomFieldDetails : IEquatable<CustomFieldDetails>, ICloneable, INotifyPropertyChanged
	{
		 
        public Guid FieldID { get; set; }
         
        public Guid FormID { get; set; }
         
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
         
        public Guid? LinkerID { get; set; }
         
        public bool? IsLinked { get; set; }
         
        public int? OrderIndex { get; set; }
         
        public byte? CustomTableFieldAlign { get; set; }
         
        public string CustomFieldName { get; set; }
         
        public bool? IsMultiLine { get; set; }
         
        public string FontName { get; set; }
         
        public int? FontStyle { get; set; }
         
        public string LastupdatedBy { get; set; }
         
        public string CreatedBy { get; set; }
         
        public DateTime? LastUpdated { get; set; }
         
        public DateTime? DateAdded { get; set; }
		 
        public virtual CustomFormDetails  Form { get; set; }
		 
        public virtual CustomFieldDetails  Linker { get; set; }
		 
        public virtual ICollection<CustomFieldDetails>  InverseLinker { get; set; } = new List<CustomFieldDetails>();

        /**
         * Property Changed models 
         */
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Added to allow quicker recognition of fields on a Custom Form
        /// Displays the following in order, Content -> CustomFieldName -> to string of the CustomFieldType
        /// </summary>
        public string FieldContentForMobileOrdering
        {
            get
            {
                if (!string.IsNullOrEmpty(Content))
                {
                    return Content;
                }
                else if (!string.IsNullOrEmpty(CustomFieldName))
                {
                    return CustomFieldName;
                }
                else {
                    // Falls back to the enum name, so an unknown FieldType value yields its number
                    // as text.
                    return this.CustomFieldType.ToString();
                }
            }
        }

        /// <summary>
        /// The FieldTypeID as listed in the CustomFieldTypes collection
        /// </summary>
        public ToolType CustomFieldType
        {
            get
            {
                // A plain cast, so a FieldType with no matching ToolType member still converts
                // without an error.
                return (ToolType)FieldType;
            }
        }

		#region ICloneable Members
		public object Parent
		{
			get { return  Form; }
		}

		/// <summary>
		/// Only reference equality here, while GetHashCode uses FieldID and
		/// Equals(CustomFieldDetails) compares values, so results depend on which overload is
		/// called.
		/// </summary>
		public override bool Equals(object obj)
		{			
			return base.Equals(obj);
		}

        /// <summary>
        /// Defaults to true, so ScaleFieldH and ScaleFieldW resize proportionally unless turned
        /// off.
        /// </summary>
        bool useSizeScale = true;

        /// <summary>
        /// this Height property is used by the custom form field so the height and width remain proportional, if UseSizeScale is not wanted use FieldH instead. 
        /// </summary>
        public double ScaleFieldH
        {
            get
            {
                return this.FieldH;
            }
            set
            {
                if (useSizeScale)
                {
                    // Keeps the aspect ratio: with W 200, H 100 and a new height of 50, width
                    // becomes round(2 × 50) = 100. A zero FieldH gives an infinite or NaN ratio.
                    if (this.FieldW >= this.FieldH)
                    {
                        double widthcalc = Math.Round((this.FieldW / this.FieldH) * value);
                        this.FieldW = widthcalc;
                    }
                    else
                    {
                        // Here H exceeds W: with H 200, W 100 and a new height of 50, width
                        // becomes round(50 / 2) = 25.
                        double heightcalc = Math.Round(value / (this.FieldH / this.FieldW));
                        this.FieldW = heightcalc;
                    }
                }
                // Height is set after width is computed, because the ratio must use the old
                // FieldH.
                this.FieldH = value;
                // Both names are raised because both dimensions may have changed.
                OnPropertyChanged("ScaleFieldW");
                OnPropertyChanged("ScaleFieldH");
            }
        }

        /// <summary>
        /// this Width property is used by the custom form field so the height and width remain proportional, if UseSizeScale is not wanted use FieldW instead. 
        /// </summary>
        public double ScaleFieldW
        {
            get
            {
                return this.FieldW;
            }
            set
            {
                if (useSizeScale)
                {
                    if (this.FieldW >= this.FieldH)
                        {
                            // With W 200, H 100 and a new width of 50, height becomes round(50 /
                            // 2) = 25. A zero dimension breaks the ratio.
                            double heightcalc = Math.Round(value / (this.FieldW / this.FieldH));
                            this.FieldH = heightcalc;
                        }
                        else
                        {
                            double widthcalc = Math.Round((this.FieldH / this.FieldW) * value);
                            this.FieldH = widthcalc;
                        }
                }

                // Width is set last so the ratio above uses the old FieldW.
                this.FieldW = value;
                OnPropertyChanged("ScaleFieldW");
                OnPropertyChanged("ScaleFieldH");
            }
        }

        /// <summary>
        /// If UseSizeScale is false, FieldW and FieldH can be used as usual.
        /// If UseSizeScale is true, ScaleFieldH and ScaleFieldW must be used.
        /// </summary>
        public bool UseSizeScale
        {
            get
            {
                return useSizeScale;
            }
            set
            {
                useSizeScale = value;
                OnPropertyChanged("UseSizeScale");
            }
        }

        public override int GetHashCode()
        {
            // Hashes on FieldID only, so fields with the same ID fall in the same bucket
            // regardless of other values.
            return FieldID.GetHashCode();
        }

		/// <summary>
		/// Copies only the listed properties; font name, style, order index, audit fields and the
		/// Form and Linker references are not copied. Data is the same array reference.
		/// </summary>
		public object Clone()
		{
			var cl = new CustomFieldDetails ();
						cl.FormID=FormID;
						cl.FieldID=FieldID;
						cl.TableColumnID=TableColumnID;
						cl.TableRowID=TableRowID;
						cl.FieldX=FieldX;
						cl.FieldY=FieldY;
						cl.FieldH=FieldH;
						cl.FieldW=FieldW;
						cl.FontSize=FontSize;
						cl.Data=Data;
						cl.Content=Content;
						cl.IsChecked=IsChecked;
						cl.FieldType=FieldType;
						cl.Required=Required;
						cl.MobileOrder=MobileOrder;
						cl.ColumnNum=ColumnNum;
						cl.IsFooterField = IsFooterField;
						cl.IsLinkable = IsLinkable;
						cl.IsLinked = IsLinked;
						cl.LinkerID = LinkerID;

			// Linked fields are cloned recursively, so a cycle through InverseLinker would not
			// end.
			foreach (var c in this.InverseLinker)
				cl.InverseLinker.Add ((CustomFieldDetails)c.Clone());

			return cl;
		}

		/// <summary>
		/// Appends to the existing InverseLinker rather than replacing it, so calling twice
		/// duplicates the linked fields.
		/// </summary>
		public void CopyFrom( CustomFieldDetails source)
		{
			this.FormID = source.FormID;
			this.FieldID = source.FieldID;
			this.TableColumnID = source.TableColumnID;
			this.TableRowID = source.TableRowID;
			this.FieldX = source.FieldX;
			this.FieldY = source.FieldY;
			this.FieldH = source.FieldH;
			this.FieldW = source.FieldW;
			this.FontSize = source.FontSize;
			this.Data = source.Data;
			this.Content = source.Content;
			this.IsChecked = source.IsChecked;
			this.FieldType = source.FieldType;
			this.Required = source.Required;
			this.MobileOrder = source.MobileOrder;
			this.ColumnNum = source.ColumnNum;
			this.IsFooterField = source.IsFooterField;
			this.IsLinkable = source.IsLinkable;
			this.IsLinked = source.IsLinked;
			this.LinkerID = source.LinkerID;
			foreach (var c in source.InverseLinker) {
				var nc = new CustomFieldDetails ();		
				nc.CopyFrom (c);
				this.InverseLinker.Add (nc);
			}
		}


		#endregion
        /// <summary>
        /// A bespoke function used during the comparison of custom fields within the Custom Form Viewer page
        /// </summary>
        /// <param name="other">The custom field you are comparing with</param>
        /// <returns>A boolean as to whether they are the same</returns>
        public bool Equals(CustomFieldDetails other)
        {
            bool returnValue = false;

            if (other == null)
                return false;

            try
            {
                // Cheap identity and position checks run first; Data, fonts, link flags and audit
                // fields never take part in the comparison.
                if (FormID == other.FormID &&
                   FieldID == other.FieldID &&
                   TableColumnID == other.TableColumnID &&
                   TableRowID == other.TableRowID &&
                   FieldX == other.FieldX &&
                   FieldY == other.FieldY)
                {
                    // Exact double comparison, so sizes left after rounding differ if they are off
                    // by any fraction.
                    if (FieldH.Equals(other.FieldH))
                    {
                        if (FieldW.Equals(other.FieldW) &&
                           FontSize == other.FontSize &&
                           Content == other.Content &&
                           IsChecked == other.IsChecked &&
                           FieldType == other.FieldType &&
                           Required == other.Required &&
                           MobileOrder == other.MobileOrder &&
                           ColumnNum == other.ColumnNum)
                            returnValue = true;
                    }
                }

                return returnValue;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to allow easier editing of a Custom Field from outside the class, primarily designed for the Form Builder
        /// </summary>
        /// <param name="type">A numeric integer value of the new type for the field</param>
        /// <param name="defaultContent">The first value to be displayed after changing the type</param>
        public void EditField(int type, String defaultContent)
        {
            FieldType = type;
            Content = defaultContent;
        }

        /// <summary>
        /// The description that will appear in the Linker reference selection.
        /// Giving the form title and the first 8 alphanumeric characters of the FieldID for identification
        /// </summary>
        public string LinkerFieldDescription
        {
            get 
            {
                // Throws if Form is null; Substring(0, 8) takes the first eight characters of the
                // GUID, which is always long enough.
                return "Form - " + Form.TitleText + ", field - " + this.CustomFieldType.ToString() + " (" + FieldID.ToString().Substring(0, 8) + ")"; 
            }
        }
	}

}

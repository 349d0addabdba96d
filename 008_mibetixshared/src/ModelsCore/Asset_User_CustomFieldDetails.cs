/*
 * Describes one field placed on a per-user asset form: position and size, font, text content or
 * raw bytes, checkbox state, table column and row placement, and certificate-number start and step
 * values, with FormID sitting beside a Form reference of type Asset_User_CustomFormDetails.
 */
using System;
using static mibetix.shared.ModelsEx.CustomFieldTypes;

namespace mibetix.shared.ModelsCore
{
    public partial class Asset_User_CustomFieldDetails
    {
        public System.Guid FieldID { get; set; }
        public System.Guid FormID { get; set; }
        public int FieldX { get; set; }
        public int FieldY { get; set; }
        public double FieldH { get; set; }
        public double FieldW { get; set; }
        public int FontSize { get; set; }
        public byte[] Data { get; set; }
        public string Content { get; set; }
        public Nullable<bool> IsChecked { get; set; }
        public int FieldType { get; set; }
        public Nullable<bool> Required { get; set; }
        public Nullable<long> MobileOrder { get; set; }
        public Nullable<int> ColumnNum { get; set; }
        public string TableColumnID { get; set; }
        public Nullable<int> TableRowID { get; set; }
        public Nullable<long> CertNumberStartValue { get; set; }
        public Nullable<int> CertNumberIncrementValue { get; set; }
        public Nullable<byte> CustomTableFieldAlign { get; set; }
        public string CustomFieldName { get; set; }
        public Nullable<bool> IsMultiLine { get; set; }
        public string FontName { get; set; }
        public Nullable<int> FontStyle { get; set; }

        /// <summary>
        /// Casts the raw FieldType integer to ToolType on every read; the cast is unchecked, so an
        /// integer with no matching enum member comes back as an unnamed ToolType value rather than
        /// throwing.
        /// </summary>
        public mibetix.shared.ModelsEx.CustomFieldTypes.ToolType CustomFieldType { get { return ((ToolType)FieldType); } }
    
        public virtual Asset_User_CustomFormDetails Form { get; set; }
    }
}

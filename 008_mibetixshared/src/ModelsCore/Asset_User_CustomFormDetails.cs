/*
 * Describes one custom form's layout and flags, and works out its page size at runtime. Height and
 * Width each read the company ID and the serialized company country, either from the Blazor
 * context or from the HTTP session. They turn the country bytes into a Countries object, then pick
 * a fixed size from two choices: whether the form is landscape, and whether FormSizeResolver
 * treats the country as A4. IsFormLandscape wraps the nullable IsLandscape flag and, when set,
 * raises PropertyChanged for the size-related names so bound views redraw. GetBackColor parses the
 * stored BackColor text into a Color.
 */
using mibetix.shared.ModelsCore;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using System.Drawing;
using Color = System.Drawing.Color;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using System.Text.Json;
using Newtonsoft.Json;
using mibetix.Tools;

namespace mibetix.shared.ModelsCore
{
    public class Asset_User_CustomFormDetails : INotifyPropertyChanged
    {
        private readonly IHttpContextAccessor? _httpContextAccessor;

        public System.Guid FormID { get; set; }
        public Nullable<bool> ShowTitle { get; set; }
        public Nullable<int> TitleX { get; set; }
        public Nullable<int> TitleY { get; set; }
        public Nullable<double> TitleH { get; set; }
        public Nullable<double> TitleW { get; set; }
        public string? BackColor { get; set; }
        public Nullable<int> TitleSize { get; set; }
        public Nullable<bool> ShowLogo { get; set; }
        public Nullable<int> LogoX { get; set; }
        public Nullable<int> LogoY { get; set; }
        public Nullable<double> LogoH { get; set; }
        public Nullable<double> LogoW { get; set; }
        public string? TitleText { get; set; }
        public Nullable<DateTime> CompletingDate { get; set; }
        public Nullable<bool> ShowOnCustPDF { get; set; }
        public Nullable<bool> ShowOnReceipt { get; set; }
        public Nullable<bool> JobSheet1 { get; set; }
        public Nullable<bool> JobSheet2 { get; set; }
        public Nullable<bool> JobSheet3 { get; set; }
        public Nullable<bool> AsInvoice { get; set; }
        public Nullable<bool> JobSheet4 { get; set; }
        public Nullable<int> PrefIndex { get; set; }
        public Nullable<bool> IsLandscape { get; set; }
        public Nullable<bool> IsMobileForm { get; set; }
        public Nullable<bool> ViewFormInJobDetails { get; set; }
        public Nullable<bool> IsQuoteForm { get; set; }
        public Nullable<bool> IsInvoiceForm { get; set; }
        public Nullable<bool> IsJobForm { get; set; }
        public Nullable<bool> IsReceiptForm { get; set; }
        public Nullable<int> ColumnNum { get; set; }
        public Nullable<bool> IsPurchaseForm { get; set; }
        public Nullable<int> SetCertNumber { get; set; }
        public Nullable<bool> IsSalesInvoiceForm { get; set; }
        public Nullable<bool> IsCreditForm { get; set; }
        public Nullable<bool> IsUserForm { get; set; }
        public Nullable<System.Guid> AssetId { get; set; }
        public Nullable<DateTime> CreatedDate { get; set; }
        public string? FontName { get; set; }
        public Nullable<int> FontStyle { get; set; }

        public virtual Assets Asset { get; set; }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Uses a null-conditional invoke, so raising the event with no subscribers does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
 
        // Map properties
        public int Height
        {
            get
            {
                byte[] companyID = new byte[500];

                // The Blazor context and the HTTP session are alternative stores for the same
                // keys; isBlazor decides which one is read.
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("CompanyID", out companyID);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("CompanyID", out companyID);
                }

                // The stored bytes must decode as UTF-8 to integer text, or Convert.ToInt64 throws
                // and the getter fails before any size is picked.
                long companyId = Convert.ToInt64(System.Text.Encoding.UTF8.GetString(companyID));

                byte[] sessionCountryBytes = new byte[500];

                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("CompanyCountry", out sessionCountryBytes);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("CompanyCountry", out sessionCountryBytes);
                }

                // Blocks on the async deserializer with .Result, and every read of Height or Width
                // repeats both lookups and this deserialization.
                Countries sessionCountry = CountryXMLHelper.deserializeCountriesAsync(System.Text.Encoding.UTF8.GetString(sessionCountryBytes)).Result;
                // Example: a landscape form with an A4 country returns 595 here and 842 from
                // Width; a portrait form outside A4 gives Height 792 and Width 612.
                if (IsFormLandscape)
                {
                    if (!FormSizeResolver.IsA4Format(sessionCountry))
                    {
                        return 612;
                    }
                    else
                    {
                        return 595;
                    }
                }
                else
                {
                    if (!FormSizeResolver.IsA4Format(sessionCountry))
                    {
                        return 792;
                    }
                    else
                    {
                        return 842;
                    }
                }
            }
        }


        /// <summary>
        /// Mirrors Height with the two sizes swapped, so Width and Height trade values when the
        /// orientation changes.
        /// </summary>
        public int Width
        {
            get
            {
                byte[] companyID = new byte[500];

                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("CompanyID", out companyID);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("CompanyID", out companyID);
                }

                long companyId = Convert.ToInt64(System.Text.Encoding.UTF8.GetString(companyID));

                byte[] sessionCountryBytes = new byte[500];

                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("CompanyCountry", out sessionCountryBytes);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("CompanyCountry", out sessionCountryBytes);
                }

                Countries sessionCountry = CountryXMLHelper.deserializeCountriesAsync(System.Text.Encoding.UTF8.GetString(sessionCountryBytes)).Result;
                if (IsFormLandscape)
                {
                    if (!FormSizeResolver.IsA4Format(sessionCountry))
                    {
                        return 792;
                    }
                    else
                    {
                        return 842;
                    }
                }
                else
                {
                    if (!FormSizeResolver.IsA4Format(sessionCountry))
                    {
                        return 612;
                    }
                    else
                    {
                        return 595;
                    }
                }
            }
        }

        public bool IsFormLandscape
        {
            // Both null and false read as portrait; only an explicit true counts as landscape.
            get => IsLandscape != null && IsLandscape != false;
            set
            {
                // Writing IsLandscape directly raises no notification; only this setter tells
                // listeners that the sizes may have changed.
                IsLandscape = value;
                // These notifications are raised on every setter call, even when the value is
                // unchanged.
                OnPropertyChanged("Height");
                OnPropertyChanged("Width");
                OnPropertyChanged("HeightPadding");
                OnPropertyChanged("WidthPadding");
                OnPropertyChanged("IsFormLandscape");
            }
        }

        /// <summary>
        /// Both collections start as empty lists, so a new instance can be enumerated without a
        /// null check.
        /// </summary>
        public virtual ICollection<Asset_User_CustomFieldDetails> Asset_User_CustomFieldDetails { get; set; } = new List<Asset_User_CustomFieldDetails>();

        public virtual ICollection<CustomForms_Asset_User_Association> CustomForms_Asset_User_Association { get; set; } = new List<CustomForms_Asset_User_Association>();

        public Asset_User_CustomFormDetails()
        {
        }

        public Color GetBackColor()
        {
            // Null or empty text falls back to white.
            if (string.IsNullOrEmpty(BackColor)) return Color.White;

            // Expects four comma-separated parts in alpha, red, green, blue order. For example,
            // "255,0,128,0" gives an opaque colour with red 0, green 128 and blue 0. A part that
            // is not numeric or is above 255 makes Convert.ToByte throw.
            string[] colors = BackColor.Split(',');
            if (colors.Length == 4)
            {
                return Color.FromArgb(Convert.ToByte(colors[0]), Convert.ToByte(colors[1]), Convert.ToByte(colors[2]), Convert.ToByte(colors[3]));
            }

            // Any other part count, such as three-part RGB text, also yields white.
            return Color.White;
        }



    }

}

/*
 * Records one location an asset has been installed at. It holds a postal address, an optional
 * customer reference, installation and removal dates, and optional install and removal document,
 * image and video IDs, each beside a Documents navigation property. FullAddress joins whichever
 * address parts are filled in into one line.
 */
using System;

namespace mibetix.shared.ModelsCore;

public partial class Assets_LocationHistory
{
    public int LocationID { get; set; }
    public string? PostalName { get; set; }
    public string? Address1 { get; set; }
    public string? Address2 { get; set; }
    public string? Address3 { get; set; }
    public string? Address4 { get; set; }
    public string? City { get; set; }
    public string? State { get; set; }
    public string? Postcode { get; set; }
    public string? Country { get; set; }
    public Guid AssetID { get; set; }
    public int? Cref { get; set; }
    public DateTime? InstallationDate { get; set; }
    public DateTime? RemovalDate { get; set; }
    /// <summary>
    /// A null document ID means no file of that kind is linked to this row.
    /// </summary>
    public long? InstallDocumentID1 { get; set; }
    public long? RemovalDocumentID1 { get; set; }
    public long? InstallImageDocumentID1 { get; set; }
    public long? RemovalImageDocumentID1 { get; set; }
    public long? InstallVideoDocumentID1 { get; set; }
    public long? RemovalVideoDocumentID1 { get; set; }
    public bool? InActive { get; set; }
    public string? AddedBy { get; set; }
    public virtual Assets Asset { get; set; } = null!;
    public virtual Customers? CrefNavigation { get; set; }
    public virtual Documents? InstallDocumentID1Navigation { get; set; }
    public virtual Documents? InstallImageDocumentID1Navigation { get; set; }
    public virtual Documents? InstallVideoDocumentID1Navigation { get; set; }
    public virtual Documents? RemovalDocumentID1Navigation { get; set; }
    public virtual Documents? RemovalImageDocumentID1Navigation { get; set; }
    public virtual Documents? RemovalVideoDocumentID1Navigation { get; set; }

    /// <summary>
    /// Appends each part that is neither null nor empty followed by ", ". Trim then drops the last
    /// space and TrimEnd(',') the last comma. Example: PostalName "Depot", City "Leeds" and every
    /// other part null gives "Depot, Leeds, ", then "Depot, Leeds," and finally "Depot, Leeds".
    /// With every part empty the result is an empty string.
    /// </summary>
    public string FullAddress => (""
                + (string.IsNullOrEmpty(this.PostalName) ? "" : this.PostalName + ", ")
                + (string.IsNullOrEmpty(this.Address1) ? "" : this.Address1 + ", ")
                + (string.IsNullOrEmpty(this.Address2) ? "" : this.Address2 + ", ")
                + (string.IsNullOrEmpty(this.Address3) ? "" : this.Address3 + ", ")
                + (string.IsNullOrEmpty(this.Address4) ? "" : this.Address4 + ", ")
                + (string.IsNullOrEmpty(this.City) ? "" : this.City + ", ")
                + (string.IsNullOrEmpty(this.State) ? "" : this.State + ", ")
                + (string.IsNullOrEmpty(this.Postcode) ? "" : this.Postcode + ", ")
                + (string.IsNullOrEmpty(this.Country) ? "" : this.Country + ", ")).Trim().TrimEnd(',');
}

/*
 * Describes one toolbox entry: IDs, type, description, image, sort order, divider flag, optional
 * default size and content, and nullable flags.
 */
using System;

namespace mibetix.shared.ModelsAuthCore;

public partial class Toolbox_Items
{
    public long ToolboxItemID { get; set; }

    public int ItemTypeID { get; set; }

    public string ItemDescription { get; set; }

    public string ItemImage { get; set; }

    public int ItemOrder { get; set; }

    public bool ItemIsDivider { get; set; }

    public int? DefaultHeight { get; set; }

    public int? DefaultWidth { get; set; }

    public string DefaultContent { get; set; }

    public bool? IsData { get; set; }

    public bool? IsInput { get; set; }

    public bool? IsAdvanced { get; set; }

    /// <summary>
    /// This nullable Guid sits beside the long ToolboxItemID, and nothing here keeps the two
    /// identifiers consistent.
    /// </summary>
    public Guid? ToolboxItemIDguid { get; set; }
}

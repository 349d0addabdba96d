/*
 * Stores optional image bytes, a name and a description for one asset, linked by AssetID and the
 * Asset navigation.
 */
using System;

namespace mibetix.shared.ModelsCore;

public partial class Assets_Images
{
    public long AssetImageID { get; set; }

    public byte[]? Image { get; set; }

    public string? Name { get; set; }

    public string? Description { get; set; }

    public Guid AssetID { get; set; }

    public virtual Assets Asset { get; set; } = null!;
}

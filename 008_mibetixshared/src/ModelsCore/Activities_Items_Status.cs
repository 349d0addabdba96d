/*
 * Named activity item status with a collection of activity items, initialised empty so a new
 * status never has a null list.
 */
using System.Collections;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore;

public class Activities_Items_Status
{
    public int ActivityItemStatusID { get; set; }

    public string Name { get; set; }

    public virtual ICollection<Activities_Items> Activities_Items { get; set; } = new List<Activities_Items>();
}

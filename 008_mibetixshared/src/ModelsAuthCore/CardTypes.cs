/*
 * Pairs an integer id and a name with a Companies collection that starts empty rather than null.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore;

public class CardTypes
{
    public int CardTypeID { get; set; }

    public string CardType { get; set; }


    public virtual ICollection<Companies> Companies { get; set; } = new List<Companies>();
}

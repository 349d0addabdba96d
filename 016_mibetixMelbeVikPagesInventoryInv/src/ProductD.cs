/*
 * Holds a nullable Guid id and a name, both null until set.
 */
using System;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
    public class ProductD
    {
        public Guid? Id { get; set; }
        public string? Name { get; set; }

    }
}

/*
 * A named asset type with an int key, holding collections of related assets, templates, template
 * picklist items, skillset mappings, customer contracts, company lookups, task templates,
 * traceable bin items and custom forms.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets_Types
    {
        /// <summary>
        /// Creates all nine collections as empty lists; the set mirrors Assets_SubTypes plus
        /// skillset mappings and customer contracts.
        /// </summary>
        public Assets_Types()
        {
            this.Assets = new List<Assets>();
            this.Assets_Templates = new List<Assets_Templates>();
            this.Assets_Templates_PicklistItems = new List<Assets_Templates_PicklistItems>();
            this.Assets_Types_Skillset_Mapping = new List<Assets_Types_Skillset_Mapping>();
            this.Customers_Contracts = new List<Customers_Contracts>();
            this.HierarchyCompanyLookup = new List<HierarchyCompanyLookup>();
            this.Task_Templates = new List<Task_Templates>();
            this.Warehouse_Bin_TraceableItems = new List<Warehouse_Bin_TraceableItems>();
            this.Form = new List<CustomFormDetails>();
        }
    
        /// <summary>
        /// An int key, matched in type by the AssetTypeId fields on Assets_Templates and
        /// Assets_Templates_PicklistItems.
        /// </summary>
        public int AssetTypeID { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<Assets> Assets { get; set; }
        public virtual ICollection<Assets_Templates> Assets_Templates { get; set; }
        public virtual ICollection<Assets_Templates_PicklistItems> Assets_Templates_PicklistItems { get; set; }
        /// <summary>
        /// Skillsets link to a whole type through Assets_Types_Skillset_Mapping rows, while a
        /// single asset uses Assets_Skillsets_Mapping.
        /// </summary>
        public virtual ICollection<Assets_Types_Skillset_Mapping> Assets_Types_Skillset_Mapping { get; set; }
        public virtual ICollection<Customers_Contracts> Customers_Contracts { get; set; }
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; }
        public virtual ICollection<Task_Templates> Task_Templates { get; set; }
        public virtual ICollection<Warehouse_Bin_TraceableItems> Warehouse_Bin_TraceableItems { get; set; }
        public virtual ICollection<CustomFormDetails> Form { get; set; }
    }
}

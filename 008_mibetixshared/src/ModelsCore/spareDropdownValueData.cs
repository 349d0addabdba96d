/*
 * Carries dropdown value rows, a bool-and-string reply, a list of values to set under one parent,
 * and a category list for bulk creation.
 */
using System.Collections.Generic;

using System.ComponentModel.DataAnnotations;
using mibetix.shared.ModelsEx;
using FluentValidation;
using Newtonsoft.Json;

namespace mibetix.shared.ModelsCore
{
      public class SpareDropdownValuesT
      {
        public int SpareDropdownValueID { get; set; }
        /// <summary>
        /// ParentID is nullable here, while spareDropdownValueData.parentID is a plain int that
        /// defaults to 0.
        /// </summary>
        public int? ParentID { get; set; }
        public string Value { get; set; }
        public string Name { get; set; }
       
      }
    public class spareDropdownValueDataRet
    {
      public bool value { get; set; }
      public string data { get; set; }
      
    }
    public class spareDropdownValueData
    {
      public List<SpareDropdownValues> spareDDtoSet { get; set; }
      public int parentID { get; set; }
    }

    public class builkCreateStockCatData
    {
      public List<StockCategory> cl { get; set; }
    }
}

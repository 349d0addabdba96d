/*
 * Plain data classes with public settable properties and no behavior; only infoSelected gives its
 * properties starting values.
 */
using Blazored.LocalStorage;
using MatBlazor;
using Recurly;

using System;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Text.Json;

using mibetix.shared.ModelsEx;

namespace mibetix.Administration.AdminPages
{
    public class RecurlyToken
    {
        public string type { get; set; }
        public string id { get; set; }
    }
    public class UserNumbers
    {
        public string Name { get; set; }
        public int Amount { get; set; }

    }

    public class SubLength
    {
        public string Name { get; set; }
        public string Type { get; set; }

    }

    public class SubType
    {
        public string Name { get; set; }      
        public string Type { get; set; }      

    }
    public class infoSelected
    {
        public string partnerCode { get; set; }
        /// <summary>
        /// A new instance starts at Length "Monthly", Type "0" held as a string, and one user.
        /// </summary>
        public string Length { get; set; } = "Monthly";
        public string Type { get; set; } = "0";

        public int Users { get; set; } = 1;

        /// <summary>
        /// Starts as an empty list rather than null, though the setter can still replace it.
        /// </summary>
        public List<MYSPlan> ResultPlansList { get; set; } = new();

    }
}

/*
 * Holds a project id, an alias and a nullable inactive flag, with no navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace mibetix.shared.ModelsCore
{
    public partial class P
    {

        public int ProjectID { get; set; }

        public string Alias { get; set; }

        public Nullable<bool> InActive { get; set; }
    }
}

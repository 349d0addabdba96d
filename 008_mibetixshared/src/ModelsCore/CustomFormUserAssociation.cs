/*
 * Links one custom form to one user through optional IDs, and exposes the form's loaded details
 * through Form.
 */
using Newtonsoft.Json;
using System;

namespace mibetix.shared.ModelsCore
{
    public class CustomFormUserAssociation
    {
        public long RelationshipID { get; set; }
        public Guid? FormID { get; set; }
        public Guid? UserID { get; set; }
        public virtual CustomFormDetails Form { get; set; }
    }
}

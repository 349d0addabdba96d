/*
 * Pairs one asset with one custom form through two Guid keys, their object references and a Guid
 * id of its own.
 */
namespace mibetix.shared.ModelsCore
{
    public partial class Asset_CustomForm_Association
    {
        public System.Guid id { get; set; }
        public System.Guid FormID { get; set; }
        public System.Guid AssetID { get; set; }
    
        public virtual Assets Asset { get; set; }
        public virtual CustomFormDetails Form { get; set; }
    }
}

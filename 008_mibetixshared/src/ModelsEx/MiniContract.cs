/*
 * Carries a contract's ID, user reference, description and type, and derives a display name from
 * the description and reference.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniContract
    {
        public long CustomerContractID { get; set; }
        public string UserDefinedID { get; set; }
        /// <summary>
        /// Only a null Decsription falls back to UserDefinedID; an empty Decsription is returned as
        /// it is, so Decsription "" with UserDefinedID "C-12" gives "".
        /// </summary>
        public String ContractName
        {
            get
            {
                if (Decsription == null)
                {
                    return UserDefinedID;
                }
                else
                {
                    return Decsription;
                }

            }

        }
        public String Decsription { get; set; }
        public int? ContractTypeID { get; set; }
        public string ContractTypeName { get; set; }
    }
}

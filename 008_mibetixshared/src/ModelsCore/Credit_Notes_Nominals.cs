/*
 * Pairs a credit note with a nominal code and a running Total that Credit_Notes.UpdateNominals
 * adjusts by line-item net amounts.
 */
namespace mibetix.shared.ModelsCore
{
    public class Credit_Notes_Nominals
    {
        public long CreditNoteNominalID { get; set; }
        public long NominalCodeID { get; set; }
        public long CreditNoteID { get; set; }
        public decimal Total { get; set; }
        public virtual Credit_Notes CreditNote { get; set; }
        public virtual NominalCodes NominalCode { get; set; }

    }
}

/*
 * A free-text note on a customer, with subject, details and who-and-when fields for creation and
 * change.
 */
namespace mibetix.shared.ModelsCore;
public class Customers_Notes
{
    public Customers_Notes() 
    {
        
    }
    public int NoteID { get; set; }

    public string Subject { get; set; }

    public string Details { get; set; }

    public int CustomerID { get; set; }

    /// <summary>
    /// AddedBy and CreatedBy are separate fields, and nothing here relates them.
    /// </summary>
    public string AddedBy { get; set; }

    public string CreatedBy { get; set; }

    public DateTime CreateDate { get; set; }

    public DateTime ModifyDate { get; set; }

    public string ModifiedBy { get; set; }



    /**
     * 
     * 
     * Non db fields
     * 
     */
    public virtual Customers Customer { get; set; }
}

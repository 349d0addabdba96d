/*
 * Carries an e-mail's subject, body and recipient address as a data contract, so each of the three
 * properties is included when a DataContractSerializer serializes the object.
 */
using System.Runtime.Serialization;

namespace mibetix.shared.ModelsEx;

[Serializable]
[DataContract]
public class EmailDetails
{
    private string subject;
    private string body;
    private string address;

    [DataMember]
    public string? Subject
    {
        get { return subject; }
        set
        {
            // Assigns only when the value differs by ordinal string equality; no change event is
            // raised either way.
            if (subject != value)
            {
                this.subject = value;
            }
        }
    }

    [DataMember]
    public string? Body
    {
        get { return body; }
        set
        {
            if (body != value)
            {
                this.body = value;
            }
        }
    }

    [DataMember]
    public string? RecipientAddress
    {
        get { return address; }
        set
        {
            if (address != value)
            {
                this.address = value;
            }
        }
    }
}

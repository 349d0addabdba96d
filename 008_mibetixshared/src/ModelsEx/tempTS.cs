using System;
using System.Linq;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    /// <summary>
    //This is done to bring d=the transfer down to the absolute minimum. The actual benefit from this can be debated as on the other side the shared must be brought as a dependency
    //but on the other side the client side of things is where the benefit has to be if any. Also it mas be wiser to reduce SendMail with similar objects to just send mail. Actually its
    //easier to read when data me be shared eproperlyy and naming convention followed so that you know whats being used for where. But this has been added nonetheless.
    /// The purpose of this is to basically be a temp object for AddTimesheet page.
    /// The is one entity being used so we just get values. The minmal variables will be created if we notice that a lot of uncessary values come through when just Calling from LISt.FirstOrDefault(...)
    //included TS too in case the TS reporting implementation needs it.
    /// </summary>
    public class tempTS
    {
        /// <summary>
        /// Temporary holder for the add-timesheet page, keeping the selected ids and loaded objects
        /// side by side.
        /// </summary>
        public string? ID { get; set; }



        /// <summary>
        /// Selected customer
        /// </summary>
        public int? selCustID { get; set; }

        /// <summary>
        /// Loaded customer for selCustID; nothing here keeps the two in step, so the caller must
        /// update both together.
        /// </summary>
        public MiniCustomer? selCust { get; set; }


        /// <summary>
        /// Selected activity or job, MUST BE SELACTIVITY OR JOB. Otherwise problems will be in place
        /// </summary>
        public long? selAIID { get; set; }

        //get value but need object so just use the custID...
        public int? selTaskID { get; set; }
        /// <summary>
        /// Loaded activity item, kept in step with selAIID.
        /// </summary>
        public Activities_Items? selAI { get; set; }

        /// <summary>
        /// Selected Asset
        /// </summary>
        public Guid? selAssID { get; set; }

        //get value but need the object so just use assID
        public Assets? selAss { get; set; }

        //comments or notes for the service
        public string? notes { get; set; }

        //Staff required coment
        public string? sfTypeVal { get; set; }
    }
}

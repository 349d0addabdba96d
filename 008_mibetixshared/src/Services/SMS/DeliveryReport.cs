using System;
using System.Collections;
using System.Collections.Generic;

namespace mibetix.shared.Services.SMS
{
    ///<summary>includes the report information</summary>
    public class DeliveryReport
    {
        string name;
        DateTime lastUpdate;
        string extension;
        List<Hashtable> rows;

        ///<summary>Initialize a new instance of the DeliveryReport class</summary>
        ///<param name="name">the report name</param>
        ///<param name="lastUpdate">the report last update time</param>
        ///<param name="extension">the report extension</param>
        public DeliveryReport(string name, DateTime lastUpdate, string extension)
        {
            // When called through the string overload, DateTime.Parse has already run with the
            // current culture, so unparsable text throws before any field is set.
            this.name = name;
            this.lastUpdate = lastUpdate;
            this.extension = extension;
            // Rows start empty, so Rows yields an empty array, never null, until addRow is called.
            rows = new List<Hashtable>();
        }

        /// <summary>Initialize a new instance of the DeliveryReport class</summary>
        /// <param name="name">the report name</param>
        /// <param name="lastUpdate">the report last update time</param>
        /// <param name="extension">the report extension</param>
        public DeliveryReport(string name, string lastUpdate, string extension) : this(name, DateTime.Parse(lastUpdate), extension)
        {

        }
        /// <summary>
        /// Empty name and extension, with default(DateTime) (DateTime.MinValue) as the last update.
        /// </summary>
        public DeliveryReport() : this("", default(DateTime), "")
        {
        }
        ///<summary>Name of the report</summary>
        public string Name
        {
            get { return name; }
        }
        ///<summary>Last updated time of the report</summary>
        public DateTime LastUpdate
        {
            get { return lastUpdate; }
        }
        ///<summary>Extension of the report</summary>
        public string Extension
        {
            get { return extension; }
        }
        ///<summary>Rows of the report</summary>
        public Hashtable[] Rows
        {
            // A new array is built on each call, so changing the array leaves the report
            // unchanged. The Hashtables are shared, though, so editing a row's entries does change
            // the stored row.
            get { return rows.ToArray(); }
        }
        ///<summary>Add a new row to the end of the report</summary>
        ///<param name="last_updated">the last updated time</param>
        ///<param name="mobile_number">the mobile number</param>
        ///<param name="message_id">the message ID</param>
        ///<param name="status">the status</param>
        ///<param name="custom">custom data</param>
        public void addRow(string last_updated, string mobile_number, string message_id, string status, string custom)
        {
            // Readers look values up by these exact key strings. Null values are accepted, and the
            // keys are distinct constants, so Add never throws for a duplicate here.
            Hashtable row = new Hashtable();
            row.Add("last_updated", last_updated);
            row.Add("mobile_number", mobile_number);
            row.Add("message_id", message_id);
            row.Add("status", status);
            row.Add("custom", custom);
            // Rows keep insertion order.
            rows.Add(row);
        }
        public override string ToString()
        {
            // The time is formatted with the current culture.
            return "DeliveryReport [name=" + name + ", lastUpdate=" + lastUpdate.ToString() + ", extension=" + extension + "]";
        }
    }
}

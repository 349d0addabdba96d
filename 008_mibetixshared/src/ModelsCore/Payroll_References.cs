/*
 * Holds a payroll reference: a name, an active flag, an ERPRef and update time, and two int wage
 * type codes. An optional expense nominal code is linked both by ExpenseNominalID and by the
 * ExpenseNominal navigation property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace mibetix.shared.ModelsCore
{
    public partial class Payroll_References
    {

        public long PayrollRefID { get; set; }

        public string Name { get; set; }

        public Nullable<bool> Active { get; set; }

        public Nullable<System.DateTime> LastUpdated { get; set; }

        public Nullable<System.Guid> ERPRef { get; set; }

        public Nullable<int> WageTypeHourly { get; set; }

        public Nullable<int> WageTypeSalary { get; set; }

        public Nullable<long> ExpenseNominalID { get; set; }

        /// <summary>
        /// A single byte, so its values run from 0 to 255.
        /// </summary>
        public Nullable<byte> ChargeType { get; set; }

        public virtual NominalCodes ExpenseNominal { get; set; }
    }
}

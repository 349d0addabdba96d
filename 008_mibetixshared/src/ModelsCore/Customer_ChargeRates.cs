/*
 * Holds one set of customer charge rates. Each kind of charge has a nullable decimal charge, a
 * nullable decimal cost and a description string, grouped by name. Any number of Customers can
 * share one rate set through the collection at the end.
 */
namespace mibetix.shared.ModelsCore
{
	public  class Customer_ChargeRates
	{
		 
        /// <summary>
        /// Identifies this rate set; as a non-nullable int it reads 0 until assigned.
        /// </summary>
        public int ChargeRateID { get; set; }
         
        /// <summary>
        /// Null marks an amount that was never set and stays distinct from an explicit 0, so
        /// callers must handle null before doing arithmetic.
        /// </summary>
        public decimal? NormalLabourCharge { get; set; }
         
        public string NormalLabourChargeDescription { get; set; }
         
        public decimal? OutOfHoursLabourCharge { get; set; }
         
        public decimal? OutOfHoursLabourChargeCost { get; set; }
         
        public string OutOfHoursLabourChargeDescription { get; set; }
         
        public decimal? TravelCharge { get; set; }
         
        public string TravelChargeDescription { get; set; }
         
        public decimal? CalloutCharge { get; set; }
         
        public string CalloutChargeDescription { get; set; }
         
        public decimal? NormalLabourChargeCost { get; set; }
         
        public decimal? TravelChargeCost { get; set; }
         
        public decimal? CalloutChargeCost { get; set; }
         
        public decimal? MilesCharge { get; set; }
         
        public decimal? MilesChargeCost { get; set; }
         
        public string MilesChargeDescription { get; set; }
         
        public decimal? KmCharge { get; set; }
         
        public decimal? KmChargeCost { get; set; }
         
        public string KmChargeDescription { get; set; }
         
        /// <summary>
        /// The numbered rates follow the same charge, cost and description pattern as the named
        /// ones; no behaviour here depends on their suffixes.
        /// </summary>
        public decimal? ChargeRate1_25 { get; set; }
         
        public decimal? ChargeCost1_25 { get; set; }
         
        public string ChargeCostDescription1_25 { get; set; }
         
        public decimal? ChargeRate1_5 { get; set; }
         
        public decimal? ChargeCost1_5 { get; set; }
         
        public string ChargeCostDescription1_5 { get; set; }
         
        public decimal? ChargeRate1_75 { get; set; }
         
        public decimal? ChargeCost1_75 { get; set; }
         
        public string ChargeCostDescription1_75 { get; set; }
         
        public decimal? ChargeRate2_0 { get; set; }
         
        public decimal? ChargeCost2_0 { get; set; }
         
        public string ChargeCostDescription2_0 { get; set; }
         
        public decimal? ChargeRate2_25 { get; set; }
         
        public decimal? ChargeCost2_25 { get; set; }
         
        public string ChargeCostDescription2_25 { get; set; }
         
        public decimal? ChargeRate2_5 { get; set; }
         
        public decimal? ChargeCost2_5 { get; set; }
         
        public string ChargeCostDescription2_5 { get; set; }
         
        /// <summary>
        /// Here the description comes before the rate and cost, but the order of the properties has
        /// no effect on their values.
        /// </summary>
        public string BreakChargeDescription { get; set; }
         
        public decimal? BreakChargeRate { get; set; }
         
        public decimal? BreakChargeCost { get; set; }
		 
        /// <summary>
        /// Starts as an empty list so items can be added without a null check, though a setter can
        /// still replace it with null.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<Customers> Customers { get; set; } = new System.Collections.Generic.List<Customers>();
	}
}

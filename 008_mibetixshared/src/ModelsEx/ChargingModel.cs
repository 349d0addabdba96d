/*
 * Plain data holders for labour and travel charges and for image content, with no logic beyond one
 * constructor. For each charge category, TempChargingModel carries a nullable quantity, a charge
 * value and a cost value. ChargeRatesModel and ChargeCostModel each hold one nullable decimal for
 * the same thirteen categories. The thumbnail, signature and image classes pair a string byteData
 * with fields for naming, page and size. Nothing here validates or converts values; callers fill
 * and read the properties directly.
 */
using System;
using System.Dynamic;

namespace mibetix.shared.ModelsEx {
    /// <summary>
    /// cost and hours
    /// </summary>
    public class TempChargingModel {
        /// <summary>
        /// Takes thirteen nullable quantities, then thirteen decimal totals in the same category
        /// order, then an optional asset id. All arguments except the last are positional and many
        /// share a type, so two swapped arguments still compile.
        /// </summary>
        public TempChargingModel(Nullable<double> overtime1, Nullable<double> doubleTime1, Nullable<double> standardTime1, Nullable<double> travelTime1, Nullable<double> breakTime1, Nullable<double> miles1, Nullable<double> km1, Nullable<double> time1_251, Nullable<double> time1_51, Nullable<double> time1_751, Nullable<double> time2_01, Nullable<double> time2_251, Nullable<double> time2_51, decimal overtimeTotal, decimal doubleTimeTotal, decimal standardTimeTotal, decimal travelTimeTotal, decimal breakTimeTotal, decimal milesTotal, decimal kmTotal, decimal time1_25Total, decimal time1_5Total, decimal time1_75Total, decimal time2_0Total, decimal time2_25Total, decimal time2_5Total, Guid? assetID = null) {
            this.overtime = overtime1;
            this.doubleTime = doubleTime1;
            this.standardTime = standardTime1;
            this.travelTime = travelTime1;
            this.breakTime = breakTime1;
            this.miles = miles1;
            this.km = km1;
            this.time1_25 = time1_251;
            this.time1_5 = time1_51;
            this.time1_75 = time1_751;
            this.time2_0 = time2_01;
            this.time2_25 = time2_251;
            this.time2_5 = time2_51;//Cost

            // The totals go into the *ChargeCalculated properties. The *ChargeCalculatedCost
            // properties are never set here and stay 0 until a caller assigns them. overtimeTotal
            // lands in OutOfHoursLabourChargeCalculated and doubleTimeTotal lands in
            // CalloutChargeCalculated.
            this.OutOfHoursLabourChargeCalculated = overtimeTotal;
            this.CalloutChargeCalculated = doubleTimeTotal;
            this.NormalLabourChargeCalculated = standardTimeTotal;
            this.TravelChargeCalculated = travelTimeTotal;
            this.BreakChargeCalculated = breakTimeTotal;//Miles
            this.MilesChargeCalculated = milesTotal;
            this.KmChargeCalculated = kmTotal;
            this.ChargeCalculated1_25 = time1_25Total;
            this.ChargeCalculated1_5 = time1_5Total;
            this.ChargeCalculated1_75 = time1_75Total;
            this.ChargeCalculated2_0 = time2_0Total;
            this.ChargeCalculated2_25 = time2_25Total;
            this.ChargeCalculated2_5 = time2_5Total;
            this.AssetID = assetID;
        }
        /// <summary>
        /// Null when the constructor's optional assetID is omitted.
        /// </summary>
        public Guid? AssetID { get; set; }
        //WO Ex costs

        public double? overtime { get; set; }

        /// <summary>
        /// Quantities are nullable, so null means no value was supplied, which is different from 0.
        /// </summary>
        public double? doubleTime { get; set; }

        public double? standardTime { get; set; }

        public double? travelTime { get; set; }

        public double? breakTime { get; set; }

        public double? miles { get; set; }

        public double? km { get; set; }

        public double? time1_25 { get; set; }

        public double? time1_5 { get; set; }

        public double? time1_75 { get; set; }

        public double? time2_0 { get; set; }

        public double? time2_25 { get; set; }

        public double? time2_5 { get; set; }

        /// <summary>
        /// Cost-side values, one per category. They are not nullable, so an unset cost reads as 0
        /// and cannot be told apart from a real zero.
        /// </summary>
        public decimal OutOfHoursLabourChargeCalculatedCost { get; set; }

        public decimal CalloutChargeCalculatedCost { get; set; }

        public decimal NormalLabourChargeCalculatedCost { get; set; }

        public decimal TravelChargeCalculatedCost { get; set; }

        public decimal BreakChargeCalculatedCost { get; set; }

        public decimal MilesChargeCalculatedCost { get; set; }

        public decimal KmChargeCalculatedCost { get; set; }

        public decimal ChargeCalculatedCost1_25 { get; set; }

        public decimal ChargeCalculatedCost1_5 { get; set; }

        public decimal ChargeCalculatedCost1_75 { get; set; }

        public decimal ChargeCalculatedCost2_0 { get; set; }

        public decimal ChargeCalculatedCost2_25 { get; set; }

        public decimal ChargeCalculatedCost2_5 { get; set; }

        // Charge Rates and rates per hour

        public decimal OutOfHoursLabourChargeCalculated { get; set; }

        /// <summary>
        /// Charge-side values, filled from the constructor's totals in the same category order as
        /// the cost block above.
        /// </summary>
        public decimal CalloutChargeCalculated { get; set; }

        public decimal NormalLabourChargeCalculated { get; set; }

        public decimal TravelChargeCalculated { get; set; }

        public decimal BreakChargeCalculated { get; set; }

        public decimal MilesChargeCalculated { get; set; }

        public decimal KmChargeCalculated { get; set; }

        public decimal ChargeCalculated1_25 { get; set; }

        public decimal ChargeCalculated1_5 { get; set; }

        public decimal ChargeCalculated1_75 { get; set; }

        public decimal ChargeCalculated2_0 { get; set; }

        public decimal ChargeCalculated2_25 { get; set; }

        public decimal ChargeCalculated2_5 { get; set; }
    }




    /// <summary>
    /// Describes one thumbnail. docID links it to a document, totalCount is the only float field,
    /// and byteData holds the content as a string rather than a byte array.
    /// </summary>
    public class thumbFiles {
        public string id {
            get; set;
        }
        public string Name {
            get; set;
        }
        public string OverrideName {
            get; set;
        }
        public long docID {
            get; set;
        }
        public string byteData {
            get; set;
        }
        public int pageN {
            get; set;
        }
        public string Scale {
            get; set;
        }
        public bool isDeleted {
            get; set;
        }
        public bool includeTO {
            get; set;
        }
        public bool isChecked {
            get; set;
        }
        /// <summary>
        /// quantity is a whole-number long while totalCount is a float, so a fractional total can
        /// sit beside a whole-number quantity.
        /// </summary>
        public long quantity {
            get; set;
        }
        public float totalCount {
            get; set;
        }
        public string ext {
            get; set;
        }
        public int width {
            get; set;
        }
        public int height {
            get; set;
        }
    }
    /// <summary>
    /// The smallest of the image holders: a content string, a pixel size and signName, with no
    /// page, scale or deletion fields.
    /// </summary>
    public class signatureImageFiles {
        public string id {
            get; set;
        }
        public string byteData {
            get; set;
        }
        public int width {
            get; set;
        }
        public int height {
            get; set;
        }
        public string signName {
            get; set;
        }
    }

    /// <summary>
    /// Has exactly the same members as publicImageFiles. Both are keyed by templateID, where
    /// thumbFiles uses docID and adds totalCount.
    /// </summary>
    public class publicCompanyLogoImageFiles {
        public string id {
            get; set;
        }
        public string Name {
            get; set;
        }
        public string OverrideName {
            get; set;
        }
        public long templateID {
            get; set;
        }
        public string byteData {
            get; set;
        }
        public int pageN {
            get; set;
        }
        public string Scale {
            get; set;
        }
        /// <summary>
        /// isDeleted is only a flag. Nothing in these classes removes data when it is set.
        /// </summary>
        public bool isDeleted {
            get; set;
        }
        public bool includeTO {
            get; set;
        }
        public bool isChecked {
            get; set;
        }
        public long quantity {
            get; set;
        }
        public string ext {
            get; set;
        }
        public int width {
            get; set;
        }
        public int height {
            get; set;
        }
    }


    /// <summary>
    /// A separate type from the logo class despite identical members, so a value of one cannot be
    /// passed where the other is expected.
    /// </summary>
    public class publicImageFiles {
        public string id {
            get; set;
        }
        public string Name {
            get; set;
        }
        public string OverrideName {
            get; set;
        }
        public long templateID {
            get; set;
        }
        public string byteData {
            get; set;
        }
        public int pageN {
            get; set;
        }
        public string Scale {
            get; set;
        }
        public bool isDeleted {
            get; set;
        }
        public bool includeTO {
            get; set;
        }
        public bool isChecked {
            get; set;
        }
        public long quantity {
            get; set;
        }
        public string ext {
            get; set;
        }
        public int width {
            get; set;
        }
        public int height {
            get; set;
        }
    }


    /// <summary>
    /// Nullable per-category costs, so null marks a category with no cost given. In
    /// TempChargingModel an unset cost reads as 0 instead.
    /// </summary>
    public class ChargeCostModel {
        public decimal? OutOfHoursLabourChargeCost { get; set; }
        public decimal? NormalLabourChargeCost { get; set; }
        public decimal? TravelChargeCost { get; set; }
        public decimal? CalloutChargeCost { get; set; }
        public decimal? MilesChargeCost { get; set; }
        public decimal? KmChargeCost { get; set; }
        public decimal? BreakChargeCost { get; set; }
        public decimal? ChargeCost1_25 { get; set; }
        public decimal? ChargeCost1_5 { get; set; }
        public decimal? ChargeCost1_75 { get; set; }
        public decimal? ChargeCost2_0 { get; set; }
        public decimal? ChargeCost2_25 { get; set; }
        public decimal? ChargeCost2_5 { get; set; }
    }

    /// <summary>
    /// Nullable per-category rates that match ChargeCostModel field for field. Names end in Charge
    /// or ChargeRate rather than ChargeCost.
    /// </summary>
    public class ChargeRatesModel {
        public decimal? OutOfHoursLabourCharge { get; set; }
        public decimal? NormalLabourCharge { get; set; }
        public decimal? TravelCharge { get; set; }
        public decimal? CalloutCharge { get; set; }
        public decimal? MilesCharge { get; set; }
        public decimal? KmCharge { get; set; }
        public decimal? BreakCharge { get; set; }
        public decimal? ChargeRate1_25 { get; set; }
        public decimal? ChargeRate1_5 { get; set; }
        public decimal? ChargeRate1_75 { get; set; }
        public decimal? ChargeRate2_0 { get; set; }
        public decimal? ChargeRate2_25 { get; set; }
        public decimal? ChargeRate2_5 { get; set; }

    }
}

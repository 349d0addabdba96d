/*
 * Holds one timesheet entry: durations split into rate bands, mileage, an hourly or per-unit cost
 * rate and price rate for each band, plus approval, location and link fields. It turns these into
 * money in three layers: each band's Calculated or CalculatedCost property multiplies hours
 * (minutes / 60) or distance by its rate, and CalculatedTotal and CalculatedCost add up all
 * thirteen bands. The properties ending in 2 and the Direct/Ext time properties wrap stored fields
 * and raise PropertyChanged so a bound view can refresh. TSTempItem picks the first filled band in
 * a fixed order and copies that band's time, cost and price into the TSTemp fields, so read it
 * before reading those fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// Equality covers only date, start and end. Change notices come only from the wrapper setters,
    /// never from the plain auto-properties, so a view must edit through the wrappers to see
    /// updates.
    /// </summary>
    public class Activities_Items_Timesheet : INotifyPropertyChanged
    {
        private IServiceProvider _SP;
        /// <summary>
        /// Backing stores for TSTempCostItem, TSTempPriceItem and TSTempTimeItem. They are filled
        /// as a side effect of reading TSTempItem, or set directly by callers.
        /// </summary>
        private decimal? TSTempCostItemS;
        private decimal? TSTempPriceItemS;
        private TimeSpan? TSTempTimeItemS;
        /// <summary>
        /// When this is null, TSTempItem derives its value from the time bands; any non-null value
        /// is returned as is and stops that derivation.
        /// </summary>
        private string TSTempItemS;
        private string JobNameS;
        private long? JobIDS;
        private string UserNameS;

        public long TimesheetItemId { get; set; }
        public long? ActivityItemId { get; set; }
        public DateOnly? TimesheetItemDate { get; set; }
        public TimeOnly? ArrivalTime { get; set; }
        /// <summary>
        /// The durations below are stored as TimeOnly, and the calculated properties read them as
        /// elapsed time since midnight through ToTimeSpan. For example, 02:15 counts as 135
        /// minutes, or 2.25 hours. A single band can therefore never reach 24 hours.
        /// </summary>
        public TimeOnly? ActualDuration { get; set; }
        public TimeOnly? Overtime { get; set; }
        public TimeOnly? CalloutTime { get; set; }
        public TimeOnly? DoubleTime { get; set; }
        public TimeOnly? TravelTime { get; set; }
        public TimeOnly? BreakTime { get; set; }
        /// <summary>
        /// Whole-number distances. MilesCalculated and KMCalculated multiply them directly by the
        /// per-unit price, and the Cost variants by the per-unit cost, with no time conversion.
        /// </summary>
        public int? Miles { get; set; }
        public int? KM { get; set; }
        public TimeOnly? Time1_25 { get; set; }
        public TimeOnly? Time1_5 { get; set; }
        public TimeOnly? Time1_75 { get; set; }
        public TimeOnly? Time2_0 { get; set; }
        public TimeOnly? Time2_25 { get; set; }
        public TimeOnly? Time2_5 { get; set; }
        public long? ItemAssociationID { get; set; }
        public TimeOnly? StartTime { get; set; }
        public TimeOnly? EndTime { get; set; }
        /// <summary>
        /// Cost-side rates, per hour for time bands and per unit for Miles and KM. Only the
        /// CalculatedCost family and TSTempItem read them, and setting them raises no change
        /// notice.
        /// </summary>
        public decimal? NormalLabourChargeCost { get; set; }
        public decimal? OutOfHoursLabourChargeCost { get; set; }
        public decimal? TravelChargeCost { get; set; }
        public decimal? CalloutChargeCost { get; set; }
        public decimal? MilesChargeCost { get; set; }
        public decimal? KmChargeCost { get; set; }
        public decimal? ChargeCost1_25 { get; set; }
        public decimal? ChargeCost1_5 { get; set; }
        public decimal? ChargeCost1_75 { get; set; }
        public decimal? ChargeCost2_0 { get; set; }
        public decimal? ChargeCost2_25 { get; set; }
        public decimal? ChargeCost2_5 { get; set; }
        public decimal? BreakChargeCost { get; set; }
        /// <summary>
        /// Price-side rates. The Calculated family reads them through the matching properties
        /// ending in 2, whose setters raise "CalculatedTotal".
        /// </summary>
        public decimal? NormalLabourCharge { get; set; }
        public decimal? OutOfHoursLabourCharge { get; set; }
        public decimal? TravelCharge { get; set; }
        public decimal? CalloutCharge { get; set; }
        public decimal? MilesCharge { get; set; }
        public decimal? KmCharge { get; set; }
        public decimal? ChargeRate1_25 { get; set; }
        public decimal? ChargeRate1_5 { get; set; }
        public decimal? ChargeRate1_75 { get; set; }
        public decimal? ChargeRate2_0 { get; set; }
        public decimal? ChargeRate2_25 { get; set; }
        public decimal? ChargeRate2_5 { get; set; }
        public decimal? BreakCharge { get; set; }
        public TimeOnly? DepartureTime { get; set; }
        public Guid? ERPRef { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public bool? isPosted { get; set; }
        public string Signature { get; set; }
        public int? CustomerID { get; set; }
        public Guid? NormalHourRef { get; set; }
        public Guid? Time2_5Ref { get; set; }
        public Guid? Time2_25Ref { get; set; }
        public Guid? Time2_0Ref { get; set; }
        public Guid? Time1_25Ref { get; set; }
        public Guid? Time1_75Ref { get; set; }
        public Guid? BreakTimeRef { get; set; }
        public Guid? TraveTimeRef { get; set; }
        public Guid? DoubleTimeRef { get; set; }
        public Guid? OverTimeRef { get; set; }
        public Guid? UserID { get; set; }
        public bool? Billable { get; set; }
        public bool? IsReviewed { get; set; }
        public string Notes { get; set; }
        public int? SupplierID { get; set; }
        public string Signature1 { get; set; }
        public string Signature2 { get; set; }
        public TimeOnly? TravelStartTime { get; set; }
        public TimeOnly? TravelEndTime { get; set; }
        public bool? InActive { get; set; }
        public long? JobAssetID { get; set; }
        public DateTime? ArrivalDate { get; set; }
        public double? ArrivalLong { get; set; }
        public double? ArrivalLat { get; set; }
        public DateTime? DepartDate { get; set; }
        public double? DepartLong { get; set; }
        public double? DepartLat { get; set; }
        public bool? IsParent { get; set; }
        public long? NormalLabourChargeStockID { get; set; }
        public long? TravelChargeStockID { get; set; }
        public long? OutOfHoursLabourChargeStockID { get; set; }
        public long? CalloutChargeStockID { get; set; }
        public long? MilesChargeStockID { get; set; }
        public long? KmChargeStockID { get; set; }
        public long? Charge1_25StockID { get; set; }
        public long? Charge1_5StockID { get; set; }
        public long? Charge1_75StockID { get; set; }
        public long? Charge2_0StockID { get; set; }
        public long? Charge2_25StockID { get; set; }
        public long? Charge2_5StockID { get; set; }
        public long? BreakChargeStockID { get; set; }
        public Guid? AssetID { get; set; }
        public int? ToDoListItemId { get; set; }
        // The approval workflow of a row in the timesheets list (021): who processed it, its submit and approval states,
        // the date its duration was entered, when it was created, and its comment/exception/rejected/follow-up flags.
        public Guid? ProcessedByWCUser { get; set; }
        public string Status { get; set; }
        public string ApprovalStatus { get; set; }
        public DateOnly? TSTempTimeItemDate { get; set; }
        public DateTime? CreatedDate { get; set; }
        public bool? hasComment { get; set; }
        public bool? hasException { get; set; }
        public bool? hasRejected { get; set; }
        public bool? hasFollowUp { get; set; }

        /// <summary>
        /// Navigation properties. Customer and Supplier share the Customers type, so each needs its
        /// own ID field (CustomerID, SupplierID) to tell them apart.
        /// </summary>
        public virtual Activities_Items ActivityItem { get; set; }
        public virtual Customers Customer { get; set; }
        public virtual Activities_Items_UserAssociations ItemAssociation { get; set; }
        public virtual Activities_Items_Assets JobAsset { get; set; }
        public virtual Customers Supplier { get; set; }
        public virtual ToDoListItems ToDoListItem { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate into a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot cause a null invocation. Passing a name
        /// that is not a property of this class, as the charge wrappers do with "CalculatedTotal",
        /// is allowed: listeners simply re-read that named property.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Two rows are equal when TimesheetItemDate, StartTime and EndTime all match; every other
        /// field, including the IDs, is ignored. A null argument gives false. Two rows with all
        /// three values null also count as equal, because nullable equality treats null == null as
        /// true. This overload takes the concrete type and does not replace object.Equals or
        /// GetHashCode.
        /// </summary>
        public bool Equals(Activities_Items_Timesheet o)
        {
            if (o == null)
                return false;

            if (this.TimesheetItemDate == o.TimesheetItemDate)
                if (this.StartTime == o.StartTime)
                    if (this.EndTime == o.EndTime)
                        return true;

            return false;
        }

        /// <summary>
        /// Plain accessors over the TSTemp backing fields. They hold whatever TSTempItem last
        /// copied in, or a value a caller assigned.
        /// </summary>
        public decimal? TSTempCostItem
        {
            get { return this.TSTempCostItemS; }
            set { this.TSTempCostItemS = value; }
        }
        public decimal? TSTempPriceItem
        {
            get { return this.TSTempPriceItemS; }
            set { this.TSTempPriceItemS = value; }
        }
        public TimeSpan? TSTempTimeItem
        {
            get { return this.TSTempTimeItemS; }
            set { this.TSTempTimeItemS = value; }
        }

        /// <summary>
        /// Names the band a single-band view should show. Reading it also refreshes the three
        /// TSTemp values as a side effect.
        /// </summary>
        public string TSTempItem
        {
            get
            {
                // The derived name is never stored back into TSTempItemS. So every read repeats
                // the selection and overwrites TSTempTimeItem, TSTempCostItem and TSTempPriceItem,
                // replacing anything a caller assigned to them in between.
                if (this.TSTempItemS == null)
                {
                    // Bands are tested in a fixed priority order and the first non-null one wins.
                    // Example: ActualDuration is null and Overtime is 02:30. The result is
                    // "Overtime", with time 2:30, cost OutOfHoursLabourChargeCost and price
                    // OutOfHoursLabourCharge. Later bands such as TravelTime are ignored even if
                    // they are set.
                    if (this.ActualDuration != null)
                    {
                        this.TSTempTimeItem = this.ActualDuration == null ? null : this.ActualDuration.Value.ToTimeSpan();
                        this.TSTempCostItem = this.NormalLabourChargeCost;
                        this.TSTempPriceItem = this.NormalLabourCharge;
                        return "ActualDuration";
                    }
                    else if (this.Overtime != null)
                    {
                        this.TSTempTimeItem = this.Overtime == null ? null : this.Overtime.Value.ToTimeSpan();
                        this.TSTempCostItem = this.OutOfHoursLabourChargeCost;
                        this.TSTempPriceItem = this.OutOfHoursLabourCharge;
                        return "Overtime";
                    }
                    else if (this.DoubleTime != null)
                    {
                        // The DoubleTime band is paired with the callout cost and callout price
                        // fields, the same pairing DoubleTimeCalculated and
                        // DoubleTimeCalculatedCost use.
                        this.TSTempTimeItem = this.DoubleTime == null ? null : this.DoubleTime.Value.ToTimeSpan();
                        this.TSTempCostItem = this.CalloutChargeCost;
                        this.TSTempPriceItem = this.CalloutCharge;
                        return "DoubleTime";
                    }
                    else if (this.TravelTime != null)
                    {
                        this.TSTempTimeItem = this.TravelTime == null ? null : this.TravelTime.Value.ToTimeSpan();
                        this.TSTempCostItem = this.TravelChargeCost;
                        this.TSTempPriceItem = this.TravelCharge;
                        return "TravelTime";
                    }
                    else if (this.BreakTime != null)
                    {
                        this.TSTempTimeItem = this.BreakTime == null ? null : this.BreakTime.Value.ToTimeSpan();
                        this.TSTempCostItem = this.BreakChargeCost;
                        this.TSTempPriceItem = this.BreakCharge;
                        return "BreakTime";
                    }
                    else if (this.Time1_25 != null)
                    {
                        // For the multiplier bands (1.25 to 2.5), the price comes from the
                        // ChargeRate fields and the cost from the ChargeCost fields.
                        this.TSTempTimeItem = this.Time1_25 == null ? null : this.Time1_25.Value.ToTimeSpan();
                        this.TSTempCostItem = this.ChargeCost1_25;
                        this.TSTempPriceItem = this.ChargeRate1_25;
                        return "Time1_25";
                    }
                    else if (this.Time1_5 != null)
                    {
                        this.TSTempTimeItem = this.Time1_5 == null ? null : this.Time1_5.Value.ToTimeSpan();
                        this.TSTempCostItem = this.ChargeCost1_5;
                        this.TSTempPriceItem = this.ChargeRate1_5;
                        return "Time1_5";
                    }
                    else if (this.Time1_75 != null)
                    {
                        this.TSTempTimeItem = this.Time1_75 == null ? null : this.Time1_75.Value.ToTimeSpan();
                        this.TSTempCostItem = this.ChargeCost1_75;
                        this.TSTempPriceItem = this.ChargeRate1_75;
                        return "Time1_75";
                    }
                    else if (this.Time2_0 != null)
                    {
                        this.TSTempTimeItem = this.Time2_0 == null ? null : this.Time2_0.Value.ToTimeSpan();
                        this.TSTempCostItem = this.ChargeCost2_0;
                        this.TSTempPriceItem = this.ChargeRate2_0;
                        return "Time2_0";
                    }
                    else if (this.Time2_25 != null)
                    {
                        this.TSTempTimeItem = this.Time2_25 == null ? null : this.Time2_25.Value.ToTimeSpan();
                        this.TSTempCostItem = this.ChargeCost2_25;
                        this.TSTempPriceItem = this.ChargeRate2_25;
                        return "Time2_25";
                    }
                    else if (this.Time2_5 != null)
                    {
                        this.TSTempTimeItem = this.Time2_5 == null ? null : this.Time2_5.Value.ToTimeSpan();
                        this.TSTempCostItem = this.ChargeCost2_5;
                        this.TSTempPriceItem = this.ChargeRate2_5;
                        return "Time2_5";
                    }
                    else
                        return null;
                }
                else
                    return this.TSTempItemS;
            }
            // Assigning a non-null name pins the result and stops the automatic selection.
            // Assigning null brings the selection back on the next read.
            set
            {
                this.TSTempItemS = value;
            }
        }
        /// <summary>
        /// Plain accessors over private fields, with no change notice and no link to the navigation
        /// properties.
        /// </summary>
        public string JobName
        {
            get { return this.JobNameS; }
            set{ this.JobNameS = value; }
        }
        public long?  JobID
        {
            get { return this.JobIDS; }
            set { this.JobIDS = value; }
        }
        public string UserName
        {
            get { return this.UserNameS; }
            set { this.UserNameS = value; }
        }

        /// <summary>
        /// Exposes StartTime as a TimeSpan for editors that work in spans; null maps to null both
        /// ways.
        /// </summary>
        public TimeSpan? StartTimeDirect
        {
            get
            {
                if (this.StartTime!=null)
                    return this.StartTime.Value.ToTimeSpan();
                else
                    return null;
            }
            // TimeOnly.FromTimeSpan rejects spans that are negative or of 24 hours or more, so
            // such input throws here. When the new value equals the current one, the assignment is
            // skipped but the notice is still raised.
            set
            {
                if (this.StartTime != null)
                {
                    if (this.StartTime.Value.ToTimeSpan() != value)
                    {
                        this.StartTime = value == null ? null : TimeOnly.FromTimeSpan(value.Value);
                    }
 
                }
                else
                    this.StartTime = value == null ? null : TimeOnly.FromTimeSpan(value.Value);

                OnPropertyChanged("StartTimeDirect");
            }
        }
        /// <summary>
        /// Mirrors StartTimeDirect for EndTime. It converts the same way, accepts the same range,
        /// and raises "EndTimeDirect" on every set, changed or not.
        /// </summary>
        public TimeSpan? EndTimeDirect
        {
            get
            {
                if (this.EndTime != null)
                    return this.EndTime.Value.ToTimeSpan();
                else
                    return null;
            }
            set
            {
                if (this.EndTime != null)
                {

                    if (this.EndTime.Value.ToTimeSpan() != value)
                    {
                        this.EndTime = value == null ? null : TimeOnly.FromTimeSpan(value.Value);
                    }
                }
                else
                    this.EndTime = value == null ? null : TimeOnly.FromTimeSpan(value.Value);

                OnPropertyChanged("EndTimeDirect");
            }
        }
        public TimeSpan? DepTimeExt
        {
           get
            {
                if (this.DepartureTime != null)
                    return this.DepartureTime.Value.ToTimeSpan();
                else
                    return null;
            }
            // Raises "DepTimeExt" exactly once per set. The early return after a real change stops
            // the final call from firing a second notice. An unchanged value and an assignment
            // from null both reach the final call instead.
            set
            {
                if (this.DepartureTime != null)
                {
                    if (this.DepartureTime.Value.ToTimeSpan() != value)
                    {
                        this.DepartureTime = value == null ? null : TimeOnly.FromTimeSpan(value.Value);
                        OnPropertyChanged("DepTimeExt");
                        return;
                    }
                }
                else
                    this.DepartureTime = value == null ? null : TimeOnly.FromTimeSpan(value.Value);

                OnPropertyChanged("DepTimeExt");
            }
        }
        /// <summary>
        /// Each wrapper ending in 2 reads and writes the same stored price field as its base
        /// property. The setter announces "CalculatedTotal" rather than its own name, so a bound
        /// total refreshes but a view bound to this wrapper itself does not.
        /// </summary>
        public decimal? OutOfHoursLabourCharge2
        {
            get
            {
                return this.OutOfHoursLabourCharge;
            }
            set
            {
                this.OutOfHoursLabourCharge = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }
        public decimal? NormalLabourCharge2
        {
            get
            {
                return this.NormalLabourCharge;
            }
            set
            {
                this.NormalLabourCharge = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }
        public decimal? TravelCharge2
        {
            get
            {
                return this.TravelCharge;
            }
            set
            {
                this.TravelCharge = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }
        public decimal? BreakCharge2
        {
            get
            {
                return this.BreakCharge;
            }
            set
            {
                this.BreakCharge = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }
        public decimal? CalloutCharge2
        {
            get
            {
                return this.CalloutCharge;
            }
            set
            {
                this.CalloutCharge = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }
        public decimal? MilesCharge2
        {
            get
            {
                return this.MilesCharge;
            }
            set
            {
                this.MilesCharge = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }
        public decimal? KmCharge2
        {
            get
            {
                return this.KmCharge;
            }
            set
            {
                this.KmCharge = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }
        /// <summary>
        /// The property names join the band suffix and the digit 2, so ChargeRate1_252 wraps
        /// ChargeRate1_25, and ChargeRate2_02 wraps ChargeRate2_0.
        /// </summary>
        public decimal? ChargeRate1_252
        {
            get
            {
                return this.ChargeRate1_25;
            }
            set
            {
                this.ChargeRate1_25 = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }
        public decimal? ChargeRate1_52
        {
            get
            {
                return this.ChargeRate1_5;
            }
            set
            {
                this.ChargeRate1_5 = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }
        public decimal? ChargeRate1_752
        {
            get
            {
                return this.ChargeRate1_75;
            }
            set
            {
                this.ChargeRate1_75 = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }
        public decimal? ChargeRate2_02
        {
            get
            {
                return this.ChargeRate2_0;
            }
            set
            {
                this.ChargeRate2_0 = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }
        public decimal? ChargeRate2_252
        {
            get
            {
                return this.ChargeRate2_25;
            }
            set
            {
                this.ChargeRate2_25 = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }
        public decimal? ChargeRate2_52
        {
            get
            {
                return this.ChargeRate2_5;
            }
            set
            {
                this.ChargeRate2_5 = value;
                OnPropertyChanged("CalculatedTotal");
            }
        }

       /// <summary>
       /// Price for normal hours: minutes / 60 × NormalLabourCharge. Example: ActualDuration 01:30
       /// gives 90 / 60 = 1.5, and 1.5 × 40 = 60. A null duration gives 0, and a null rate counts
       /// as 0 through GetValueOrDefault. TotalMinutes is a double and is cast to decimal before
       /// the division.
       /// </summary>
       public decimal NormalCalculated
        {
            get
            {
                if (this.ActualDuration != null)

                    return ((decimal)this.ActualDuration.Value.ToTimeSpan().TotalMinutes / 60 * this.NormalLabourCharge2.GetValueOrDefault());
                else
                    return 0;
            }
        }
        /// <summary>
        /// Uses the same formula as NormalCalculated, applied to Overtime with the out-of-hours
        /// price. Example: 00:45 at 60 an hour is 0.75 × 60 = 45.
        /// </summary>
        public decimal OvertimeCalculated
        {
            get
            {
                if (this.Overtime != null)

                    return ((decimal)this.Overtime.Value.ToTimeSpan().TotalMinutes / 60 * this.OutOfHoursLabourCharge2.GetValueOrDefault());
                else
                    return 0;
            }
        }
        /// <summary>
        /// Prices DoubleTime hours with the callout price rate.
        /// </summary>
        public decimal DoubleTimeCalculated
        {
            get
            {
                if (this.DoubleTime != null)

                    return ((decimal)this.DoubleTime.Value.ToTimeSpan().TotalMinutes / 60 * this.CalloutCharge2.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal TravelTimeCalculated
        {
            get
            {
                if (this.TravelTime != null)

                    return ((decimal)this.TravelTime.Value.ToTimeSpan().TotalMinutes / 60 * this.TravelCharge2.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal BreakTimeCalculated
        {
            get
            {
                if (this.BreakTime != null)

                    return ((decimal)this.BreakTime.Value.ToTimeSpan().TotalMinutes / 60 * this.BreakCharge2.GetValueOrDefault());
                else
                    return 0;
            }
        }
        /// <summary>
        /// Uses the same hours × rate formula for the 1.75 band. The rate is read through the
        /// ChargeRate1_752 wrapper, which returns ChargeRate1_75 unchanged.
        /// </summary>
        public decimal Time1_75Calculated
        {
            get
            {
                if (this.Time1_75 != null)
                    return ((decimal)this.Time1_75.Value.ToTimeSpan().TotalMinutes / 60 * this.ChargeRate1_752.GetValueOrDefault());
                else
                    return 0;
            }
        }
        /// <summary>
        /// Distance pricing with no time conversion: the int miles are widened to decimal and
        /// multiplied by the per-mile price. Example: 12 × 0.45 = 5.40. Null Miles gives 0.
        /// </summary>
        public decimal MilesCalculated
        {
            get
            {
                if (this.Miles != null)
                    return (this.Miles.Value * this.MilesCharge2.GetValueOrDefault());
                else
                    return 0;
            }
        }
        /// <summary>
        /// Same as MilesCalculated for kilometres, using the KmCharge2 wrapper.
        /// </summary>
        public decimal KMCalculated
        {
            get
            {
                if (this.KM != null)
                    return (this.KM.Value * this.KmCharge2.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal Time1_25Calculated
        {
            get
            {
                if (this.Time1_25 != null)

                    return ((decimal)this.Time1_25.Value.ToTimeSpan().TotalMinutes / 60 * this.ChargeRate1_252.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal Time1_5Calculated
        {
            get
            {
                if (this.Time1_5 != null)

                    return ((decimal)this.Time1_5.Value.ToTimeSpan().TotalMinutes / 60 * this.ChargeRate1_52.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal Time2_0Calculated
        {
            get
            {
                if (this.Time2_0 != null)

                    return ((decimal)this.Time2_0.Value.ToTimeSpan().TotalMinutes / 60 * this.ChargeRate2_02.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal Time2_25Calculated
        {
            get
            {
                if (this.Time2_25 != null)

                    return ((decimal)this.Time2_25.Value.ToTimeSpan().TotalMinutes / 60 * this.ChargeRate2_252.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal Time2_5Calculated
        {
            get
            {
                if (this.Time2_5 != null)

                    return ((decimal)this.Time2_5.Value.ToTimeSpan().TotalMinutes / 60 * this.ChargeRate2_52.GetValueOrDefault());
                else
                    return 0;
            }
        }

        /// <summary>
        /// The cost counterparts repeat the price formulas but read the cost fields directly rather
        /// than through wrappers. Example: ActualDuration 02:00 and NormalLabourChargeCost 25 give
        /// 2 × 25 = 50.
        /// </summary>
        public decimal NormalCalculatedCost
        {
            get
            {
                if (this.ActualDuration != null)

                    return ((decimal)this.ActualDuration.Value.ToTimeSpan().TotalMinutes / 60 * this.NormalLabourChargeCost.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal OvertimeCalculatedCost
        {
            get
            {
                if (this.Overtime != null)

                    return ((decimal)this.Overtime.Value.ToTimeSpan().TotalMinutes / 60 * this.OutOfHoursLabourChargeCost.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal DoubleTimeCalculatedCost
        {
            get
            {
                // Cost for DoubleTime uses CalloutChargeCost, matching the callout pairing on the
                // price side.
                if (this.DoubleTime != null)

                    return ((decimal)this.DoubleTime.Value.ToTimeSpan().TotalMinutes / 60 * this.CalloutChargeCost.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal TravelTimeCalculatedCost
        {
            get
            {
                if (this.TravelTime != null)

                    return ((decimal)this.TravelTime.Value.ToTimeSpan().TotalMinutes / 60 * this.TravelChargeCost.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal BreakTimeCalculatedCost
        {
            get
            {
                if (this.BreakTime != null)

                    return ((decimal)this.BreakTime.Value.ToTimeSpan().TotalMinutes / 60 * this.BreakChargeCost.GetValueOrDefault());
                else
                    return 0;
            }
        }
        /// <summary>
        /// Distance cost is miles × per-mile cost, with null Miles giving 0. For example, 100 miles
        /// at 0.20 gives 20.
        /// </summary>
        public decimal MilesCalculatedCost
        {
            get
            {
                if (this.Miles != null)
                    return (this.Miles.Value * this.MilesChargeCost.GetValueOrDefault());
                else
                    return 0;
            }
        }
        /// <summary>
        /// Same as MilesCalculatedCost for kilometres, with null KM giving 0.
        /// </summary>
        public decimal KMCalculatedCost
        {
            get
            {
                if (this.KM != null)
                    return (this.KM.Value * this.KmChargeCost.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal Time1_25CalculatedCost
        {
            get
            {
                if (this.Time1_25 != null)

                    return ((decimal)this.Time1_25.Value.ToTimeSpan().TotalMinutes / 60 * this.ChargeCost1_25.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal Time1_5CalculatedCost
        {
            get
            {
                if (this.Time1_5 != null)

                    return ((decimal)this.Time1_5.Value.ToTimeSpan().TotalMinutes / 60 * this.ChargeCost1_5.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal Time2_0CalculatedCost

        {
            get
            {
                if (this.Time2_0 != null)

                    return ((decimal)this.Time2_0.Value.ToTimeSpan().TotalMinutes / 60 * this.ChargeCost2_0.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal Time2_25CalculatedCost
        {
            get
            {
                if (this.Time2_25 != null)

                    return ((decimal)this.Time2_25.Value.ToTimeSpan().TotalMinutes / 60 * this.ChargeCost2_25.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal Time2_5CalculatedCost
        {
            get
            {
                if (this.Time2_5 != null)

                    return ((decimal)this.Time2_5.Value.ToTimeSpan().TotalMinutes / 60 * this.ChargeCost2_5.GetValueOrDefault());
                else
                    return 0;
            }
        }
        public decimal Time1_75CalculatedCost
        {
            get
            {
                if (this.Time1_75 != null)

                    return ((decimal)this.Time1_75.Value.ToTimeSpan().TotalMinutes / 60 * this.ChargeCost1_75.GetValueOrDefault());
                else
                    return 0;
            }
        }
        
        /// <summary>
        /// Adds all thirteen cost components: break, double time, km, miles, normal, overtime, the
        /// six multiplier bands, and travel. Every component is 0 when its quantity is null, so the
        /// sum is never null. A new band needs a term added here as well as in CalculatedTotal.
        /// </summary>
        public decimal CalculatedCost
        
        {
            get
            {

                return this.BreakTimeCalculatedCost + this.DoubleTimeCalculatedCost + this.KMCalculatedCost +
            this.MilesCalculatedCost + this.NormalCalculatedCost + this.OvertimeCalculatedCost + this.Time1_25CalculatedCost +
            this.Time1_5CalculatedCost + this.Time1_75CalculatedCost +this.Time2_0CalculatedCost + this.Time2_25CalculatedCost + this.Time2_5CalculatedCost +
                this.TravelTimeCalculatedCost;
            }
        }
        /// <summary>
        /// Adds the same thirteen bands on the price side. The wrapper setters announce this
        /// property by name, so it is what a bound view re-reads after a price rate changes.
        /// </summary>
        public decimal CalculatedTotal

        {
            get
            {
                return this.BreakTimeCalculated + this.DoubleTimeCalculated + this.KMCalculated +
                this.MilesCalculated + this.NormalCalculated + this.OvertimeCalculated + this.Time1_25Calculated  +
                this.Time1_5Calculated + this.Time1_75Calculated + this.Time2_0Calculated + this.Time2_25Calculated + this.Time2_5Calculated +
                    this.TravelTimeCalculated;
            }
        }

        /// <summary>
        /// Returns the ActivityItem navigation, so it is null unless that relation has been loaded
        /// or assigned. Assigning to this property has no effect.
        /// </summary>
        public Activities_Items RealJob
        {
            get { return this.ActivityItem; }
            set { }
        }

/// <summary>
/// Starts as an empty list, so code on a freshly created instance can add to or enumerate it
/// without a null check.
/// </summary>
public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();

    }
}

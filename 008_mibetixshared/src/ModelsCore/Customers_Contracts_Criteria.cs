/*
 * Stores a named criterion on a customer contract together with a duration held as Days, Hours and
 * Minutes. The Dys, Hrs and Mins wrappers clamp what is written and raise PropertyChanged, while
 * writing Days, Hours or Minutes directly neither clamps nor notifies.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsCore;

public class Customers_Contracts_Criteria : INotifyPropertyChanged
{
    public Customers_Contracts_Criteria() 
    {
        
    }
    public long ContractCriteriaID { get; set; }

    public long CustomerContractID { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public int? Days { get; set; }

    public int? Hours { get; set; }

    public int? Minutes { get; set; }



    /**
     * 
     * 
     * 
     * Non db fields
     * 
     * 
     * 
     */
    public virtual Customers_Contracts CustomerContract { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Clamps to 0..59: 75 is stored as 59 and -5 as 0. Null falls through to the last branch,
    /// because comparisons with null are false, and is stored as null. The notification names Mins,
    /// not Minutes.
    /// </summary>
    public int? Mins
    {
        get
        {
            return this.Minutes;
        }
        set
        {
            if (value > 59)
            {
                this.Minutes = 59;
                OnPropertyChanged(nameof(Mins));
            }
            else if (value < 0)
            {
                this.Minutes = 0;
                OnPropertyChanged(nameof(Mins));
            }
            else
            {
                this.Minutes = value;
                OnPropertyChanged(nameof(Mins));
            }
        }
    }
    /// <summary>
    /// Clamps to 0..23 the same way as Mins: 30 is stored as 23, and null is kept.
    /// </summary>
    public int? Hrs
    {
        get
        {
            return this.Hours;
        }
        set
        {
            if (value > 23)
            {
                this.Hours = 23;
                OnPropertyChanged(nameof(Hrs));
            }
            else if (value < 0)
            {
                this.Hours = 0;
                OnPropertyChanged(nameof(Hrs));
            }
            else
            {
                this.Hours = value;
                OnPropertyChanged(nameof(Hrs));
            }
        }
    }
    /// <summary>
    /// Only a lower bound applies: -3 is stored as 0, any positive day count is kept, and null is
    /// kept.
    /// </summary>
    public int? Dys
    {
        get
        {
            return this.Days;
        }
        set
        {
            if (value < 0)
            {
                this.Days = 0;
                OnPropertyChanged(nameof(Dys));
            }
            else
            {
                this.Days = value;
                OnPropertyChanged(nameof(Dys));
            }
        }
    }
}

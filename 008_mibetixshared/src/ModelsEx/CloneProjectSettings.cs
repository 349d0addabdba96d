/*
 * Holds six switches for copying a project. Only the dates switch starts false, so by default main
 * details, other details, jobs, quotes and estimates are copied and dates are not. Every setter
 * stores its value and raises PropertyChanged with the public property name, even when the value
 * is unchanged.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx;

public class CloneProjectSettings : INotifyPropertyChanged
{
    /// <summary>
    /// Left at the bool default of false, unlike the other five fields, so dates must be switched
    /// on explicitly.
    /// </summary>
    private bool cloneDates;
    private bool cloneMainDetails = true;
    private bool cloneOtherDetails = true;
    private bool cloneJobs = true;
    private bool cloneQuotes = true;
    private bool cloneEstimates = true;

    public bool CloneDates
    {
        get => cloneDates;
        set
        {
            cloneDates = value;
            OnPropertyChanged("CloneDates");
        }
    }

    public bool CloneMainDetails
    {
        get => cloneMainDetails;
        set
        {
            cloneMainDetails = value;
            OnPropertyChanged("CloneMainDetails");
        }
    }

    public bool CloneOtherDetails
    {
        get => cloneOtherDetails;
        set
        {
            cloneOtherDetails = value;
            OnPropertyChanged("CloneOtherDetails");
        }
    }

    public bool CloneJobs
    {
        get => cloneJobs;
        set
        {
            cloneJobs = value;
            OnPropertyChanged("CloneJobs");
        }
    }

    public bool CloneQuotes
    {
        get => cloneQuotes;
        set
        {
            cloneQuotes = value;
            OnPropertyChanged("CloneQuotes");
        }
    }

    public bool CloneEstimates
    {
        get => cloneEstimates;
        set
        {
            cloneEstimates = value;
            OnPropertyChanged("CloneEstimates");
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        // The local copy keeps the null check and the call on the same delegate instance.
        var propertyChanged = PropertyChanged;
        if (propertyChanged != null)
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
}

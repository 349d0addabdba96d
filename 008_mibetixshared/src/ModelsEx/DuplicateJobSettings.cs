/*
 * Holds eleven switches for duplicating a job, all starting true, so a default duplicate copies
 * everything they cover. The property names and event names match the same-named switches in
 * CloneJobQuoteSettings. This type has no CreateNewProject, CloneOtherUsers, CloneAssetParts,
 * CloneCustomForms or CloneExpenses. Each setter stores its value and then raises PropertyChanged
 * with the public property name on every assignment.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsEx;

public class DuplicateJobSettings : INotifyPropertyChanged
{
    /// <summary>
    /// All fields default to true, so only the switches a caller clears read as false.
    /// </summary>
    private bool cloneJobType = true;
    private bool cloneUserStatus = true;
    private bool cloneOrderNumber = true;
    private bool cloneSkillset = true;
    private bool cloneChargeability = true;
    private bool cloneTimeAssignment = true;
    private bool cloneDetails = true;
    private bool cloneAssets = true;
    /// <summary>
    /// Exposed as ClonePartsCharges; the change event uses that public name, not this field's.
    /// </summary>
    private bool clonePartsandCharges = true;
    private bool cloneFWItems = true;
    private bool cloneTimesheetItems = true;

    public bool CloneJobType
    {
        get => cloneJobType;
        set
        {
            cloneJobType = value;
            // The event is raised after the field is written, so a handler that reads the property
            // sees the new value.
            OnPropertyChanged("CloneJobType");
        }
    }

    public bool CloneUserStatus
    {
        get => cloneUserStatus;
        set
        {
            cloneUserStatus = value;
            OnPropertyChanged("CloneUserStatus");
        }
    }

    public bool CloneOrderNumber
    {
        get => cloneOrderNumber;
        set
        {
            cloneOrderNumber = value;
            OnPropertyChanged("CloneOrderNumber");
        }
    }

    public bool CloneSkillset
    {
        get => cloneSkillset;
        set
        {
            cloneSkillset = value;
            OnPropertyChanged("CloneSkillset");
        }
    }

    public bool CloneChargeability
    {
        get => cloneChargeability;
        set
        {
            cloneChargeability = value;
            OnPropertyChanged("CloneChargeability");
        }
    }

    public bool CloneTimeAssignment
    {
        get => cloneTimeAssignment;
        set
        {
            cloneTimeAssignment = value;
            OnPropertyChanged("CloneTimeAssignment");
        }
    }

    public bool CloneDetails
    {
        get => cloneDetails;
        set
        {
            cloneDetails = value;
            OnPropertyChanged("CloneDetails");
        }
    }

    public bool CloneAssets
    {
        get => cloneAssets;
        set
        {
            cloneAssets = value;
            OnPropertyChanged("CloneAssets");
        }
    }

    public bool ClonePartsCharges
    {
        get => clonePartsandCharges;
        set
        {
            clonePartsandCharges = value;
            OnPropertyChanged("ClonePartsCharges");
        }
    }

    public bool CloneFWItems
    {
        get => cloneFWItems;
        set
        {
            cloneFWItems = value;
            OnPropertyChanged("CloneFWItems");
        }
    }

    public bool CloneTimesheetItems
    {
        get => cloneTimesheetItems;
        set
        {
            cloneTimesheetItems = value;
            OnPropertyChanged("CloneTimesheetItems");
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        // Taking a local copy of the delegate keeps the check and the call on one instance; with
        // no subscribers the call is skipped.
        var propertyChanged = PropertyChanged;
        if (propertyChanged != null)
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
}

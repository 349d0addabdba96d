/*
 * A numbered choice, index plus Text, with a static factory that returns the four fixed entries,
 * which are rebuilt on every call.
 */
using PropertyChanged;
using System.Collections.ObjectModel;
using static mibetix.shared.ModelsEx.BingGeocode.GeoCode;

namespace mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
public class inheritenceData
{
    public int index { get; set; }
    public string Text { get; set; }

    /// <summary>
    /// Returns Contract 0, User 1, Customer 2 and site 3, so each index equals the entry's
    /// position. The collection is new on each call, so callers may change it freely. "site" keeps
    /// its lower-case spelling as the display text.
    /// </summary>
    public static ObservableCollection<inheritenceData> getListData()
    {
        ObservableCollection<inheritenceData> tyoes = new ObservableCollection<inheritenceData>
            {
                new inheritenceData()
                {
                   Text = "Contract",
                   index = 0
                },
                new inheritenceData()
                {
                   Text = "User",
                   index = 1

                },
                new inheritenceData()
                {
                   Text = "Customer",
                   index = 2

                },
                new inheritenceData()
                {
                   Text = "site",
                   index = 3

                }
            };

        return tyoes;
    }

}

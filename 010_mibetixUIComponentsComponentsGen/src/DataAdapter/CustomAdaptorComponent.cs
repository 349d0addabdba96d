/*
 * Serves a Syncfusion data-bound component from an in-memory list of estimates rather than a
 * remote source. Read takes the static GridData list and applies the request's search, sort and
 * filter in that order. It counts the matching rows, then applies skip and take for paging, and
 * returns either the page alone or the page with its total.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Blazor.Data;
using mibetix.shared.ModelsEx;
using DataResult = Syncfusion.Blazor.Data.DataResult;

namespace mibetix.UIComponents.Components.GenericControls.DataAdapter;
public partial class CustomAdaptorComponent : DataAdaptor
{
    [Parameter]
    [JsonIgnore]
    public RenderFragment ChildContent { get; set; }
    /// <summary>
    /// Static, so every instance of this adaptor reads the same list.
    /// </summary>
    public static List<EstimateSimplified>? GridData { get; set; }

    EstimateSimplified orderdata;
    public int? rowUserVal;
    public override object Read(DataManagerRequest dm, string key = null)
    {
        IEnumerable DataSource = GridData;
        if (dm.Search != null && dm.Search.Count > 0)
        {
            DataSource = DataOperations.PerformSearching(DataSource, dm.Search);  //Search
        }
        if (dm.Sorted != null && dm.Sorted.Count > 0) // Sorting
        {
            DataSource = DataOperations.PerformSorting(DataSource, dm.Sorted);
        }
        if (dm.Where != null && dm.Where.Count > 0) // Filtering
        {
            // The operator of the first Where entry is used to combine all the filter predicates.
            DataSource = DataOperations.PerformFiltering(DataSource, dm.Where, dm.Where[0].Operator);
        }
        // Counted after filtering but before paging, so it is the total of matching rows; for
        // example, 57 matches with Skip 20 and Take 10 return ten rows with Count 57.
        int count = DataSource.Cast<EstimateSimplified>().Count();
        // Paging
        if (dm.Skip != 0)
        {
            DataSource = DataOperations.PerformSkip(DataSource, dm.Skip);   //Paging
        }
        // A Take of zero applies no limit, so every remaining row is returned.
        if (dm.Take != 0)
        {
            DataSource = DataOperations.PerformTake(DataSource, dm.Take);
        }
        // Grids that page need the total alongside the page, so both are wrapped in a DataResult.
        if (dm.RequiresCounts)
        {
            return new DataResult() { Result = DataSource, Count = count };
        }

        return DataSource;
    }
}

using System;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The coverage of a material on an estimate line: how many items cover one unit of the line's measure (e.g.
    /// 0.1 litres a square metre) and what one item costs. The line's cost a unit is coverage times the item cost;
    /// OK hands coverage, that cost, the line, the item cost and the material name back through dialogClosed.
    /// </summary>
    public partial class AICoverage : ComponentBase
    {
        [Parameter]
        public Action<decimal?, decimal?, QuickEstimateItemSelection, decimal?, string> dialogClosed { get; set; }

        private bool visible;
        private string titleHeader = "Coverage";
        private string contentText = "";
        private decimal? coverage;
        private decimal? peritemCost;
        private string measureName;
        private int? measureID;
        private string materialName;
        private bool lockName;
        private QuickEstimateItemSelection item;

        private decimal? CostPerUnit => coverage * peritemCost;

        /// <summary>
        /// Shows line s (material description, measured in measureName) with its current coverage; lockName keeps
        /// the material name as it is.
        /// </summary>
        public void openDialog(string _titleHeader, string _contentText, decimal? _coverage, string _measureName, int? _measureID, string description, QuickEstimateItemSelection s, bool _lockName)
        {
            titleHeader = string.IsNullOrEmpty(_titleHeader) ? "Coverage" : _titleHeader;
            contentText = _contentText ?? "";
            coverage = _coverage;
            measureName = _measureName;
            measureID = _measureID;
            materialName = description;
            item = s;
            lockName = _lockName;
            peritemCost = s?.peritemCost;
            visible = true;
            StateHasChanged();
        }

        private void ok()
        {
            visible = false;
            dialogClosed?.Invoke(coverage, CostPerUnit, item, peritemCost, materialName);
        }

        private void cancel()
        {
            visible = false;
        }
    }
}

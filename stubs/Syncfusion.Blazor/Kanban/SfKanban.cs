// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor.Kanban
{
    /// <summary>A board: one column of cards for each KanbanColumn, a card for each DataSource item placed by its KeyField,
    /// split into swimlanes when set. Cards are dragged between columns (as TransitionColumns allow), which sets their KeyField.</summary>
    public class SfKanban<TValue> : ComponentBase, IKanban
    {
        [Parameter] public string KeyField { get; set; }
        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        [Parameter] public bool EnableTooltip { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        private readonly List<KanbanColumn> columns = new List<KanbanColumn>();
        private KanbanCardSettings cards;
        private KanbanSwimlaneSettings swimlanes;
        private KanbanEvents<TValue> events;
        private TValue dragged;
        private KanbanColumn dragFrom;

        void IKanban.Register(object part)
        {
            switch (part)
            {
                case KanbanColumn c: if (!columns.Contains(c)) columns.Add(c); break;
                case KanbanCardSettings s: cards = s; break;
                case KanbanSwimlaneSettings s: swimlanes = s; break;
                case KanbanEvents<TValue> e: events = e; return;
            }
            InvokeAsync(StateHasChanged);
        }

        void IKanban.Unregister(object part)
        {
            if (part is KanbanColumn c && columns.Remove(c)) InvokeAsync(StateHasChanged);
        }

        public Task Refresh() => InvokeAsync(StateHasChanged);

        private string Key(TValue card) => Convert.ToString(DataUtil.GetValue(card, KeyField));

        private async Task DragStarted(TValue card, KanbanColumn from)
        {
            var args = new DragEventArgs<TValue> { Data = new List<TValue> { card } };
            if (events != null) await events.DragStart.InvokeAsync(args);
            if (args.Cancel) return;
            dragged = card;
            dragFrom = from;
        }

        private async Task Dropped(KanbanColumn to, object lane)
        {
            if (dragged == null || to == null || to.KeyField == null || to.KeyField.Count == 0) return;
            TValue card = dragged;
            KanbanColumn from = dragFrom;
            dragged = default;
            dragFrom = null;
            bool allowed = from == null || from == to || from.TransitionColumns == null || from.TransitionColumns.Count == 0
                || to.KeyField.Any(k => from.TransitionColumns.Contains(k));
            if (!allowed) return;
            if (!to.KeyField.Contains(Key(card))) DataUtil.SetValue(card, KeyField, to.KeyField[0]);
            if (swimlanes?.KeyField != null && lane != null) DataUtil.SetValue(card, swimlanes.KeyField, lane);
            StateHasChanged();
            if (events != null) await events.DragStop.InvokeAsync(new DragEventArgs<TValue> { Data = new List<TValue> { card } });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenComponent<CascadingValue<IKanban>>(0);
            b.AddAttribute(1, "Value", (IKanban)this);
            b.AddAttribute(2, "IsFixed", true);
            b.AddAttribute(3, "ChildContent", ChildContent);
            b.CloseComponent();
            var data = (DataSource ?? Enumerable.Empty<TValue>()).ToList();
            var lanes = swimlanes?.KeyField == null ? new List<object> { null }
                : data.Select(d => DataUtil.GetValue(d, swimlanes.KeyField)).Distinct().ToList();
            b.OpenElement(4, "table");
            b.AddAttribute(5, "class", "e-kanban");
            b.AddAttribute(6, "style", "width:100%;table-layout:fixed;border-collapse:collapse");
            b.OpenElement(7, "thead");
            b.OpenElement(8, "tr");
            foreach (KanbanColumn col in columns)
            {
                b.OpenElement(9, "th");
                b.AddAttribute(10, "class", "e-header-cells");
                b.AddContent(11, $"{col.HeaderText} ({data.Count(d => col.KeyField?.Contains(Key(d)) == true)})");
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
            b.OpenElement(12, "tbody");
            foreach (object lane in lanes)
            {
                b.OpenRegion(13);
                if (lane != null)
                {
                    b.OpenElement(0, "tr");
                    b.OpenElement(1, "td");
                    b.AddAttribute(2, "colspan", Math.Max(1, columns.Count));
                    b.AddAttribute(3, "class", "e-swimlane-header");
                    b.AddContent(4, Convert.ToString(lane));
                    b.CloseElement();
                    b.CloseElement();
                }
                b.OpenElement(5, "tr");
                foreach (KanbanColumn col in columns)
                {
                    b.OpenRegion(6);
                    b.OpenElement(0, "td");
                    b.AddAttribute(1, "class", "e-content-cells");
                    b.AddAttribute(2, "style", "vertical-align:top");
                    b.AddAttribute(3, "ondrop", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, () => Dropped(col, lane)));
                    b.AddEventPreventDefaultAttribute(4, "ondragover", true);
                    foreach (TValue card in data.Where(d => col.KeyField?.Contains(Key(d)) == true
                        && (lane == null || Equals(DataUtil.GetValue(d, swimlanes.KeyField), lane))))
                    {
                        b.OpenRegion(5);
                        b.OpenElement(0, "div");
                        b.AddAttribute(1, "class", "e-card");
                        b.AddAttribute(2, "draggable", "true");
                        // The tooltip is only the browser's title text taken from ContentField,
                        // unlike Syncfusion's Kanban, which shows a popup tooltip over the card.
                        b.AddAttribute(3, "title", EnableTooltip && cards?.ContentField != null ? Convert.ToString(DataUtil.GetValue(card, cards.ContentField)) : null);
                        b.AddAttribute(4, "ondragstart", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.DragEventArgs>(this, () => DragStarted(card, col)));
                        if (cards?.Template != null) b.AddContent(5, cards.Template(card));
                        else
                        {
                            b.OpenElement(6, "div");
                            b.AddAttribute(7, "class", "e-card-header");
                            b.AddContent(8, cards?.HeaderField != null ? Convert.ToString(DataUtil.GetValue(card, cards.HeaderField)) : Convert.ToString(card));
                            b.CloseElement();
                            if (cards?.ContentField != null)
                            {
                                b.OpenElement(9, "div");
                                b.AddAttribute(10, "class", "e-card-content");
                                b.AddContent(11, Convert.ToString(DataUtil.GetValue(card, cards.ContentField)));
                                b.CloseElement();
                            }
                        }
                        b.CloseElement();
                        b.CloseRegion();
                    }
                    b.CloseElement();
                    b.CloseRegion();
                }
                b.CloseElement();
                b.CloseRegion();
            }
            b.CloseElement();
            b.CloseElement();
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace Domain.selectable
{
    /// <summary>The options of a filter's list, some ticked.</summary>
    public class SelectableList : List<SelectableItem>
    {
        public List<int> SelectedIds() => this.Where(item => item.Selected).Select(item => item.Id).ToList();

        /// <summary>Ticks (true) or clears (false) every option.</summary>
        public void ApplySelection(bool selected) => ForEach(item => item.Selected = selected);

        /// <summary>Ticks every option, or clears them all when every one is already ticked.</summary>
        public void SelectUnselectAll()
        {
            var selecionar = this.Any(item => !item.Selected);
            ForEach(item => item.Selected = selecionar);
        }
    }
}

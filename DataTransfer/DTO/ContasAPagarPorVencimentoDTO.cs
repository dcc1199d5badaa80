/*
 * Holds the payables-by-due-date report as a BindingList of rows, each a caption, optional due
 * date, amount and flags for collapsed, group-summary and summary rows.
 */
namespace DataTransfer.DTO
{
    public class ContasAPagarPorVencimentoDTO
    {
        public System.ComponentModel.BindingList<Item> Details { get; set; }
    
        public class Item
        {
            public string Caption { get; set; }
            public bool IsGroupSummary { get; set; }
            public bool IsSummary { get; set; }
            public bool IsCollapsed { get; set; }
            public System.DateTime? DataVencimento { get; set; }
            public decimal Valor { get; set; }
        }
    }
}

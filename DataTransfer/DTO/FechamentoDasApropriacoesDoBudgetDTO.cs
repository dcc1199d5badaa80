/*
 * Sets the budget side beside the financial-movement side, each as an opening balance, inflows and
 * outflows.
 */
namespace DataTransfer.DTO
{
    public class FechamentoDasApropriacoesDoBudgetDTO
    {
        public DataTransfer.DTO.FechamentoDasApropriacoesDoBudgetDTO.Item Budget { get; set; }
        public DataTransfer.DTO.FechamentoDasApropriacoesDoBudgetDTO.Item MovimentacaoFinanceira { get; set; }

        public class Item
        {
            public decimal Entradas { get; set; }
            public decimal Saidas { get; set; }
            public decimal SaldoInicial { get; set; }
        }
    }
}

namespace DataTransfer.DTO
{
    public class FiltroDeContasAReceberPorClienteDTO
    {
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        /// <summary>The clients to list; none listed means every client.</summary>
        public System.Collections.Generic.List<int> IdsClientes { get; set; }
        /// <summary>The day the balances are taken on: receipts after it don't count, and titles falling due up to it are overdue.</summary>
        public System.DateTime DataDeReferencia { get; set; }
    }
}

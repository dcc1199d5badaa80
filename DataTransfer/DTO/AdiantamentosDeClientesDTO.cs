namespace DataTransfer.DTO
{
    public class AdiantamentosDeClientesDTO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; } = new System.Collections.Generic.List<Item>();

        public class Item
        {
            public int IdEmpresa { get; set; }
            public int IdCliente { get; set; }
            /// <summary>What the client has advanced and not yet used (credits less debits of the advances accounts).</summary>
            public decimal Saldo { get; set; }
            /// <summary>The part of the balance still free to offset the client's receivables in a cash-flow report.</summary>
            public decimal SaldoFluxoDeCaixa { get; set; }
            public string ChaveEmpresaCliente => IdEmpresa + "-" + IdCliente;
        }
    }
}

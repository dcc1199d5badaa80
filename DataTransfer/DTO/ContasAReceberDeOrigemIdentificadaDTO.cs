namespace DataTransfer.DTO
{
    /// <summary>The receivable titles a document (its origin) generated, with what is still to receive of each.</summary>
    public class ContasAReceberDeOrigemIdentificadaDTO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; }

        public class Item
        {
            public int IdContaAReceber { get; set; }
            public string Tipo { get; set; }
            public System.DateTime DataDeVencimento { get; set; }
            public decimal ValorPrincipal { get; set; }
            public decimal SaldoPrincipalAReceber { get; set; }
        }
    }
}

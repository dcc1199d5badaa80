/*
 * Sales awaiting invoicing, one item per source document with client, stock item, contract, crop
 * year and pricing. Normaliza tidies the list in place.
 */
namespace DataTransfer.DTO
{
    public class VendasAFaturarDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.VendasAFaturarDTO.Item> Itens { get; set; }

        /// <summary>Lista nunca nula, nomes aparados, e o valor total das vendas sem valor calculado de quantidade vezes preço.</summary>
        public void Normaliza()
        {
            // After this line Itens is never null, so callers can enumerate it without a check.
            Itens = Itens ?? new System.Collections.Generic.List<Item>();
            foreach (var i in Itens)
            {
                i.NomeDoCliente = i.NomeDoCliente?.Trim(); i.NomeDoItemDeEstoque = i.NomeDoItemDeEstoque?.Trim();
                // Only a zero total is filled in, so a non-zero total from the source is kept. For
                // example, 3.5 × 12.345 = 43.2075, which rounds to 43.21. Math.Round on a decimal
                // uses banker's rounding by default, which differs from ordinary rounding only at
                // an exact half such as 0.005.
                if (i.ValorTotal == 0) i.ValorTotal = System.Math.Round(i.Quantidade * i.PrecoUnitario, 2);
            }
        }

        public class Item
        {
            public System.DateTime DataDaOperacao { get; set; }
            public int IdAnoAgricola { get; set; }
            public int IdCliente { get; set; }
            public int? IdContrato { get; set; }
            public int IdEmpresa { get; set; }
            public int? IdItemDeEstoque { get; set; }
            public int? IdLocalOrigem { get; set; }
            public int IdOrigem { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomeDoAnoAgricola { get; set; }
            public string NomeDoCliente { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public string NomeDoLocalDeOrigem { get; set; }
            public string NumeroDoContrato { get; set; }
            public string NumeroDoDocumento { get; set; }
            public decimal PrecoUnitario { get; set; }
            public decimal Quantidade { get; set; }
            public string TipoDeDocumento { get; set; }
            public string TipoDeOrigem { get; set; }
            public string UnidadeDeMedida { get; set; }
            public decimal ValorTotal { get; set; }
        }
    }
}

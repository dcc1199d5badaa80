/*
 * Holds sales report rows, one per invoice line. Each row names the company, client, business
 * unit, contract and order, with incoming and outgoing invoice and shipping numbers, and gives
 * outgoing and confirmed figures. Normaliza touches only the list, the three names and the
 * nullable decimals. Volume counts and Ids stay as they were.
 */
namespace DataTransfer.DTO
{
    public class RelatorioDeVendasDTO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; }

        /// <summary>Zera os valores ausentes das notas e apara os nomes, para que o relatório some e agrupe sem nulos.</summary>
        public void Normaliza()
        {
            // A null list becomes empty, so the loop below and any later sums need no null check.
            Itens = Itens ?? new System.Collections.Generic.List<Item>();
            foreach (var i in Itens)
            {
                // A null name stays null. Trim removes only surrounding whitespace, so " Fazenda
                // Sul " becomes "Fazenda Sul".
                i.NomeDaEmpresa = i.NomeDaEmpresa?.Trim(); i.NomeDoCliente = i.NomeDoCliente?.Trim(); i.NomeDaUnidadeDeNegocio = i.NomeDaUnidadeDeNegocio?.Trim();
                // Each ?? 0 replaces only a missing value. Afterwards a null and a stored 0 look
                // the same, so PesoLiquidoSaida values of null and 120 sum to 120.
                i.PesoLiquidoConfirmado = i.PesoLiquidoConfirmado ?? 0; i.PesoLiquidoSaida = i.PesoLiquidoSaida ?? 0;
                i.QuantidadeConfirmada = i.QuantidadeConfirmada ?? 0; i.QuantidadeSaida = i.QuantidadeSaida ?? 0;
                i.ValorAcrescimosSaida = i.ValorAcrescimosSaida ?? 0; i.ValorDescontoFatura = i.ValorDescontoFatura ?? 0;
                i.ValorDescontoNota = i.ValorDescontoNota ?? 0; i.ValorDoFrete = i.ValorDoFrete ?? 0; i.ValorRecebido = i.ValorRecebido ?? 0;
                i.ValorRetencoes = i.ValorRetencoes ?? 0; i.ValorTotalConfirmado = i.ValorTotalConfirmado ?? 0; i.ValorTotalSaida = i.ValorTotalSaida ?? 0;
            }
        }


        public class Item
        {
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            public string CnpjDoCliente { get; set; }
            public string CpfDoCliente { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime DataDeVencimento { get; set; }
            public string Discriminacao { get; set; }
            public int IdCliente { get; set; }
            /// <summary>
            /// Contract, invoice, unit of measure and business unit Ids may be null, and Normaliza
            /// leaves them as they are.
            /// </summary>
            public int? IdContrato { get; set; }
            public int IdEmpresa { get; set; }
            public int? IdFatura { get; set; }
            public int? IdUnidadeDeMedida { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public string NaturezaDaOperacao { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public string NomeDoCliente { get; set; }
            public string NumeroDaNotaFiscalDeEntrada { get; set; }
            public string NumeroDaNotaFiscalDeSaida { get; set; }
            /// <summary>
            /// Volume counts are not covered by Normaliza and can still be null after it runs.
            /// </summary>
            public int? NumeroDeVolumesConfirmados { get; set; }
            public int? NumeroDeVolumesSaida { get; set; }
            public string NumeroDoContrato { get; set; }
            public string NumeroDoPedido { get; set; }
            public string NumeroDoRomaneioDeEntrada { get; set; }
            public string NumeroDoRomaneioDeSaida { get; set; }
            /// <summary>
            /// Saida fields hold the outgoing figures and Confirmado fields the confirmed ones.
            /// Each is nullable until Normaliza runs.
            /// </summary>
            public decimal? PesoLiquidoConfirmado { get; set; }
            public decimal? PesoLiquidoSaida { get; set; }
            public decimal? QuantidadeConfirmada { get; set; }
            public decimal? QuantidadeSaida { get; set; }
            public decimal? ValorAcrescimosSaida { get; set; }
            public decimal? ValorDescontoFatura { get; set; }
            public decimal? ValorDescontoNota { get; set; }
            public decimal? ValorDoFrete { get; set; }
            public decimal? ValorRecebido { get; set; }
            public decimal? ValorRetencoes { get; set; }
            public decimal? ValorTotalConfirmado { get; set; }
            public decimal? ValorTotalSaida { get; set; }
        }
    }
}

/*
 * Holds a flat list of maintenance cost items, each tied to an asset, farm, business unit,
 * agricultural year and supplier, with quantity, hour-meter reading and value. Normaliza readies
 * the list for use: it turns a null list into an empty one, sorts it and sets null totals to zero.
 * It should run before any code that needs that order or reads ValorTotal as a number.
 */
using System.Linq;

namespace DataTransfer.DTO
{
    public class CustosDeManutencaoAnaliticoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.CustosDeManutencaoAnaliticoDTO.Item> Itens { get; set; }

        /// <summary>Puts the maintenance items in date order (by asset and document within a day), a missing value counting as zero.</summary>
        public void Normaliza()
        {
            // Items on the same date with the same fleet code fall in document-number order; for
            // example, document 10 comes before document 12.
            Itens = (Itens ?? new System.Collections.Generic.List<Item>()).OrderBy(i => i.Data).ThenBy(i => i.CodigoDeFrotaDoBem).ThenBy(i => i.NumeroDoDocumento).ToList();
            // Only ValorTotal is defaulted here; Quantidade and LeituraHorimetro may stay null.
            foreach (var i in Itens) i.ValorTotal = i.ValorTotal ?? 0;
        }

        public class Item
        {
            public string CategoriaDoBem { get; set; }
            public string CodigoDeFrotaDoBem { get; set; }
            public System.DateTime Data { get; set; }
            public string DescricaoDoBem { get; set; }
            public string DiscriminacaoDaDespesa { get; set; }
            public string Especialidade { get; set; }
            public int IdAnoAgricola { get; set; }
            public int IdCategoria { get; set; }
            public int? IdFazenda { get; set; }
            public int? IdFornecedor { get; set; }
            public int? IdItemDeImobilizado { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public decimal? LeituraHorimetro { get; set; }
            public string NomeDaFazenda { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public string NomeDoAnoAgricola { get; set; }
            public string NomeDoFornecedor { get; set; }
            public int NumeroDoDocumento { get; set; }
            public decimal? Quantidade { get; set; }
            public string TipoDeDocumento { get; set; }
            public string TipoDeManutencao { get; set; }
            public string Unidade { get; set; }
            public decimal? ValorTotal { get; set; }
        }
    }
}

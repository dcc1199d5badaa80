/*
 * Carries service orders to be paid. Each row has its farm, crop, operation, contract and
 * supplier, its area and its value per hectare. Normaliza sorts the rows and blanks missing plot
 * names, so the list can be shown as it is.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class PagamentosDeServicosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.PagamentosDeServicosDTO.Item> Itens { get; set; }

        /// <summary>Ordens por data de realização e número; talhões vazios em vez de nulos.</summary>
        public void Normaliza()
        {
            // DataRealizacao is nullable, and OrderBy places null dates before any date.
            // NumeroOrdemDeServico is compared as text, so "10" sorts before "9".
            Itens = (Itens ?? new List<Item>()).OrderBy(i => i.DataRealizacao).ThenBy(i => i.NumeroOrdemDeServico).ToList();
            // Only NomesDosTalhoes is defaulted. Other null names stay null.
            Itens.ForEach(i => i.NomesDosTalhoes = i.NomesDosTalhoes ?? "");
        }

        public class Item
        {
            public decimal Area { get; set; }
            public System.DateTime? DataLiquidacao { get; set; }
            public System.DateTime? DataRealizacao { get; set; }
            public int? IdAutorizacaoDePagamento { get; set; }
            public int IdContrato { get; set; }
            public int IdCultura { get; set; }
            public int IdEmpresa { get; set; }
            public int IdFazenda { get; set; }
            public int IdFornecedor { get; set; }
            public int IdOperacao { get; set; }
            public int IdOrdemDeServico { get; set; }
            public string NomeCultura { get; set; }
            public string NomeDaFazenda { get; set; }
            public string NomeEmpresa { get; set; }
            public string NomeFornecedor { get; set; }
            public string NomeOperacao { get; set; }
            public string NomesDosTalhoes { get; set; }
            public string NumeroContrato { get; set; }
            public string NumeroOrdemDeServico { get; set; }
            public string SituacaoOrdemDeServico { get; set; }
            /// <summary>
            /// Per-hectare value. No member here multiplies it by Area.
            /// </summary>
            public decimal valorHA { get; set; }
        }
    }
}

/*
 * Shapes a production cost statement from three parts: a header of text values with a map of
 * descriptions, a BindingList of account lines, and integer capacity and production totals with
 * their units. Because Details is a BindingList, a bound grid sees lines being added or removed.
 * Changing a line's properties raises no event, since Detail has no change notification.
 */
namespace DataTransfer.DTO
{
    public class DemonstrativoDeCustosDeProducaoDTO
    {
        public System.ComponentModel.BindingList<DataTransfer.DTO.DemonstrativoDeCustosDeProducaoDTO.Detail> Details { get; set; }
        public DataTransfer.DTO.DemonstrativoDeCustosDeProducaoDTO.Header DocumentHeader { get; set; }
        /// <summary>The cost centres' capacity and production, summed, with their units.</summary>
        public int Capacidade { get; set; }
        public int Producao { get; set; }
        public string UnidadeDeCapacidade { get; set; }
        public string UnidadeDeProducao { get; set; }

        public class Detail
        {
            public int IdConta { get; set; }
            public int Grau { get; set; }
            public string Natureza { get; set; }
            public string NomeConta { get; set; }
            /// <summary>The group line (CUSTOS VARIAVEIS, CUSTOS FIXOS) the account's line falls under; null on the group lines.</summary>
            public string GrupoDeOrcamentoAgricola { get; set; }
            public decimal ValorTotal { get; set; }
            public decimal ValorPorUnidadeDeCapacidade { get; set; }
            public decimal ValorPorUnidadeProduzida { get; set; }
            public decimal PercentagemDoCustoTotal { get; set; }
        }

        public class Header
        {
            public string NomeDoProduto { get; set; }
            /// <summary>
            /// The header's Capacidade and Producao are strings, kept separate from the outer
            /// integer totals, and nothing links the two.
            /// </summary>
            public string Capacidade { get; set; }
            public string CentrosDeCustos { get; set; }
            public System.Collections.Generic.Dictionary<string, string> Descriptions { get; set; }
            public string Producao { get; set; }
        }
    }
}

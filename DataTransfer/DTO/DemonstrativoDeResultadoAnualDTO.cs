/*
 * Shapes an annual income statement for one agricultural year. The header holds the year,
 * companies, units, a description map and whether entries with no unit are included. A BindingList
 * holds the account lines, each with its level, DRE group, nature, name and total.
 */
namespace DataTransfer.DTO
{
    public class DemonstrativoDeResultadoAnualDTO
    {
        public DataTransfer.DTO.DemonstrativoDeResultadoAnualDTO.CabecalhoClass Cabecalho { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.DemonstrativoDeResultadoAnualDTO.Detalhe> Detalhes { get; set; }

        public class CabecalhoClass
        {
            public string AnoAgricola { get; set; }
            public string Empresas { get; set; }
            public string Unidades { get; set; }
            public System.Collections.Generic.Dictionary<string, string> Descricoes { get; set; }
            /// <summary>
            /// This value is kept as a string, not a bool, like the header's other values.
            /// </summary>
            public string IncluirLancamentosSemUnidadeDefinida { get; set; }
        }

        public class Detalhe
        {
            public int Grau { get; set; }
            public string GrupoDoDRE { get; set; }
            public int IdConta { get; set; }
            public bool IsEbitda { get; set; }
            public string Natureza { get; set; }
            public string NomeDaConta { get; set; }
            public decimal ValorTotal { get; set; }
        }
    }
}

/*
 * Carries one version of an agricultural budget with its area and production unit names, plus one
 * item per accounting account holding a value per unit and a total value.
 */
namespace DataTransfer.DTO
{
    public class OrcamentoAgricolaDTO
    {
        public string UnidadeDeArea { get; set; }
        public string UnidadeDeProducao { get; set; }
        public int IdVersao { get; set; }

        public System.Collections.Generic.List<DataTransfer.DTO.OrcamentoAgricolaDTO.ItemDTO> Itens { get; set; }

        public class ItemDTO
        {
            public int IdContaContabil { get; set; }
            public string ClassificacaoDaConta { get; set; }
            public string NomeDaConta { get; set; }
            public decimal ValorPorUnidade { get; set; }

            public decimal Valor { get; set; }
        }
    }
}

/*
 * How a budget version composes one accounting account out of stock-item groups. It holds the
 * groups already allocated to the account and the groups still available. Each group lists the
 * stock items it contains, with code, name and unit abbreviation.
 */
namespace DataTransfer.DTO
{
    public class ComposicaoDeContaDeOrcamentoDTO
    {
        public int IdContaContabil { get; set; }
        public string NomeDaContaContabil { get; set; }
        public int IdVersaoDeOrcamento { get; set; }
        /// <summary>
        /// BindingLists, so a bound UI sees each group that moves between allocated and available.
        /// </summary>
        public System.ComponentModel.BindingList<DataTransfer.DTO.ComposicaoDeContaDeOrcamentoDTO.GrupoDTO> GruposAlocados { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.ComposicaoDeContaDeOrcamentoDTO.GrupoDTO> GruposDisponiveis { get; set; }

        public class GrupoDTO
        {
            public int IdGrupo { get; set; }
            /// <summary>
            /// Each item repeats its group's id in IdGrupo.
            /// </summary>
            public System.ComponentModel.BindingList<DataTransfer.DTO.ComposicaoDeContaDeOrcamentoDTO.ItemDTO> Itens { get; set; }
            public string Nome { get; set; }
        }

        public class ItemDTO
        {
            public int IdGrupo { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string Codigo { get; set; }
            public string Nome { get; set; }
            public string AbreviaturaDaUnidade { get; set; }
        }
    }
}

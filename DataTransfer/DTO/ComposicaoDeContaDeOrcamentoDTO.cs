namespace DataTransfer.DTO
{
    public class ComposicaoDeContaDeOrcamentoDTO
    {
        public System.ComponentModel.BindingList<DataTransfer.DTO.ComposicaoDeContaDeOrcamentoDTO.GrupoDTO> GruposAlocados { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.ComposicaoDeContaDeOrcamentoDTO.GrupoDTO> GruposDisponiveis { get; set; }

        public class GrupoDTO
        {
            public int IdGrupo { get; set; }
            public System.ComponentModel.BindingList<DataTransfer.DTO.ComposicaoDeContaDeOrcamentoDTO.ItemDTO> Itens { get; set; }
            public string Nome { get; set; }
        }

        public class ItemDTO
        {
        }
    }
}

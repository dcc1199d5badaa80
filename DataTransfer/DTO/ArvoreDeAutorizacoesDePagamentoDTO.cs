namespace DataTransfer.DTO
{
    public class ArvoreDeAutorizacoesDePagamentoDTO
    {
        public DataTransfer.DTO.ArvoreDeAutorizacoesDePagamentoDTO.Node RootNode { get; set; }

        public class Node
        {
            public int Id { get; set; }
        }
    }
}

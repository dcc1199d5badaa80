namespace DataTransfer.DTO
{
    public class OrdemDeCompraDTO
    {
        public DataTransfer.DTO.DocumentoEmMoedaEstrangeiraDTO DocumentoEmMoedaEstrangeira { get; set; }
        public int IdMoeda { get; set; }

        public class AprovacaoDTO
        {
            public int IdOrdem { get; set; }
        }
    }
}

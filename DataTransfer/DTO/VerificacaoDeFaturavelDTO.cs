namespace DataTransfer.DTO
{
    public class VerificacaoDeFaturavelDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.VerificacaoDeFaturavelDTO.NotaFiscal> NotasFiscais { get; set; }

        public class NotaFiscal
        {
        }
    }
}

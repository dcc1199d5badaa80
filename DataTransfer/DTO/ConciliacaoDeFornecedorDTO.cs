namespace DataTransfer.DTO
{
    public class ConciliacaoDeFornecedorDTO
    {
        public int Baixas { get; set; }
        public int ContasAPagar { get; set; }
        public int IdFornecedor { get; set; }
        public int Pagamentos { get; set; }
        public int Provisoes { get; set; }
    }
}

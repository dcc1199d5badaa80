namespace DataTransfer.DTO
{
    public class AdiantamentoAFornecedorDTO
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int IdContaDeAdiantamento { get; set; }
        public string NomeDaContaDeAdiantamento { get; set; }
        public int? IdContaCorrente { get; set; }
        public System.DateTime Data { get; set; }
        public string NumeroDocumento { get; set; }
        public string Historico { get; set; }
        /// <summary>"Baixa" for a settlement of the advance (its accounting is read from the debits); otherwise the advance itself (from the credits).</summary>
        public string Tipo { get; set; }
        public string Natureza { get; set; }
        public decimal Valor { get; set; }
        public byte[] TimeStamp { get; set; }
        public ClassificacaoContabilDTO ClassificacaoContabil { get; set; }
    }
}

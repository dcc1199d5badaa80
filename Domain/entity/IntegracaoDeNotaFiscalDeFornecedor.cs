namespace Domain.entity
{
    public class IntegracaoDeNotaFiscalDeFornecedor
    {
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public int IdObjeto { get; set; }
        public byte[] TimeStamp { get; set; }
        public string TipoDeIntegracao { get; set; }
        public System.Guid UidFatura { get; set; }
    }
}

/*
 * ISS service code entry with CNAE and municipal codes and a description; not a BasicBO.
 */
namespace Domain.Servicos
{
    public class ServicoISSBO
    {
        public string Codigo { get; set; }
        public string CodigoCnae { get; set; }
        public string CodigoMunicipal { get; set; }
        public string Descricao { get; set; }
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

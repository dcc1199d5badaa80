namespace DataTransfer.DTO
{
    public class Evento
    {
        public string ArquivoXml { get; set; }
        public string CodigoSituacao { get; set; }
        public System.DateTime DataEHora { get; set; }
        public int Id { get; set; }
        public int IdNota { get; set; }
        public string NomeEvento { get; set; }
        public string NumeroProtocolo { get; set; }
    }
}

namespace DataTransfer.DTO
{
    public class ArquivosXmlDeNotasFiscaisDeSaidaDTO
    {

        public class Nota
        {
            public string ArquivoXml { get; set; }
            public string ChaveDeAcesso { get; set; }
            public int IdNota { get; set; }
        }
    }
}

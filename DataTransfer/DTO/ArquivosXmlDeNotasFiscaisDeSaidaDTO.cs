/*
 * Carries outgoing invoices as XML text, each with the invoice id and its access key; the list
 * starts empty.
 */
namespace DataTransfer.DTO
{
    public class ArquivosXmlDeNotasFiscaisDeSaidaDTO
    {
        public System.Collections.Generic.List<Nota> Notas { get; set; } = new System.Collections.Generic.List<Nota>();

        public class Nota
        {
            public string ArquivoXml { get; set; }
            public string ChaveDeAcesso { get; set; }
            public int IdNota { get; set; }
        }
    }
}

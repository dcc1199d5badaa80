/*
 * An input application sheet as listed: date, author and storage location. IdLocal is held as
 * text, not a number.
 */
namespace DataTransfer.Proxy
{
    public class FichaDeAplicacaoDeInsumosProxy
    {
        public System.DateTime DataDaAplicacao { get; set; }
        public int Id { get; set; }
        public string IdLocal { get; set; }
        public string NomeDoAutor { get; set; }
        public string NomeDoLocalDeArmazenagem { get; set; }
    }
}

/*
 * Summary row of an orçamento: number, version, title, scope text and the date span it covers.
 */
namespace DataTransfer.Proxy
{
    public class OrcamentoProxy
    {
        public string Abrangencia { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int Id { get; set; }
        public int Numero { get; set; }
        public string Titulo { get; set; }
        public int Versao { get; set; }
    }
}

/*
 * Grain classification table row keyed by IdTabela, with crop name, table name and status text.
 */
namespace DataTransfer.Proxy
{
    public class TabelaDeClassificacaoDeGraosProxy
    {
        public int IdTabela { get; set; }
        public string NomeDaCultura { get; set; }
        public string NomeDaTabela { get; set; }
        public string Situacao { get; set; }
    }
}

/*
 * One reading for a client at a date and time, holding counts of exceptions, budgets, service
 * orders and maintenance fees as whole numbers.
 */
namespace DataTransfer.Proxy
{
    public class LeituraFrotasProxy
    {
        public System.DateTime DataEHora { get; set; }
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public int NumeroDeExcecoes { get; set; }
        public int NumeroDeOrcamentos { get; set; }
        public int NumeroDeOrdensDeServico { get; set; }
        public int NumeroDeTaxasDeManutencao { get; set; }
    }
}

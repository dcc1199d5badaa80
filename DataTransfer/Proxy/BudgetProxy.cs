/*
 * A budget as listed: number, version, title and formatted year.
 */
namespace DataTransfer.Proxy
{
    public class BudgetProxy
    {
        public string AnoFormatado { get; set; }
        public int Id { get; set; }
        public int Numero { get; set; }
        public string Titulo { get; set; }
        public int Versao { get; set; }
    }
}

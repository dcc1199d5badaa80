/*
 * A currency's name and symbol, with Id and TimeStamp.
 */
namespace Domain.Financeiro
{
    public class MoedaBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Simbolo { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

/*
 * Holds a coded revenue entry with its description and an optional debit account, which is null
 * when none is linked.
 */
namespace Domain.Financeiro
{
    public class ReceitaESocialBO : Domain.BasicBO
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public int Id { get; set; }
        public int? IdContaDebito { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

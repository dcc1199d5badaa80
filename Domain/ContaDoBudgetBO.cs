/*
 * Holds one budget account, linked by the nullable IdContaMae to a parent, with its level, nature,
 * name and order.
 */
namespace Domain
{
    public class ContaDoBudgetBO : BasicBO
    {
        public int Grau { get; set; }
        public int? IdContaMae { get; set; }
        public string Natureza { get; set; }
        public string Nome { get; set; }
        public string Ordem { get; set; }
    }
}

namespace Domain.Financeiro
{
    public class CategoriaDeFinanciamentoBO : BasicBO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

namespace Domain.Financeiro
{
    public class MoedaBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

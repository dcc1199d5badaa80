namespace Domain.Pecuaria
{
    public class LocalDePecuariaBO : Domain.BasicBO
    {
        public string Nome { get; set; }
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

namespace Domain.Compras
{
    public class ControleNsuBO : BasicBO
    {
        public string CnpjCpfDestinatario { get; set; }
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public string UltimoNsu { get; set; }
    }
}

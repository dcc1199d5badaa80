namespace DataTransfer.DTO
{
    public class RomaneioAgrariaDTO
    {
        public int Id { get; set; }
        public int NumeroDaNotaFiscalDoProdutor { get; set; }
        public int NumeroDoRomaneio { get; set; }
    }
}

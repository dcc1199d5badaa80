namespace DataTransfer.DTO
{
    public class RomaneioAgrariaDTO
    {
        public int Id { get; set; }
        public int NumeroDaNotaFiscalDoProdutor { get; set; }
        public int NumeroDoRomaneio { get; set; }
        /// <summary>Weight on the cooperative's ticket (kg), matched against the net weight stated by our romaneio's origin.</summary>
        public int PesoBruto { get; set; }
    }
}

/*
 * A maintenance rule that ties a fixed asset item to a maintenance type. It has a cycle size and
 * cycle kind, and an optional first occurrence given by hours, kilometers or date. It also holds
 * an active flag and notes.
 */
namespace DataTransfer.DTO
{
    public class RegraDeManutencaoDTO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public int IdItemDeImobilizado { get; set; }
        public string DescricaoDoItemDeImobilizado { get; set; }
        public int IdTipoDeManutencao { get; set; }
        public string DescricaoDoTipoDeManutencao { get; set; }
        public string TipoDeCiclo { get; set; }
        public int Ciclo { get; set; }
        public int? HorasPrimeiraOcorrencia { get; set; }
        public int? KmPrimeiraOcorrencia { get; set; }
        public System.DateTime? DataPrimeiraOcorrencia { get; set; }
        public bool IsAtiva { get; set; }
        public string Observacoes { get; set; }
    }
}

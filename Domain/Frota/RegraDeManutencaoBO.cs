/*
 * Describes a recurring maintenance rule for one fixed-asset item and maintenance type. It holds a
 * cycle value with its cycle type, an optional first-occurrence date, hour count or km reading,
 * and an active flag.
 */
namespace Domain.Frota
{
    public class RegraDeManutencaoBO : Domain.BasicBO
    {
        public int Ciclo { get; set; }
        public System.DateTime? DataPrimeiraOcorrencia { get; set; }
        public int? HorasPrimeiraOcorrencia { get; set; }
        public int Id { get; set; }
        public int IdItemDeImobilizado { get; set; }
        public int IdTipoDeManutencao { get; set; }
        public bool IsAtiva { get; set; }
        public int? KmPrimeiraOcorrencia { get; set; }
        public string Observacoes { get; set; }
        public byte[] TimeStamp { get; set; }
        public string TipoDeCiclo { get; set; }
    }
}

/*
 * A billing occurrence type keyed by a bank code and an occurrence code, with its description and
 * meaning.
 */
namespace DataTransfer.DTO
{
    public class TipoDeOcorrenciaDeCobrancaDTO
    {
        public string CodigoDaOcorrencia { get; set; }
        public string CodigoDoBanco { get; set; }
        public string Descricao { get; set; }
        public int Id { get; set; }
        public string Significado { get; set; }
    }
}

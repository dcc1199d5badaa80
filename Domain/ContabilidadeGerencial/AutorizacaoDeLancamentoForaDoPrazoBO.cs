/*
 * Holds a permission for a user to post entries outside the normal period. It gives the range of
 * reference dates covered, the range during which it is in force, the reason, and who created it
 * and when. The cancelling user and time are nullable and separate from the creator's.
 */
namespace Domain.ContabilidadeGerencial
{
    public class AutorizacaoDeLancamentoForaDoPrazoBO : BasicBO
    {
        public System.DateTime DataDeReferenciaFinal { get; set; }
        public System.DateTime DataDeReferenciaInicial { get; set; }
        public System.DateTime DataDeVigenciaFinal { get; set; }
        public System.DateTime DataDeVigenciaInicial { get; set; }
        public System.DateTime DataEHoraDaCriacao { get; set; }
        public System.DateTime? DataEHoraDoCancelamento { get; set; }
        public int IdUsuario { get; set; }
        public int? IdUsuarioCancelador { get; set; }
        public int IdUsuarioCriador { get; set; }
        public string Motivo { get; set; }
        public System.Guid Uid { get; set; }
    }
}

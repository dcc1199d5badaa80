/*
 * Holds a cost activation record for one company, agricultural year and crop.
 */
namespace Domain.ContabilidadeGerencial
{
    public class AtivacaoDeCustosBO : BasicBO
    {
        public int IdAnoAgricola { get; set; }
        public int IdCultura { get; set; }
        public int IdEmpresa { get; set; }
    }
}

/*
 * Records one accounting export run for a company: the period exported, when it was run, the
 * target accounting system, how many entries went out and their total value.
 */
namespace Domain.ContabilidadeGerencial
{
    public class ExportacaoContabilBO : BasicBO
    {
        public System.DateTime DataDeRealizacao { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int IdEmpresa { get; set; }
        public int NumeroDeLancamentos { get; set; }
        public string SistemaDeContabilidade { get; set; }
        public decimal ValorTotal { get; set; }
    }
}

/*
 * Holds one corn sample analysis for a company. For each grain class it stores the weight found in
 * the sample and the matching percentage. It also holds moisture, the sample number, the invoice
 * number, the vehicle plate and free notes. The supplier and weighing links are optional and are
 * null when absent.
 */
namespace Domain.Graos
{
    public class AnaliseDeMilhoBO : BasicBO
    {
        public System.DateTime DataEHora { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdFornecedor { get; set; }
        public int? IdPesagem { get; set; }
        public string NumeroDaAmostra { get; set; }
        public string NumeroNotaFiscal { get; set; }
        public string Observacoes { get; set; }
        /// <summary>
        /// Percentages are stored values. Nothing in this class computes them from the Peso fields,
        /// so the two sets are only as consistent as the caller makes them.
        /// </summary>
        public decimal PercentualAmostraLimpa { get; set; }
        public decimal PercentualAmostraSuja { get; set; }
        public decimal PercentualArdidos { get; set; }
        public decimal PercentualArdidosEAvariados { get; set; }
        public decimal PercentualAvariados { get; set; }
        public decimal PercentualCarunchados { get; set; }
        public decimal PercentualGraosBons { get; set; }
        public decimal PercentualImpurezas { get; set; }
        public decimal PercentualQuebrados { get; set; }
        public decimal PercentualSadiosQuebrados { get; set; }
        /// <summary>
        /// Moisture is the one measure stored only as a percentage; there is no weight field for
        /// it.
        /// </summary>
        public decimal PercentualUmidade { get; set; }
        public decimal PesoAmostraLimpa { get; set; }
        public decimal PesoAmostraSuja { get; set; }
        public decimal PesoArdidos { get; set; }
        public decimal PesoArdidosEAvariados { get; set; }
        public decimal PesoAvariados { get; set; }
        public decimal PesoCarunchados { get; set; }
        public decimal PesoGraosBons { get; set; }
        public decimal PesoImpurezas { get; set; }
        public decimal PesoQuebrados { get; set; }
        public decimal PesoSadiosQuebrados { get; set; }
        public string PlacaDoVeiculo { get; set; }
        public int Tipo { get; set; }
    }
}

/*
 * Carries one corn sample analysis: sample number, date and time, vehicle plate, invoice number, a
 * numeric Tipo, the dirty, clean and good-grain weights, and the moisture, impurity, broken,
 * weevil-damaged, burnt-and-damaged and good-grain percentages, with free-text observations.
 */
using System;

namespace DataTransfer.DTO
{
    public class AnaliseDeMilhoDTO
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public string NumeroDaAmostra { get; set; }
        public DateTime DataEHora { get; set; }
        public string PlacaDoVeiculo { get; set; }
        public string NumeroNotaFiscal { get; set; }
        public int Tipo { get; set; }
        /// <summary>
        /// The weights and the percentages are held side by side; nothing here derives one from the
        /// other.
        /// </summary>
        public decimal PesoAmostraSuja { get; set; }
        public decimal PesoAmostraLimpa { get; set; }
        public decimal PesoGraosBons { get; set; }
        public decimal PercentualUmidade { get; set; }
        public decimal PercentualImpurezas { get; set; }
        public decimal PercentualQuebrados { get; set; }
        public decimal PercentualCarunchados { get; set; }
        public decimal PercentualArdidosEAvariados { get; set; }
        public decimal PercentualGraosBons { get; set; }
        public string Observacoes { get; set; }
    }
}

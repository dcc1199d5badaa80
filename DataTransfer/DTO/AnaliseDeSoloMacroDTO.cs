/*
 * Carries one soil analysis of a field plot: formatted year, sampling and report dates, sample
 * number, an integer depth, and the decimal readings PhCaCl2, PhSmp, Al, Mo, PMehlich, K, Ca, Mg,
 * Ctc and V.
 */
using System;

namespace DataTransfer.DTO
{
    public class AnaliseDeSoloMacroDTO
    {
        public int Id { get; set; }
        public int IdTalhao { get; set; }
        public string AnoFormatado { get; set; }
        public DateTime DataDaAmostragem { get; set; }
        public DateTime DataDoLaudo { get; set; }
        /// <summary>
        /// AnalisesDeSoloMacroDTO.Normaliza trims this before the list is sent.
        /// </summary>
        public string NumeroDaAmostra { get; set; }
        public int Profundidade { get; set; }
        public decimal PhCaCl2 { get; set; }
        public decimal PhSmp { get; set; }
        public decimal Al { get; set; }
        public decimal Mo { get; set; }
        public decimal PMehlich { get; set; }
        public decimal K { get; set; }
        public decimal Ca { get; set; }
        public decimal Mg { get; set; }
        public decimal Ctc { get; set; }
        public decimal V { get; set; }
    }
}

/*
 * Holds one soil-analysis report for the plot keyed by IdTalhao: sampling and report dates,
 * laboratory keys, sample number, depth and a set of decimal values. Nothing is computed or
 * checked here. The decimals default to zero, so a value never filled in cannot be told from a
 * stored zero.
 */
namespace Domain.ControleAgricola
{
    public class AnaliseDeSoloMacroBO : BasicBO
    {
        public decimal Al { get; set; }
        public decimal C { get; set; }
        public decimal Ca { get; set; }
        public decimal Ctc { get; set; }
        public System.DateTime DataDaAmostragem { get; set; }
        public System.DateTime DataDoLaudo { get; set; }
        public decimal Hal { get; set; }
        public int IdLaboratorio { get; set; }
        public int IdTalhao { get; set; }
        public decimal K { get; set; }
        public decimal Mg { get; set; }
        public decimal Mo { get; set; }
        public decimal N { get; set; }
        public string NumeroDaAmostra { get; set; }
        public int NumeroDoLaboratorio { get; set; }
        public decimal PhCaCl2 { get; set; }
        public decimal PhSmp { get; set; }
        public decimal PMehlich { get; set; }
        public decimal PResina { get; set; }
        public int Profundidade { get; set; }
        public decimal S { get; set; }
        public decimal V { get; set; }
    }
}

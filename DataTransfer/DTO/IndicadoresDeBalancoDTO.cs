/*
 * Holds balance-sheet indicator figures as plain decimal properties. No field is derived from
 * another here, so ratios such as PercEbitdaSobreReceitas have to be filled in by whoever builds
 * it.
 */
namespace DataTransfer.DTO
{
    public class IndicadoresDeBalancoDTO
    {
        public decimal AlavancagemOperacional { get; set; }
        public decimal AtivoCirculante { get; set; }
        public decimal DividaLiquida { get; set; }
        public decimal Ebitda { get; set; }
        public decimal IndiceDeCoberturaDoServicoDaDivida { get; set; }
        public decimal Liquidez { get; set; }
        public decimal PassivoTotal { get; set; }
        public decimal PercEbitdaSobreReceitas { get; set; }
        public decimal PassivoCirculante { get; set; }
        public decimal Receitas { get; set; }
        public decimal ServicoDaDivida { get; set; }
    }
}

namespace DataTransfer.DTO
{
    public class IndicadoresDeBalancoDTO
    {
        public decimal Ebitda { get; set; }
        public decimal PassivoCirculante { get; set; }
        public decimal Receitas { get; set; }
        public decimal ServicoDaDivida { get; set; }
    }
}

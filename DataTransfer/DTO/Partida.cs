namespace DataTransfer.DTO
{
    public class Partida
    {
        public System.DateTime Data { get; set; }
        public string Historico { get; set; }
        public int ValorCredito { get; set; }
        public int ValorDebito { get; set; }
        public decimal ValorSaldo { get; set; }
    }
}

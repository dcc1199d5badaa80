namespace DataTransfer.DTO
{
    public class RazaoIRPFDTO
    {
        public string DescricaoDaContaContabil { get; set; }
        public string NomesDasEmpresas { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.RazaoIRPFDTO.Partida> Partidas { get; set; }

        public class Partida
        {
            public string ContraPartidas { get; set; }
            public string Historico { get; set; }
            public bool IsSaldoFinal { get; set; }
            public bool IsSaldoInicial { get; set; }
            public int ValorCredito { get; set; }
            public int ValorDebito { get; set; }
            public decimal ValorSaldo { get; set; }
        }
    }
}

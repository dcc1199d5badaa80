namespace DataTransfer.DTO
{
    public class LivroRazaoIRPFDTO
    {
        public DataTransfer.DTO.LivroRazaoIRPFDTO.CabecalhoClass Cabecalho { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.LivroRazaoIRPFDTO.Razao> Razoes { get; set; }
        public string TermoDeAbertura { get; set; }
        public string TermoDeEncerramento { get; set; }

        public class CabecalhoClass
        {
            public string NomeDaConta { get; set; }
            public string NomeDaEmpresa { get; set; }
        }

        public class Conta
        {
            public int Id { get; set; }
        }

        public class Partida
        {
            public string Historico { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
            public decimal? ValorSaldo { get; set; }
        }

        public class Razao
        {
            public DataTransfer.DTO.LivroRazaoIRPFDTO.Conta Conta { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.LivroRazaoIRPFDTO.Partida> Partidas { get; set; }
        }
    }
}

namespace DataTransfer.DTO
{
    public class LivroRazaoDTO
    {
        public DataTransfer.DTO.LivroRazaoDTO.CabecalhoClass Cabecalho { get; set; }
        public bool IncluirTermosDeAberturaEEncerramento { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.LivroRazaoDTO.Razao> Razoes { get; set; }

        public class CabecalhoClass
        {
            public System.DateTime DataFinal { get; set; }
            public System.DateTime DataInicial { get; set; }
            public string NomeDaConta { get; set; }
            public string NomeDaEmpresa { get; set; }
        }

        public class Razao
        {
            public DataTransfer.DTO.Conta Conta { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.Partida> Partidas { get; set; }
        }
    }
}

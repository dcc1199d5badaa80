namespace DataTransfer.DTO
{
    public class LivroDiarioDTO
    {
        public DataTransfer.DTO.LivroDiarioDTO.CabecalhoClass Cabecalho { get; set; }
        public bool IncluirTermosDeAberturaEEncerramento { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.LivroDiarioDTO.MovimentoDoDia> Movimentos { get; set; }

        public class CabecalhoClass
        {
            public System.DateTime DataFinal { get; set; }
            public System.DateTime DataInicial { get; set; }
            public string NomeDaEmpresa { get; set; }
        }

        public class MovimentoDoDia
        {
            public System.DateTime Data { get; set; }
        }

        public class Partida
        {
        }
    }
}

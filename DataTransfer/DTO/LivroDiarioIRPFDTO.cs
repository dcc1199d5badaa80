namespace DataTransfer.DTO
{
    public class LivroDiarioIRPFDTO
    {
        public DataTransfer.DTO.LivroDiarioIRPFDTO.CabecalhoClass Cabecalho { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.LivroDiarioIRPFDTO.MovimentoDoDia> Movimentos { get; set; }
        public string TermoDeAbertura { get; set; }
        public string TermoDeEncerramento { get; set; }

        public class CabecalhoClass
        {
            public string NomeDaEmpresa { get; set; }
        }

        public class MovimentoDoDia
        {
        }

        public class Partida
        {
        }
    }
}

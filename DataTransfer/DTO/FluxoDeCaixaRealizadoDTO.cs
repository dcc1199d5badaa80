namespace DataTransfer.DTO
{
    public class FluxoDeCaixaRealizadoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.FluxoDeCaixaRealizadoDTO.Detalhe> Detalhes { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.FluxoDeCaixaRealizadoDTO.Intervalo> Intervalos { get; set; }

        public class Detalhe
        {
            public int Grau { get; set; }
            public int IdConta { get; set; }
            public string NomeConta { get; set; }
            public decimal[] Valores { get; set; }
            public decimal ValorTotal { get; set; }
        }

        public class Intervalo
        {
            public System.DateTime DataFinal { get; set; }
        }
    }
}

/*
 * Holds a realized cash-flow report: a list of date intervals, detail rows of accounts (each with
 * a level, an array of values and a stored total), and the final balance split by current account.
 */
namespace DataTransfer.DTO
{
    public class FluxoDeCaixaRealizadoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.FluxoDeCaixaRealizadoDTO.Detalhe> Detalhes { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.FluxoDeCaixaRealizadoDTO.Intervalo> Intervalos { get; set; }
        /// <summary>The final balance of each current account that makes it up.</summary>
        public System.Collections.Generic.List<DataTransfer.DTO.FluxoDeCaixaRealizadoDTO.ComponenteDoSaldoFinal> ComponentesDoSaldoFinal { get; set; }

        public class Detalhe
        {
            public int Grau { get; set; }
            public int IdConta { get; set; }
            public string NomeConta { get; set; }
            public decimal[] Valores { get; set; }
            /// <summary>
            /// Stored separately, not summed from Valores here.
            /// </summary>
            public decimal ValorTotal { get; set; }
        }

        public class Intervalo
        {
            public System.DateTime DataInicial { get; set; }
            public System.DateTime DataFinal { get; set; }
            /// <summary>
            /// MemberwiseClone copies both DateTime fields, and DateTime is a value type, so the
            /// clone shares no state with the original and changing its dates leaves the source as
            /// it was.
            /// </summary>
            public Intervalo Clone() => (Intervalo)MemberwiseClone();
        }

        public class ComponenteDoSaldoFinal
        {
            public int IdContaCorrente { get; set; }
            public string NomeDaContaCorrente { get; set; }
            public decimal Valor { get; set; }
        }
    }
}

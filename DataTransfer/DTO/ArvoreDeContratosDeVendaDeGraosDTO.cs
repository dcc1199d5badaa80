/*
 * Holds grain sale contracts as a four-level tree: agricultural year, then stock item, then
 * client, then contract. Nothing in this type sets a child list, so any level's list is null until
 * it is assigned.
 */
namespace DataTransfer.DTO
{
    public class ArvoreDeContratosDeVendaDeGraosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeContratosDeVendaDeGraosDTO.AnoAgricola> AnosAgricolas { get; set; }

        public class AnoAgricola
        {
            public int IdAnoAgricola { get; set; }
            public string Nome { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeContratosDeVendaDeGraosDTO.ItemDeEstoque> ItensDeEstoque { get; set; }
        }

        public class Cliente
        {
            public int IdCliente { get; set; }
            public string Nome { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeContratosDeVendaDeGraosDTO.Contrato> Contratos { get; set; }
        }

        public class Contrato
        {
            public int IdContrato { get; set; }
            public string Numero { get; set; }
            /// <summary>
            /// A whole number, so fractional quantities cannot be carried.
            /// </summary>
            public int QuantidadeNegociada { get; set; }
        }

        public class ItemDeEstoque
        {
            public int IdItemDeEstoque { get; set; }
            public string Nome { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeContratosDeVendaDeGraosDTO.Cliente> Clientes { get; set; }
        }
    }
}

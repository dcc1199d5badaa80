/*
 * Holds a grain-freight report as a list of Item rows plus lookup dictionaries, keyed by integer
 * id, for companies, customers, carriers, stock items, accounting accounts, varieties and cost
 * centres. A row keeps only ids for most related records, so a reader resolves names through the
 * matching dictionary, for example IdTransportadora in Transportadoras. Variedade and
 * CentroDeCustos are held on the row as objects. Indexing a dictionary with an absent key throws
 * KeyNotFoundException, so TryGetValue suits ids that may be missing.
 */
namespace DataTransfer.DTO
{
    public class FretesDeGraosDTO
    {
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.FretesDeGraosDTO.ClienteDTO> Clientes { get; set; }
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.FretesDeGraosDTO.ContaContabilDTO> ContasContabeis { get; set; }
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.FretesDeGraosDTO.EmpresaDTO> Empresas { get; set; }
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.FretesDeGraosDTO.ItemDeEstoqueDTO> ItensDeEstoque { get; set; }
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.FretesDeGraosDTO.TransportadoraDTO> Transportadoras { get; set; }
        public System.Collections.Generic.Dictionary<int, VariedadeDTO> Variedades { get; set; }
        public System.Collections.Generic.Dictionary<int, CentroDeCustosDTO> CentrosDeCustos { get; set; }
        public System.Collections.Generic.List<Item> Itens { get; set; }

        /// <summary>A grain ticket whose freight a carrier was authorised to be paid for, with the freight's cost as its accounting entry debits it.</summary>
        public class Item
        {
            public int Id { get; set; }
            public int IdAnoAgricola { get; set; }
            public string Safra { get; set; }
            public System.DateTime DataDaSaida { get; set; }
            /// <summary>
            /// NumeroDoTicket is nullable, so a row can exist without a ticket number.
            /// </summary>
            public int? NumeroDoTicket { get; set; }
            public string PlacaDoVeiculo { get; set; }
            /// <summary>
            /// Weight is a whole number, not a decimal.
            /// </summary>
            public int PesoLiquido { get; set; }
            public int IdEmpresa { get; set; }
            public int IdItemDeEstoque { get; set; }
            /// <summary>
            /// IdCliente and IdContaContabil are nullable and need a HasValue check before lookup,
            /// while IdEmpresa, IdItemDeEstoque and IdTransportadora always hold a number.
            /// </summary>
            public int? IdCliente { get; set; }
            public int IdTransportadora { get; set; }
            public int IdAutorizacaoDePagamento { get; set; }
            public int? IdContaContabil { get; set; }
            /// <summary>
            /// Null here is distinct from a freight of zero.
            /// </summary>
            public decimal? ValorDoFrete { get; set; }
            public VariedadeDTO Variedade { get; set; }
            public CentroDeCustosDTO CentroDeCustos { get; set; }
        }

        public class CentroDeCustosDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class ClienteDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class ContaContabilDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            /// <summary>
            /// Keeps the account's short code beside its id, so a row can show either one.
            /// </summary>
            public int CodigoReduzido { get; set; }
        }

        public class EmpresaDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class ItemDeEstoqueDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class TransportadoraDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            /// <summary>
            /// A single string holds the carrier's tax number, whichever of the two kinds it is.
            /// </summary>
            public string CnpjCpf { get; set; }
        }

        public class VariedadeDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}

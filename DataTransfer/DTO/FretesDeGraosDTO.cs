namespace DataTransfer.DTO
{
    public class FretesDeGraosDTO
    {
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.FretesDeGraosDTO.ClienteDTO> Clientes { get; set; }
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.FretesDeGraosDTO.ContaContabilDTO> ContasContabeis { get; set; }
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.FretesDeGraosDTO.EmpresaDTO> Empresas { get; set; }
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.FretesDeGraosDTO.ItemDeEstoqueDTO> ItensDeEstoque { get; set; }
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.FretesDeGraosDTO.TransportadoraDTO> Transportadoras { get; set; }

        public class CentroDeCustosDTO
        {
        }

        public class ClienteDTO
        {
        }

        public class ContaContabilDTO
        {
        }

        public class EmpresaDTO
        {
        }

        public class ItemDeEstoqueDTO
        {
        }

        public class TransportadoraDTO
        {
        }

        public class VariedadeDTO
        {
        }
    }
}

namespace DataTransfer.DTO
{
    public class ArvoreDeContratosDeVendaDeGraosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeContratosDeVendaDeGraosDTO.AnoAgricola> AnosAgricolas { get; set; }

        public class AnoAgricola
        {
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeContratosDeVendaDeGraosDTO.ItemDeEstoque> ItensDeEstoque { get; set; }
        }

        public class Cliente
        {
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeContratosDeVendaDeGraosDTO.Contrato> Contratos { get; set; }
        }

        public class Contrato
        {
        }

        public class ItemDeEstoque
        {
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeContratosDeVendaDeGraosDTO.Cliente> Clientes { get; set; }
        }
    }
}

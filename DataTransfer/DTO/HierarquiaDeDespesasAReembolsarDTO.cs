/*
 * Holds a two-level tree: a list of companies, each with its own list of customers, both given
 * only by id and name.
 */
namespace DataTransfer.DTO
{
    public class HierarquiaDeDespesasAReembolsarDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.HierarquiaDeDespesasAReembolsarDTO.Empresa> Empresas { get; set; }

        public class Cliente
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Empresa
        {
            public System.Collections.Generic.List<DataTransfer.DTO.HierarquiaDeDespesasAReembolsarDTO.Cliente> Clientes { get; set; }
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}

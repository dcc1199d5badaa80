/*
 * Holds a flat list of service contracts: each line has the contract's company, client, number,
 * project, dates, active flag, remuneration form and one value, with no items or instalments.
 */
namespace DataTransfer.DTO
{
    public class ContratosDeServicosDTO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string NumeroContrato { get; set; }
            public string NomeDoProjeto { get; set; }
            public System.DateTime DataContratacao { get; set; }
            public System.DateTime DataInicio { get; set; }
            public System.DateTime DataTermino { get; set; }
            public bool Ativo { get; set; }
            public string FormaDeRemuneracao { get; set; }
            public decimal Valor { get; set; }
        }
    }
}

/*
 * Carries how one source record's value is split over budget accounts; each item gives an account,
 * a percentage and its share of the value.
 */
namespace DataTransfer.DTO
{
    public class ApropriacaoDoBudgetDTO
    {
        public string Descricao { get; set; }
        public int IdOrigem { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.ApropriacaoDoBudgetDTO.Item> Itens { get; set; }
        public string Origem { get; set; }
        public decimal Valor { get; set; }

        public class Item
        {
            /// <summary>
            /// The id of this split line, as opposed to IdConta, which identifies the budget
            /// account.
            /// </summary>
            public int IdApropriacao { get; set; }
            public int IdConta { get; set; }
            public string NomeDaConta { get; set; }
            public decimal Percentagem { get; set; }
            public decimal Valor { get; set; }
        }
    }
}

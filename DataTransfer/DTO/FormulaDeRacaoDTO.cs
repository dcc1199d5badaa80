/*
 * Holds a feed formula for one product: its ingredient items, activation, inactivation and
 * implantation dates, a version number and two percentages. Every member is plain storage with no
 * calculation.
 */
using System;
namespace DataTransfer.DTO
{
    public class FormulaDeRacaoDTO
    {
        public System.DateTime? DataDaAtivacao { get; set; }
        public System.DateTime? DataDaInativacao { get; set; }
        public int IdProduto { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.FormulaDeRacaoDTO.Item> Itens { get; set; }
        public string NomeDoProduto { get; set; }

        public class Item
        {
            public string NomeDoProduto { get; set; }
            public int Id { get; set; }
            /// <summary>
            /// Links the item back to the formula's Id, and nothing here checks that the two match.
            /// </summary>
            public int IdFormulaDeRacao { get; set; }
            public int IdProduto { get; set; }
            public decimal Quantidade { get; set; }
        }
        public int Id { get; set; }
        public DateTime? DataDaImplantacao { get; set; }
        /// <summary>
        /// The two percentages are independent decimals, and no code here bounds them or checks
        /// their sum.
        /// </summary>
        public decimal PercentagemMilhoSeco { get; set; }
        public decimal PercentagemMilhoUmido { get; set; }
        public byte[] TimeStamp { get; set; }
        public int Versao { get; set; }
    }
}

/*
 * Lists stock items for one storage location, giving each item's quantity on hand and quantity
 * still to arrive on purchase orders, plus its code, name and unit abbreviation.
 */
namespace DataTransfer.DTO
{
    public class InsumosDoEstoqueDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.InsumosDoEstoqueDTO.Item> Itens { get; set; }

        public class Item
        {
            public int IdItemDeEstoque { get; set; }
            public decimal QuantidadeAReceberOrdensDeCompra { get; set; }
            public decimal QuantidadeEmEstoque { get; set; }
            public string CodigoDoItem { get; set; }
            public string NomeDoItem { get; set; }
            public string AbreviaturaDaUnidade { get; set; }
        }
        /// <summary>
        /// Applies to the whole list, since items carry no location of their own.
        /// </summary>
        public int IdLocalDeArmazenagem { get; set; }
    }
}

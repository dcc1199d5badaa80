/*
 * Records one manufacturing run: the product made with its storage place, lot and quantity, and
 * the raw materials consumed, each with its own stock item, storage place, lot and quantity.
 */
using System;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class FabricacaoDTO
    {
        public class MateriaPrima
        {
            public int Id { get; set; }
            /// <summary>
            /// Links the material back to the run's Id.
            /// </summary>
            public int IdFabricacao { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItem { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public string NumeroDoLote { get; set; }
            public decimal Quantidade { get; set; }
        }

        public int Id { get; set; }
        public DateTime Data { get; set; }
        public int IdProduto { get; set; }
        public string NomeDoProduto { get; set; }
        public int IdLocalDeArmazenagemDoProduto { get; set; }
        public string NumeroDoLoteDoProduto { get; set; }
        public decimal QuantidadeDeProduto { get; set; }
        public string NumeroProducao { get; set; }
        /// <summary>
        /// Null until set, because nothing here creates the list.
        /// </summary>
        public List<MateriaPrima> MateriasPrimas { get; set; }
    }
}

/*
 * Maps the view view_itemDePedidoDeRacao to a LINQ to SQL row class. Each property binds by name
 * to a view column, and every column is excluded from concurrency checks. With no column marked as
 * primary key, the DataContext can query it but not submit changes through it. A NULL in any of
 * its int or decimal columns makes loading the row throw.
 */
using Constants;
using DataTransfer.DTO;
using MobileDataTransfer.DTO;
using DataTransfer;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_itemDePedidoDeRacao")]
    public class ItemDePedidoDeRacaoDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdPedido { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdGranja { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaGranja { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdItemDePedido { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDoItem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdItemDeEstoque { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoItemDeEstoque { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdGrupoDeEstoque { get; set; }
        /// <summary>
        /// The six quantity columns are read as separate values, and this class neither relates nor
        /// totals them.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadePedida { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeProgramada { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeProduzida { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeComOrdemDeCarregamento { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeEmbarcada { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeEntregue { get; set; }
    }
}

/*
 * Maps view_SumarioDeComprasPorEmpenho to a keyless LINQ to SQL row class holding an IdEmpenho
 * with four decimal amounts split between orders and notes and between parts and services. None of
 * them is nullable, so a NULL makes the load throw.
 */
using Constants;
using DataTransfer.DTO;
using MobileDataTransfer.DTO;
using DataTransfer;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_SumarioDeComprasPorEmpenho")]
    public class SumarioDeComprasPorEmpenhoDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpenho { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorOrdensPecas { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorOrdensServicos { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorNotasPecas { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorNotasServicos { get; set; }
    }
}

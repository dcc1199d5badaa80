/*
 * Reads rows of view_parcelaDeOrdemDeCompra as read-only LINQ to SQL objects, one property per
 * column of the same name.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DataTransfer.Helper;
using DataTransfer.Interface;
using Infra.View;

namespace DataAccess.DBView
{
    [Table(Name = "view_parcelaDeOrdemDeCompra")]
    public class ParcelaDeOrdemDeCompraDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrdem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataVencimento { get; set; }

        /// <summary>
        /// All four amounts are non-nullable decimals, read as the view computes them. Nothing here
        /// relates the original value to the adjusted value, or the total to the amount to receive.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorTotal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorAReceber { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorOriginalDaParcela { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorAjustadoDaParcela { get; set; }
    }
}

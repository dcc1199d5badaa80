/*
 * Maps rows of the view_pagamentoDeServicos view onto LINQ to SQL objects. Each row joins a
 * service order with the ids and names of its contract, company, cultura, supplier, operation and
 * fazenda, and adds a valorHA amount, an area, and the dates and authorization linked to its
 * payment.
 */
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_pagamentoDeServicos")]
    public class PagamentoDeServicosDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrdemDeServico { get; set; }

        /// <summary>
        /// The order number is text here, unlike the integer NumeroDaOS of the fleet views.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroOrdemDeServico { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string SituacaoOrdemDeServico { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataRealizacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContrato { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroContrato { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCultura { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeCultura { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdFornecedor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeFornecedor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOperacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeOperacao { get; set; }

        /// <summary>
        /// The lowercase property name is also the column name LINQ to SQL binds to, because no
        /// Name is given.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal valorHA { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Area { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdFazenda { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaFazenda { get; set; }

        /// <summary>
        /// DataLiquidacao and IdAutorizacaoDePagamento are nullable, so orders with no liquidation
        /// date or no authorization still load, with null in those members.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataLiquidacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdAutorizacaoDePagamento { get; set; }
    }
}

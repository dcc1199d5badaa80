/*
 * Reads rows of view_pagamentoAFornecedor as read-only LINQ to SQL objects, one property per
 * column of the same name.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DataTransfer.Helper;
using DataTransfer.Interface;
using Infra.View;
using Newtonsoft.Json;

namespace DataAccess.DBView
{
    [Table(Name = "view_pagamentoAFornecedor")]
    public class PagamentoAFornecedorDBView
    {
        /// <summary>
        /// IdContaAPagar and IdFornecedor are nullable, so a row can lack either id, and joins on
        /// them must handle NULL.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdContaAPagar { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdFornecedor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoFornecedor { get; set; }

        /// <summary>
        /// Data and Valor are non-nullable and must be present on every row, while DataVencimento
        /// may be NULL.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime Data { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaContaCorrente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Valor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataVencimento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Origem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Situacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDoDocumento { get; set; }
    }
}

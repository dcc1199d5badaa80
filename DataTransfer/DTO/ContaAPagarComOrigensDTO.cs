/*
 * A payable with its supplier, document, instalment, dates, principal, amount paid and unpaid
 * balance. It also lists its origins, each with a customer, entry date, description and total.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ContaAPagarComOrigensDTO
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public string NumeroDocumento { get; set; }
        public string NumeroParcela { get; set; }
        public DateTime? DataEmissao { get; set; }
        public DateTime DataVencimento { get; set; }
        /// <summary>
        /// Null until a payment is made.
        /// </summary>
        public DateTime? DataDoUltimoPagamento { get; set; }
        public decimal ValorPrincipal { get; set; }
        public decimal ValorPago { get; set; }
        /// <summary>Principal still unpaid.</summary>
        public decimal Saldo { get; set; }
        /// <summary>
        /// Each origin refers back to the payable through IdContaAPagar.
        /// </summary>
        public List<Origem> Origens { get; set; }

        public class Origem
        {
            public int IdContaAPagar { get; set; }
            public int IdCliente { get; set; }
            public DateTime DataEntrada { get; set; }
            public string Descricao { get; set; }
            public decimal ValorTotal { get; set; }
        }
    }
}

/*
 * Maps rows of the view_balancoDeOrdemDeServicoFrotas database view onto objects through LINQ to
 * SQL attributes, so a query fills one instance per row with the client, department, supplier,
 * payable, receivable and invoice amounts of a service order. Two unmapped properties then work
 * out open balances in memory from those columns, counting every missing amount as zero.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    /// <summary>
    /// No member is marked as primary key, so LINQ to SQL can read these rows but will not insert,
    /// update or delete them through SubmitChanges.
    /// </summary>
    [Table(Name = "view_balancoDeOrdemDeServicoFrotas")]
    public class BalancoDeOrdemDeServicoFrotasDBView
    {
        /// <summary>
        /// Without a Name, each Column binds to the view column spelled like the property, and
        /// UpdateCheck.Never leaves the member out of optimistic concurrency checks.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeFantasiaDoCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDepartamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDaOS { get; set; }

        /// <summary>
        /// Nullable members such as this one accept NULL from the view. A NULL in a non-nullable
        /// member such as NumeroDaOS or DataDeEntrada would make loading the row fail.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? Medicao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDoOrcamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeEntrada { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdFornecedor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoFornecedor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDasPecas { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDosServicos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorTotal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorContasAPagar { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataEmissaoContaAPagar { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? VencimentoContaAPagar { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorPrincipal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorPago { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataPagamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorRecebido { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataRecebimento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDaNota { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDeEmissao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDeVencimento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorRecebidoPorAdiantamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorFaturado { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorFaturamentoAutorizado { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorAguardandoAutorizacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorAguardandoEncaminhamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorCancelado { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorAjuste { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorImpostosRetidos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorDescontoCondicionado { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorDescontoIncondicionado { get; set; }

        /// <summary>
        /// Not a column, so it is computed after loading and cannot be used inside a query
        /// translated to SQL. Example: ValorPrincipal 1000 and ValorPago 400 give 600, and
        /// ValorPago NULL gives 1000. ValorPago 600 against ValorPrincipal 500 gives -100, because
        /// the result is not clamped.
        /// </summary>
        public decimal ValorAPagar => ValorPrincipal.GetValueOrDefault() - ValorPago.GetValueOrDefault();

        /// <summary>
        /// Starts from ValorTotal and subtracts seven nullable deductions, each NULL counting as
        /// zero. ValorFaturado and the other amounts above are not part of it. Example: total 1000,
        /// ajuste 50, impostos 30, desconto incondicionado 20, recebido 400, adiantamento 100 and
        /// the rest NULL leave 400.
        /// </summary>
        public decimal ValorAReceber => ValorTotal - ValorCancelado.GetValueOrDefault()
                                                    - ValorAjuste.GetValueOrDefault()
                                                    - ValorImpostosRetidos.GetValueOrDefault()
                                                    - ValorDescontoCondicionado.GetValueOrDefault()
                                                    - ValorDescontoIncondicionado.GetValueOrDefault()
                                                    - ValorRecebido.GetValueOrDefault()
                                                    - ValorRecebidoPorAdiantamento.GetValueOrDefault();
    }
}

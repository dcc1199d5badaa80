/*
 * Adds projected rows to a layout-2 cash flow: pending account movements (credits or debits) and
 * purchase-order instalments. Each row goes under a category item keyed by its ledger account's
 * parent, then an item keyed by the account. adicionaValor places the value by due date. Purchase
 * orders also consume the shared advance balances in adiantamentosAFornecedores. Those balances
 * change as instalments are processed, so call order and repeated calls affect the amounts netted.
 */
using System;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class FluxoDeCaixaLayout2Reader
    {
        /// <summary>Entries still to clear in the chosen accounts (due after today up to the last column), under the account's ledger account.</summary>
        private void carregaCreditosACompensar(FluxoDeCaixaLayout2DTO fluxo, FiltroFluxoDeCaixaDTO filtro) => carregaACompensar(fluxo, filtro, "ENTRADA", fluxo.Ingressos);

        /// <summary>Exits still to clear in the chosen accounts (due after today up to the last column), under the account's ledger account.</summary>
        private void carregaDebitosACompensar(FluxoDeCaixaLayout2DTO fluxo, FiltroFluxoDeCaixaDTO filtro) => carregaACompensar(fluxo, filtro, "SAIDA", fluxo.Desembolsos);

        /// <summary>
        /// Shared worker for both directions: natureza picks ENTRADA or SAIDA movements, and grupo
        /// is the top-level section they go under.
        /// </summary>
        private void carregaACompensar(FluxoDeCaixaLayout2DTO fluxo, FiltroFluxoDeCaixaDTO filtro, string natureza, FluxoDeCaixaLayout2DTO.Item grupo)
        {
            // Unlike the company filter below, an empty account selection matches no account, so
            // nothing is added.
            var idsContas = filtro.Contas.SelectedIds();
            var idsUnidades = filtro.UnidadesDeNegocio.SelectedIds();
            // Only movements not in situation "R" are kept, due strictly after today and up to the
            // flow's DataFinal, on accounts with a ledger account. Overdue pending movements are
            // therefore left out.
            var movimentacoes = (from movimentacao in Db.GetTable<MovimentacaoFinanceiraEntity>()
                                 join conta in Db.GetTable<ContaCorrenteEntity>() on movimentacao.IdContaCorrente equals conta.Id
                                 where movimentacao.Natureza == natureza && movimentacao.Situacao != "R" && conta.IdContaContabil != null &&
                                     movimentacao.DataVencimento > DateTime.Today && movimentacao.DataVencimento <= fluxo.DataFinal && idsContas.Contains(conta.Id) &&
                                     (filtro.QualquerUnidadeDeNegocio || conta.IdUnidadeDeNegocio != null && idsUnidades.Contains(conta.IdUnidadeDeNegocio.Value))
                                 select new { IdContaContabil = conta.IdContaContabil.Value, movimentacao.DataVencimento, movimentacao.Valor }).ToList();
            foreach (var movimentacao in movimentacoes)
            {
                // A new repository and lookup run for each movement. A ledger account it cannot
                // find skips that movement.
                var conta = new ContaContabilRepository().ConsultaConta(movimentacao.IdContaContabil);
                if (conta == null) continue;
                // The parent account id becomes the category key, or 0 when the account has none.
                var categoria = recuperaItem(fluxo, grupo.Itens, conta.IdContaMae ?? 0);
                adicionaValor(fluxo, recuperaItem(fluxo, categoria.Itens, movimentacao.IdContaContabil), movimentacao.DataVencimento, movimentacao.Valor);
            }
        }

        /// <summary>The instalments of the chosen companies' purchase orders for the goods still to receive (what was received became contas a
        /// pagar): the value to receive is laid on the last instalments, less the supplier's advances, under the supplier's ledger account.</summary>
        private void carregaOrdensDeCompra(FluxoDeCaixaLayout2DTO fluxo, FiltroFluxoDeCaixaDTO filtro)
        {
            // Here an empty company selection means every company.
            var idsEmpresas = filtro.Empresas.SelectedIds();
            // Only orders with something still to receive are kept, keyed by order id for the
            // allocation below.
            var ordens = Db.GetTable<ValorDeOrdemDeCompraDBView>().Where(v => v.ValorAReceber > 0)
                .Select(v => new OrdemDeCompra { IdOrdem = v.IdOrdem, ValorTotal = v.ValorTotal, ValorAReceber = v.ValorAReceber })
                .ToList().ToDictionary(o => o.IdOrdem);
            // Instalments are kept only for orders in that dictionary. They are sorted latest-due
            // first so the allocation fills from the end.
            var parcelas = (from parcela in Db.GetTable<ParcelaDeOrdemDeCompraEntity>()
                            join ordem in Db.GetTable<OrdemDeCompraEntity>() on parcela.IdOrdemDeCompra equals ordem.Id
                            where idsEmpresas.Count == 0 || idsEmpresas.Contains(ordem.IdEmpresa)
                            select new ParcelaDeOrdemDeCompra { IdOrdem = ordem.Id, IdEmpresa = ordem.IdEmpresa, IdFornecedor = ordem.IdFornecedor, DataVencimento = parcela.DataVencimento, Valor = parcela.Valor })
                .ToList().Where(p => ordens.ContainsKey(p.IdOrdem)).OrderByDescending(p => p.DataVencimento).ToList();
            // Suppliers without a ledger account map to 0.
            var idsFornecedores = parcelas.Select(p => p.IdFornecedor).Distinct().ToList();
            var contasDosFornecedores = Db.GetTable<ClienteFornecedorEntity>().Where(f => idsFornecedores.Contains(f.Id))
                .Select(f => new { f.Id, f.IdContaFornecedor }).ToList().ToDictionary(f => f.Id, f => f.IdContaFornecedor ?? 0);
            // Walking latest first, each instalment is capped by what the order still has to
            // allocate. Example: three instalments of 100 with ValorAReceber 150 become 100
            // (latest), 50 and 0 (earliest). Math.Max keeps values from going negative.
            foreach (var parcela in parcelas)
            {
                var ordem = ordens[parcela.IdOrdem];
                parcela.Valor = Math.Max(Math.Min(parcela.Valor, ordem.ValorAReceber - ordem.ValorAlocadoNoFluxo), 0);
                ordem.ValorAlocadoNoFluxo += parcela.Valor;
            }
            // Reverse restores earliest-first order, so advances are used by the earliest
            // instalments. Instalments after DataFinal still took part in the allocation above. No
            // lower date bound applies.
            foreach (var parcela in parcelas.Where(p => p.Valor > 0 && p.DataVencimento <= fluxo.DataFinal).Reverse())
            {
                var idConta = contasDosFornecedores[parcela.IdFornecedor];
                var conta = new ContaContabilRepository().ConsultaConta(idConta);
                // When the account lookup returns null, both the category and the item use key 0.
                var categoria = recuperaItem(fluxo, fluxo.Desembolsos.Itens, conta?.IdContaMae ?? 0);
                var itemDoFluxo = recuperaItem(fluxo, categoria.Itens, conta == null ? 0 : idConta);
                adicionaValor(fluxo, itemDoFluxo, parcela.DataVencimento, parcela.Valor);

                // Advances are netted only when that is enabled and the supplier has advance
                // entries. Only the entry for the instalment's company is used.
                if (!considerarAdiantamentosAFornecedores || !adiantamentosAFornecedores.Contains(parcela.IdFornecedor)) continue;
                var adiantamento = adiantamentosAFornecedores[parcela.IdFornecedor].FirstOrDefault(s => s.IdEmpresa == parcela.IdEmpresa);
                if (adiantamento == null || adiantamento.SaldoFluxoDeCaixa <= 0) continue;
                // A negative value goes into the same cell, and the balance shrinks for later
                // instalments. Example: a balance of 80 against two instalments of 50 adds -50,
                // then -30, leaving 0.
                var valorAlocado = -Math.Min(adiantamento.SaldoFluxoDeCaixa, parcela.Valor);
                adiantamento.SaldoFluxoDeCaixa += valorAlocado;
                adicionaValor(fluxo, itemDoFluxo, parcela.DataVencimento, valorAlocado);
            }
        }
    }
}

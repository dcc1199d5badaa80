/*
 * Builds a per-supplier reconciliation up to a reference date. It starts from every
 * client/supplier flagged as a supplier, ordered by name, and then fills four totals from separate
 * grouped queries: accounting credits and debits, payable titles issued, and payments made. Each
 * loader builds a dictionary keyed by supplier id and writes fields only for suppliers found in
 * it, so suppliers with no rows are left untouched. All loaders change the same list in place. The
 * list must therefore be created first, and rows whose four totals are all zero are dropped only
 * after every loader has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.entity;
using DataTransfer.DTO;
using System.Linq.Expressions;
using Domain.ContabilidadeGerencial;
using DataAccess.Repository;

namespace DataAccess.Reader
{
    public class ConciliacoesDeFornecedoresReader : BasicReader
    {
        /// <summary>
        /// Every query uses the reference date as an inclusive upper bound with no lower bound, so
        /// each total is cumulative up to that date.
        /// </summary>
        public List<ConciliacaoDeFornecedorDTO> ListaConciliacoes(DateTime dataDeReferencia)
        {
            var conciliacoes = carregaFornecedores();
            carregaProvisoesEBaixasContabeis(conciliacoes, dataDeReferencia);
            carregaContasAPagar(conciliacoes, dataDeReferencia);
            carregaPagamentos(conciliacoes, dataDeReferencia);
            // This must stay last, because it reads the totals that the three loaders above have
            // just filled in.
            removeConciliacoesSemMovimento(conciliacoes);

            return conciliacoes;
        }

        private List<ConciliacaoDeFornecedorDTO> carregaFornecedores()
        {
            var query =
                from fornecedor in Db.GetTable<DataAccess.Entity.ClienteFornecedorEntity>()
                where fornecedor.IsFornecedor
                orderby fornecedor.Nome
                select new ConciliacaoDeFornecedorDTO
                {
                    IdFornecedor = fornecedor.Id
                };

            return query.ToList();
        }

        private void carregaProvisoesEBaixasContabeis(IEnumerable<ConciliacaoDeFornecedorDTO> conciliacoes, DateTime dataDeReferencia)
        {
            var contasRepository = new ContaContabilRepository();
            // The four advance accounts are looked up by parameter name and kept out of the
            // provision and write-off totals below.
            var contaAdiantamentosDeClientes = contasRepository.ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES");
            var contaAdiantamentosDeClientesPgtoDespesas = contasRepository.ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES_PGTO_DESPESAS");
            var contaAdiantamentosAFornecedores = contasRepository.ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_A_FORNECEDORES");
            var contaAdiantamentosAFuncionarios = contasRepository.ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_A_FUNCIONARIOS");
            // If a parameter is not configured, its id becomes 0, and the matching exclusion then
            // filters only entries with account id 0.
            var idContaAdiantamentosDeClientes = contaAdiantamentosDeClientes == null ? 0 : contaAdiantamentosDeClientes.Id;
            var idContaAdiantamentosDeClientesPgtoDespesas = contaAdiantamentosDeClientesPgtoDespesas == null ? 0 : contaAdiantamentosDeClientesPgtoDespesas.Id;
            var idContaAdiantamentosAFornecedores = contaAdiantamentosAFornecedores == null ? 0 : contaAdiantamentosAFornecedores.Id;
            var idContaAdiantamentosAFuncionarios = contaAdiantamentosAFuncionarios == null ? 0 : contaAdiantamentosAFuncionarios.Id;

            // Only entries that are not forecasts, are dated on or before the reference date and
            // are linked to a client/supplier are kept, and they are grouped per client/supplier
            // id.
            var sql =
                from partida in Db.GetTable<Domain.entity.PartidaContabil>()
                where
                    partida.DataReferencia <= dataDeReferencia &&
                    partida.IsPrevisao == false &&
                    partida.IdClienteFornecedor > 0 &&
                    partida.IdContaContabil != idContaAdiantamentosDeClientes &&
                    partida.IdContaContabil != idContaAdiantamentosDeClientesPgtoDespesas &&
                    partida.IdContaContabil != idContaAdiantamentosAFornecedores &&
                    partida.IdContaContabil != idContaAdiantamentosAFuncionarios
                group partida by partida.IdClienteFornecedor into grupos
                select new
                {
                    IdFornecedor = grupos.Key,

                    ValorProvisoes = grupos.Sum(p =>
                           p.Natureza == "CREDITO" ? p.Valor : 0),

                    ValorBaixas = grupos.Sum(p =>
                        p.Natureza == "DEBITO" ? p.Valor : 0)
                };

            // Grouping makes each key unique, so building the dictionary cannot hit a duplicate
            // key.
            var saldosContabeis = sql.ToDictionary(s => s.IdFornecedor);

            foreach (var conciliacao in conciliacoes)
            {
                // Groups for ids that are not in the supplier list are never read, because the
                // loop walks only the suppliers.
                if (!saldosContabeis.ContainsKey(conciliacao.IdFornecedor))
                    continue;
                
                conciliacao.Provisoes = saldosContabeis[conciliacao.IdFornecedor].ValorProvisoes;
                conciliacao.Baixas = saldosContabeis[conciliacao.IdFornecedor].ValorBaixas;
            }
        }

        private void carregaContasAPagar(IEnumerable<ConciliacaoDeFornecedorDTO> conciliacoes, DateTime dataDeReferencia)
        {
            // Only rows of Tipo "Titulo" issued on or before the reference date count, and they
            // are summed per supplier.
            var sql =
                from contaAPagar in Db.ContasAPagar
                where
                    contaAPagar.DataEmissao <= dataDeReferencia &&
                    contaAPagar.Tipo == "Titulo"
                group contaAPagar by contaAPagar.IdFornecedor into grupos
                select new
                {
                    IdFornecedor = grupos.Key,
                    Valor = grupos.Sum(c => c.Valor)
                };

            var saldosTitulos = sql.ToDictionary(s => s.IdFornecedor);

            foreach (var conciliacao in conciliacoes)
            {
                if (!saldosTitulos.ContainsKey(conciliacao.IdFornecedor))
                    continue;

                conciliacao.ContasAPagar = saldosTitulos[conciliacao.IdFornecedor].Valor;
            }
        }

        private void carregaPagamentos(IEnumerable<ConciliacaoDeFornecedorDTO> conciliacoes, DateTime dataDeReferencia)
        {
            var pagamentos = Db.GetTable<Domain.entity.PagamentoDeTitulo>();
            var titulos = Db.ContasAPagar;

            // Each payment is joined to its payable to get the supplier id. The date filter uses
            // the payment date, and no Tipo filter is applied here.
            var pagamentosComTitulos =
                from pagamento in pagamentos
                join titulo in titulos on pagamento.IdContaAPagar equals titulo.Id
                where pagamento.DataPagamento <= dataDeReferencia
                select new
                {
                    pagamento,
                    contaAPagar = titulo
                };

            var sql =
                from item in pagamentosComTitulos
                group item.pagamento by item.contaAPagar.IdFornecedor into grupos
                select new
                {
                    IdFornecedor = grupos.Key,
                    Valor = grupos.Sum(c => c.ValorPago)
                };

            var saldosTitulos = sql.ToDictionary(s => s.IdFornecedor);

            foreach (var conciliacao in conciliacoes)
            {
                if (!saldosTitulos.ContainsKey(conciliacao.IdFornecedor))
                    continue;

                conciliacao.Pagamentos = saldosTitulos[conciliacao.IdFornecedor].Valor;
            }
        }

        private void removeConciliacoesSemMovimento(List<ConciliacaoDeFornecedorDTO> conciliacoes)
        {
            // The list is copied before Clear because it is the same instance the caller returns.
            // Adding the kept rows back preserves the name order, so a row with totals 0, 0, 0, 10
            // stays and a row with all zeros is dropped.
            var originais = conciliacoes.ToList();

            conciliacoes.Clear();

            foreach (var c in originais)
            {
                if (c.Provisoes == 0 && c.Baixas == 0 && c.ContasAPagar == 0 && c.Pagamentos == 0)
                    continue;

                conciliacoes.Add(c);
            }
        }
    }
}

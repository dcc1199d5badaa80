/*
 * Builds a trial balance over the chart of accounts for the companies and date range given in a
 * filter. ConsultaBalancete stores the filter in a field and loads one detail per account. It then
 * fills opening balances and period debits and credits from non-forecast entries whose account
 * belongs to an allowed result group. Totals are rolled up from each root account through its
 * descendants. Rows are then optionally dropped when all amounts are zero, rows deeper than the
 * requested level are removed, and debit-nature balances have their sign flipped; until that last
 * step balances are credit-positive.
 */
using System.Data.SqlTypes;
using Infra.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain.entity;

namespace DataAccess.Reader
{
    public class BalanceteReader : BasicReader
    {
        /// <summary>
        /// Set at the start of ConsultaBalancete and read by both entry queries and by the level
        /// filter, so those methods must only run after it is assigned.
        /// </summary>
        private FiltroDoBalanceteDTO filtro;
        /// <summary>
        /// Created once per reader instance; each call to ConsultaBalancete replaces its Detalhes
        /// list and returns this same object.
        /// </summary>
        private readonly BalanceteDTO balancete = new BalanceteDTO();

        /// <summary>
        /// One detail per account in the chart, ordered by classification; the later Where filters
        /// keep this order. Amounts start at their defaults and are filled in by the following
        /// steps.
        /// </summary>
        private IQueryable<BalanceteDTO.Detalhe> QueryDetalhes
        {
            get
            {
                var query =
                    from conta in Db.GetTable<ContaContabilEntity>()
                    orderby conta.Classificacao
                    select new BalanceteDTO.Detalhe
                    {
                        CodigoReduzidoConta = conta.CodigoReduzido,
                        ClassificacaoConta = conta.Classificacao,
                        Grau = conta.Grau,
                        IdContaMae = conta.IdContaMae,
                        Natureza = conta.Natureza,
                        IdConta = conta.Id,
                        NomeConta = conta.Nome
                    };

                return query;
            }
        }

        public BalanceteDTO ConsultaBalancete(FiltroDoBalanceteDTO filtro)
        {
            this.filtro = filtro;

            // Open-ended dates are replaced by the SQL Server datetime limits so both entry
            // queries always compare against a concrete bound.
            filtro.DataInicial = filtro.DataInicial ?? SqlDateTime.MinValue.Value;
            filtro.DataFinal = filtro.DataFinal ?? SqlDateTime.MaxValue.Value;

            // The list must exist before balances and movements are loaded, since those steps
            // write into its items by account id.
            balancete.Detalhes = QueryDetalhes.ToList();

            if (filtro.DataInicial != null)
                carregaSaldosIniciais(recuperaSaldosIniciais());

            carregaMovimentos(recuperaMovimentos());

            // Rolling up happens before any row is removed, so a parent still receives the amounts
            // of children that are later filtered out by level or by having no balance.
            calculaBalancete();

            if (!filtro.IncluirContasSemSaldo)
                removeContasSemSaldo();

            removeContasDeGrauSuperior();

            // Comes last so the zero check and the roll-up all work on credit-positive values.
            inverteSinal();

            return balancete;
        }

        /// <summary>
        /// Only entries on accounts whose result group is in this list are counted. Six groups are
        /// always included; a cost group is added only when the criterion text matches one of the
        /// two values exactly, so any other criterion adds none.
        /// </summary>
        private List<string> gruposDoDRE(string criterioDeApuracaoDoResultado)
        {
            var gruposDoDre = new List<string>();

            gruposDoDre.Add("DEDUÇÕES DA RECEITA BRUTA");
            gruposDoDre.Add("DESPESAS");
            gruposDoDre.Add("DESPESAS NÃO OPERACIONAIS");
            gruposDoDre.Add("NÃO SE APLICA");
            gruposDoDre.Add("RECEITA BRUTA");
            gruposDoDre.Add("RECEITAS NÃO OPERACIONAIS");

            if (criterioDeApuracaoDoResultado == "Custos de Produção")
                gruposDoDre.Add("CUSTOS");

            if (criterioDeApuracaoDoResultado == "Custos dos Produtos Vendidos")
                gruposDoDre.Add("CUSTOS DOS PRODUTOS VENDIDOS");

            return gruposDoDre;
        }

        /// <summary>
        /// Opening balance per account is the net of the qualifying entries dated strictly before
        /// the start date, credits positive and debits negative; for example credits of 500 and
        /// debits of 200 give 300.
        /// </summary>
        private IQueryable<Saldo> recuperaSaldosIniciais()
        {
            var query = 
                from partida in Db.GetTable<PartidaContabil>()
                join conta in Db.GetTable<ContaContabilEntity>()
                    on partida.IdContaContabil equals conta.Id
                where
                    filtro.IdsEmpresas.Contains(partida.IdEmpresa) &&
                    partida.DataReferencia < filtro.DataInicial && !partida.IsPrevisao &&
                    gruposDoDRE(filtro.CriterioDeApuracaoDoResultado).Contains(conta.GrupoDoDRE)
                group partida by partida.IdContaContabil into grupo
                select new Saldo
                {
                    IdContaContabil = grupo.Key,
                    Valor =
                        grupo.Sum(
                            p =>
                                (p.Natureza == "CREDITO")
                                    ? p.Valor
                                    : -p.Valor)
                };
            return query;
        }

        /// <summary>
        /// Sums debits and credits separately for entries dated within the inclusive range, with
        /// the same company, forecast and result-group conditions as the opening balance query.
        /// </summary>
        private IQueryable<Movimento> recuperaMovimentos()
        {
            var query =
                from partida in Db.GetTable<PartidaContabil>()
                join conta in Db.GetTable<ContaContabilEntity>()
                    on partida.IdContaContabil equals conta.Id
                where
                    filtro.IdsEmpresas.Contains(partida.IdEmpresa) &&
                    partida.DataReferencia >= filtro.DataInicial &&
                    partida.DataReferencia <= filtro.DataFinal && !partida.IsPrevisao &&
                    gruposDoDRE(filtro.CriterioDeApuracaoDoResultado).Contains(conta.GrupoDoDRE)
                group partida by partida.IdContaContabil into grupo
                select new Movimento
                {
                    IdContaContabil = grupo.Key,
                    ValorDebitos = grupo.Sum(p => p.Natureza == "DEBITO" ? p.Valor : 0),
                    ValorCreditos = grupo.Sum(p => p.Natureza == "CREDITO" ? p.Valor : 0)
                };
            return query;
        }

        private void carregaSaldosIniciais(IQueryable<Saldo> querySaldos)
        {
            // Grouping by account id in the query makes each key unique, so the dictionary gets no
            // duplicates; accounts without entries keep their default amounts.
            var saldos = querySaldos.ToDictionary(s => s.IdContaContabil);

            foreach (var d in balancete.Detalhes)
            {
                if (!saldos.ContainsKey(d.IdConta))
                    continue;

                d.SaldoInicial = saldos[d.IdConta].Valor;
            }
        }

        private void carregaMovimentos(IQueryable<Movimento> queryMovimentos)
        {
            // Keys are unique for the same reason as the opening balances; accounts with no
            // movement in the period keep their default debits and credits.
            var mov = queryMovimentos.ToDictionary(m => m.IdContaContabil);

            foreach (var d in balancete.Detalhes)
            {
                if (!mov.ContainsKey(d.IdConta))
                    continue;

                var m = mov[d.IdConta];

                d.Debitos = m.ValorDebitos;
                d.Creditos = m.ValorCreditos;
            }
        }

        private void calculaBalancete()
        {
            // Roots are the accounts with no parent; each call below fills in that whole subtree.
            var detalhesRaiz = balancete.Detalhes.Where(d => !d.IdContaMae.HasValue).ToList();
            foreach (var d in detalhesRaiz)
            {
                calculaDetalhe(d);
            }
        }

        /// <summary>
        /// Debits and credits are left unchanged; only the two balances are flipped.
        /// </summary>
        private void inverteSinal()
        {
            foreach (var detalhe in balancete.Detalhes)
            {
                // Debit-nature accounts are shown with debit balances positive: a credit-positive
                // balance of -200 becomes 200.
                if (detalhe.Natureza == "DEVEDORA")
                {
                    detalhe.SaldoInicial = -detalhe.SaldoInicial;
                    detalhe.SaldoAtual = -detalhe.SaldoAtual;
                }
            }
        }

        private void removeContasSemSaldo()
        {
            var detalhes = new List<BalanceteDTO.Detalhe>();

            foreach (var detalhe in balancete.Detalhes)
            {
                // A row is dropped only when all four amounts are zero; a row with a nonzero
                // opening balance stays even if nothing moved in the period.
                if (detalhe.SaldoInicial == decimal.Zero && detalhe.Creditos == decimal.Zero &&
                    detalhe.Debitos == decimal.Zero && detalhe.SaldoAtual == decimal.Zero)
                    continue;

                detalhes.Add(detalhe);
            }

            balancete.Detalhes = detalhes;
        }

        private void removeContasDeGrauSuperior()
        {
            // The level record is read by the filter's id, and its degree is the deepest account
            // level kept in the result.
            var grau = new GrauDeContaContabilRepository().ConsultaGrau(filtro.IdGrau).Grau;

            balancete.Detalhes = balancete.Detalhes.Where(d => d.Grau <= grau).ToList();
        }

        private void calculaDetalhe(BalanceteDTO.Detalhe detalhe)
        {
            // Children are found by scanning the whole list, and each child is fully computed
            // before its amounts are added to the parent.
            var filhos = balancete.Detalhes.Where(d => d.IdContaMae == detalhe.IdConta).ToList();

            foreach (var filho in filhos)
            {
                calculaDetalhe(filho);

                detalhe.SaldoInicial += filho.SaldoInicial;
                detalhe.Debitos += filho.Debitos;
                detalhe.Creditos += filho.Creditos;
                detalhe.SaldoAtual += filho.SaldoAtual;
            }

            // The final balance is opening minus debits plus credits over the aggregated figures,
            // replacing the value summed into it above. Example: opening 100, debits 30, credits
            // 50 gives 120.
            detalhe.SaldoAtual = detalhe.SaldoInicial - detalhe.Debitos + detalhe.Creditos;
        }

        /// <summary>
        /// Net opening amount of one account, credits positive.
        /// </summary>
        private class Saldo
        {
            public int IdContaContabil { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Debit and credit totals of one account for the period, summed separately.
        /// </summary>
        private class Movimento
        {
            public int IdContaContabil { get; set; }
            public decimal ValorDebitos { get; set; }
            public decimal ValorCreditos { get; set; }
        }
    }
}

/*
 * Builds two views of supplier advance accounts. ListaAdiantamentos takes the account rows from
 * recuperaContas and overlays balances and dates that recuperaSaldos computes in the database up
 * to a reference date. ListaSaldos instead joins a movement view with advance accounts and groups
 * it in memory. It then adds one balance DTO for every account returned by
 * ContaDeAdiantamentoReader.
 */
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Reader
{
    public partial class AdiantamentosAFornecedoresReader : BasicReader
    {
        readonly IRepositorio repositorio = new Repositorio();

        public AdiantamentosAFornecedoresDTO ListaAdiantamentos(FiltroDeAdiantamentosAFornecedoresDTO filtro)
        {
            var fornecedores = recuperaContas().ToList();
            // Keys are the grouped account ids, so each key is unique and ToDictionary cannot hit
            // a duplicate.
            var saldos = recuperaSaldos(filtro).ToDictionary(s => s.IdConta);

            foreach (var f in fornecedores)
            {
                // Accounts with no advances up to the reference date keep the values
                // recuperaContas gave them.
                if (!saldos.ContainsKey(f.IdContaAdiantamento)) continue;
                var saldo = saldos[f.IdContaAdiantamento];
                f.DataDaUltimaBaixa = saldo.DataDaUltimaBaixa;
                f.DataDoUltimoAdiantamento = saldo.DataDoUltimoMovimento;
                f.Saldo = saldo.Valor;
            }

            // Filtering runs after the balances are copied, so it sees the computed Saldo.
            if (filtro.IsOmitirFornecedoresSemSaldo)
                fornecedores = fornecedores.Where(c => c.Saldo != 0).ToList();

            var result = new AdiantamentosAFornecedoresDTO
            {
                Itens = fornecedores
            };

            // Normalization runs on the already filtered list.
            result.Normaliza();

            return result;
        }

        private class Saldo
        {
            public int IdConta { get; set;}
            public DateTime DataDoUltimoMovimento { get; set;}
            public DateTime? DataDaUltimaBaixa { get; set;}
            public decimal Valor { get; set;}
        }

        /// <summary>
        /// Returns an unexecuted query, so the grouping and sums run in the database when the
        /// caller enumerates it.
        /// </summary>
        private IQueryable<Saldo> recuperaSaldos(FiltroDeAdiantamentosAFornecedoresDTO filtro)
        {
            var grupos = Db.GetTable<Adiantamento>()
                .Where(adiantamento => adiantamento.Data <= filtro.DataDeReferencia)
                .GroupBy(adiantamento => adiantamento.IdContaDeAdiantamento);

            var result = from grupo in grupos
                         select new Saldo
                         {
                             IdConta = grupo.Key,
                             DataDoUltimoMovimento = grupo.Max(a => a.Data),
                             DataDaUltimaBaixa = grupo.Where(a => a.Tipo == "Baixa").Max(a => a.Data),
                             Valor = grupo.Sum(a => a.Natureza == "CREDITO" ? a.Valor : -a.Valor)
                         };

            return result;
        }

        public List<SaldoDeAdiantamentoDTO> ListaSaldos()
        {
            Table<MovimentoDeAdiantamentoDBView> movimento = Db.GetTable<MovimentoDeAdiantamentoDBView>();
            IQueryable<ContaDeAdiantamentoEntity> conta = Db.ContasDeAdiantamento;

            // The join keeps only movements whose account exists in ContasDeAdiantamento, and it
            // returns just the movement side.
            var saidaMovimento = movimento
                                    .Join(conta, 
                                         m => m.IdContaDeAdiantamento, 
                                         c => c.Id, (m, c) => new { movimento = m, conta = c})
                                    .OrderBy(no => no.movimento.IdContaDeAdiantamento)
                                    .Select(no => no.movimento);

            // ToLookup executes the query once and groups the movements by account in memory.
            var lookupMovimento = saidaMovimento.ToLookup(m => m.IdContaDeAdiantamento);

            var contas = new ContaDeAdiantamentoReader().ListaContas();

            var result = new List<SaldoDeAdiantamentoDTO>();

            foreach(var ca in contas)
            {
                var dto = new SaldoDeAdiantamentoDTO
                {
                    IdContaAdiantamento = ca.Id,
                    NomeDaConta = ca.Nome,
                    CaptionDaContaContabil = ca.Classificacao + " - " + ca.Nome,
                    IdEmpresa = ca.IdEmpresa,
                    IdClienteFornecedor = ca.IdTitular ?? 0,
                    NomeDaEmpresa = ca.NomeDaEmpresa,
                    Situacao = ca.Situacao
                };

                // The DTO is added before the movement check, so accounts without movements still
                // appear with default Saldo and date.
                result.Add(dto);

                if(!lookupMovimento.Contains(ca.Id))
                {
                    continue;
                }

                var movimentosDaConta = lookupMovimento[ca.Id];
                // Only movements with debits above zero count toward the last advance date. If
                // there are none, the date stays null.
                var movimentosDaContaComSaldo = movimentosDaConta.Where(m => m.ValorDebitos > 0);

                // The balance sums ValorLiquido over all of the account's movements, not only
                // those with debits.
                dto.Saldo = movimentosDaConta.Select(m => m.ValorLiquido).Sum();
                dto.DataDoUltimoAdiantamento = !movimentosDaContaComSaldo.Any()? (DateTime?)null :
                                                    movimentosDaContaComSaldo.Select(a => a.Data).Max();
            }
            return result;
        }
    }
}

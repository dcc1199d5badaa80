/*
 * Builds an account balance sheet for an agricultural year. All accounting accounts are loaded in
 * classification order, opening balances and period movements are attached per account, and totals
 * are rolled up from child accounts into their parents. Accounts without any values can then be
 * dropped, along with those deeper than the requested level. Finally the signs are flipped for
 * debit-nature accounts. The filter and the result DTO are kept in fields that the private steps
 * share, so the steps have to run in the order Consulta calls them.
 */
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Context;
using Domain.ContabilidadeGerencial;

namespace DataAccess.Reader
{
    public partial class BalancetePorAnoAgricolaReader : BasicReader
    {
        /// <summary>
        /// Reused by each call, so a second Consulta overwrites Detalhes in the object returned
        /// earlier.
        /// </summary>
        private readonly BalancetePorAnoAgricolaDTO balancete = new BalancetePorAnoAgricolaDTO();

        private readonly Repositorio repositorio = new Repositorio();

        private FiltroDoBalancetePorAnoAgricolaDTO filtro;

        /// <summary>
        /// Cached on first read of AnoAgricola and never reset, so it keeps the year loaded for the
        /// first filter.
        /// </summary>
        private AnoAgricolaBO anoAgricola;

        private class Saldo
        {
            public int IdContaContabil { get; set; }
            public decimal Valor { get; set; }
        }

        private class Movimento
        {
            public int IdContaContabil { get; set; }
            public decimal ValorDebitos { get; set; }
            public decimal ValorCreditos { get; set; }
        }

        /// <summary>
        /// One detail row per account, ordered by Classificacao, with every amount still at its
        /// default until the later steps fill it.
        /// </summary>
        private IQueryable<BalancetePorAnoAgricolaDTO.Detalhe> QueryDetalhes
        {
            get
            {
                return Db.GetTable<ContaContabilEntity>().OrderBy(conta => conta.Classificacao).Select(conta => new BalancetePorAnoAgricolaDTO.Detalhe
                {
                    CodigoReduzidoConta = conta.CodigoReduzido,
                    ClassificacaoConta = conta.Classificacao,
                    Grau = conta.Grau,
                    IdContaMae = conta.IdContaMae,
                    Natureza = conta.Natureza,
                    IdConta = conta.Id,
                    NomeConta = conta.Nome
                });
            }
        }

        private AnoAgricolaBO AnoAgricola
        {
            get
            {
                if (anoAgricola != null)
                    return anoAgricola;

                anoAgricola = repositorio.AnosAgricolas.ConsultaAno(filtro.IdAnoAgricola);

                return anoAgricola;
            }
        }

        /// <summary>
        /// Totals must be rolled up before levels are removed, so that higher-level accounts keep
        /// the amounts of the deeper ones being dropped.
        /// </summary>
        public BalancetePorAnoAgricolaDTO Consulta(FiltroDoBalancetePorAnoAgricolaDTO filtro)
        {
            this.filtro = filtro;

            balancete.Detalhes = QueryDetalhes.ToList();

            carregaSaldosIniciais(recuperaSaldosIniciais());
            carregaMovimentos(recuperaMovimentos());
            calculaBalancete();
            if (!filtro.IncluirContasSemSaldo)
                removeContasSemSaldo();

            removeContasDeGrauSuperior();

            inverteSinal();

            return balancete;
        }

        private List<string> gruposDoDRE(string criterioDeApuracaoDoResultado)
        {
            List<string> grupos = new List<string>();

            grupos.Add("DEDUÇÕES DA RECEITA BRUTA");
            grupos.Add("DESPESAS");
            grupos.Add("DESPESAS NÃO OPERACIONAIS");
            grupos.Add("NÃO SE APLICA");
            grupos.Add("RECEITA BRUTA");
            grupos.Add("RECEITAS NÃO OPERACIONAIS");

            if (criterioDeApuracaoDoResultado == "Custos de Produção")
                grupos.Add("CUSTOS");

            if (criterioDeApuracaoDoResultado == "Custos dos Produtos Vendidos")
                grupos.Add("CUSTOS DOS PRODUTOS VENDIDOS");

            return grupos;
        }

        private void carregaSaldosIniciais(IQueryable<Saldo> querySaldos)
        {
            // ToDictionary throws on a duplicate IdContaContabil. Accounts without a saldo keep
            // their default opening balance.
            Dictionary<int, Saldo> saldos = querySaldos.ToDictionary(s => s.IdContaContabil);

            foreach (var c in balancete.Detalhes)
            {
                if (!saldos.ContainsKey(c.IdConta))
                    continue;

                c.SaldoInicial = saldos[c.IdConta].Valor;
            }
        }

        private void carregaMovimentos(IQueryable<Movimento> queryMovimentos)
        {
            // One movement row is expected per account; a repeated id throws, and accounts with no
            // movement keep zero debits and credits.
            Dictionary<int, Movimento> movimentos = queryMovimentos.ToDictionary(m => m.IdContaContabil);

            foreach (var c in balancete.Detalhes)
            {
                if (!movimentos.ContainsKey(c.IdConta))
                    continue;

                Movimento movimento = movimentos[c.IdConta];

                c.Debitos = movimento.ValorDebitos;
                c.Creditos = movimento.ValorCreditos;
            }
        }

        private void calculaBalancete()
        {
            // Recursion starts only from root accounts, those with no IdContaMae; calculaDetalhe
            // reaches every descendant from them.
            List<BalancetePorAnoAgricolaDTO.Detalhe> contas = balancete.Detalhes.Where(d => !d.IdContaMae.HasValue).ToList();
            foreach(var conta in contas)
            {
                calculaDetalhe(conta);
            }
        }

        private void inverteSinal()
        {
            // Only opening and current balances are negated, not debits or credits. For example, a
            // DEVEDORA account with SaldoAtual -120 shows 120.
            foreach (var conta in balancete.Detalhes)
                if(conta.Natureza == "DEVEDORA")
                {
                    conta.SaldoInicial = -conta.SaldoInicial;
                    conta.SaldoAtual = -conta.SaldoAtual;
                }
        }

        private void removeContasSemSaldo()
        {
            List<BalancetePorAnoAgricolaDTO.Detalhe> detalhes = new List<BalancetePorAnoAgricolaDTO.Detalhe>();
            foreach(var c in balancete.Detalhes)
            {
                // An account is kept if any of its four amounts is nonzero.
                if (c.SaldoInicial == 0 && c.Creditos == 0 && c.Debitos == 0 && c.SaldoAtual == 0)
                    continue;

                detalhes.Add(c);
            }
            balancete.Detalhes = detalhes;
        }

        private void removeContasDeGrauSuperior()
        {
            // Keeps accounts at or above the chosen depth. With grau 3, accounts of grau 1, 2 and
            // 3 remain.
            int grau = new GrauDeContaContabilRepository().ConsultaGrau(filtro.IdGrau).Grau;
            balancete.Detalhes = balancete.Detalhes.Where(d => d.Grau <= grau).ToList();
        }

        private void calculaDetalhe(BalancetePorAnoAgricolaDTO.Detalhe detalhe)
        {
            // Children are computed first, so their totals are final before being added to the
            // parent.
            List<BalancetePorAnoAgricolaDTO.Detalhe> detalhes = balancete.Detalhes.Where(d => d.IdContaMae == detalhe.IdConta).ToList();
            foreach (var d in detalhes)
            {
                calculaDetalhe(d);

                detalhe.SaldoInicial += d.SaldoInicial;
                detalhe.Debitos += d.Debitos;
                detalhe.Creditos += d.Creditos;
                detalhe.SaldoAtual += d.SaldoAtual;
            }

            // The current balance is opening minus debits plus credits. Children A (60, 10, 0) and
            // B (40, 20, 50) sum to 100, 30 and 50, so the parent's SaldoAtual is 100 - 30 + 50 =
            // 120.
            detalhe.SaldoAtual = detalhe.SaldoInicial - detalhe.Debitos + detalhe.Creditos;
        }
    }
}

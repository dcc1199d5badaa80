/*
 * Builds an IRPF ledger (livro razão) for one or more companies over a date range, one ledger per
 * account. MontaLivroRazao first fills the opening and closing terms and the header, then loads
 * the accounts, the initial balances, the movement accumulated between the balance date and the
 * start date, and the entries inside the range. carregaRazoes turns these into ledgers whose first
 * row is SALDO INICIAL. calculaSaldoFinal then appends a SALDO FINAL total, and
 * calculaSaldosDosDetalhes fills the running balance of every row in between. All balances are
 * debit minus credit, and the three steps must run in this order.
 */
using DataAccess.Entity;
using DataAccess.Context;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.IRPF;
using Domain.ContabilidadeGerencial;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;

namespace DataAccess.Reader
{
    public class LivroRazaoIRPFReader : BasicReader
    {
        /// <summary>
        /// Shared by the term and header builders; each of them lists the selected companies again
        /// and passes them to Associa before reading their fields.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();

        public LivroRazaoIRPFDTO MontaLivroRazao(FiltroDoLivroRazaoIRPFDTO filtro)
        {
            // Raised because the queries below group and sum every entry of the selected
            // companies.
            Db.CommandTimeout = 300;

            var livroRazao = new LivroRazaoIRPFDTO();
            livroRazao.IncluirTermosDeAberturaEEncerramento = filtro.IncluirTermosDeAberturaEEncerramento;
            livroRazao.TermoDeAbertura = this.montaTermoDeAbertura(filtro);
            livroRazao.TermoDeEncerramento = this.montaTermoDeEncerramento(filtro);
            livroRazao.Cabecalho = this.montaCabecalho(filtro);

            var maiorGrau = new ContaIRPFRepository().ConsultaMaiorGrau();
            // Only the query is built here; it runs when carregaRazoes enumerates it, and its
            // Classificacao ordering sets the order of the ledgers.
            var contas = this.recuperaContas(maiorGrau, filtro).AsEnumerable();

            var saldosPorEmpresa = new SaldoInicialIRPFRepository().ListaSaldos(filtro.IdsEmpresas);

            // All companies must share one balance date, because a single date bounds the
            // accumulated-movement window for every company.
            var empresasComSaldosDiferentes = saldosPorEmpresa.Select(s => s.DataDeReferencia).Distinct().Count() > 1;
            if (saldosPorEmpresa.Any() && empresasComSaldosDiferentes) throw new Exception("Empresas com saldos iniciais em datas diferentes!");

            // With no initial balances the report start date is used, so the window in
            // recuperaMovimentoAcumuladoAnterior (after this date and before the start date) is
            // empty and SALDO INICIAL comes only from entries.
            var dataDoSaldoInicial = saldosPorEmpresa.Any() ? saldosPorEmpresa.First().DataDeReferencia : filtro.DataInicial;

            var menorDataConsiderandoOSaldoInicial = dataDoSaldoInicial;

            // A start date equal to the balance date is allowed; only earlier dates are rejected,
            // since entries before the balance date are never added.
            if (filtro.DataInicial < menorDataConsiderandoOSaldoInicial)
            {
                throw new Exception($"Data inicial inferior à data de implantação dos saldos ({menorDataConsiderandoOSaldoInicial:dd/MM/yyyy})");
            }

            var saldosPorConta = this.consolidaSaldosPorContaContabil(saldosPorEmpresa);
            // Grouping by account in the query keeps the keys unique, so ToDictionary cannot meet
            // a duplicate key here.
            var movimentoAcumuladoAnterior = this.recuperaMovimentoAcumuladoAnterior(filtro, dataDoSaldoInicial).ToDictionary(p => p.IdConta);
            // A lookup returns an empty sequence for an account with no entries, which
            // carregaRazoes relies on instead of checking for the key.
            var lancamentos = this.recuperaPartidas(filtro).ToLookup(p => p.IdConta);

            this.carregaRazoes(livroRazao, filtro, contas, saldosPorConta, movimentoAcumuladoAnterior, lancamentos);
            this.calculaSaldoFinal(livroRazao);
            this.calculaSaldosDosDetalhes(livroRazao);

            return livroRazao;
        }

        /// <summary>
        /// Returns null when more than one company is selected or when no template is found;
        /// otherwise it fills the template placeholders for the single company.
        /// </summary>
        private string montaTermoDeAbertura(FiltroDoLivroRazaoIRPFDTO filtro)
        {
            var empresas = repositorio.Empresas.ListaEmpresasDistintas(filtro.IdsEmpresas);
            repositorio.Associa(empresas);

            if (empresas.Count > 1) return null;

            var modeloParaCarregar = new ModeloDeDocumentoRepository().ConsultaModelo("TERMO DE ABERTURA RAZÃO IRPF", "TERMO DE ABERTURA RAZÃO IRPF");

            if (modeloParaCarregar == null) return null;

            var empresa = empresas.First();

            // Rejects only the case where the template asks for the address and the company has
            // none; when the placeholder is absent, a missing address is harmless.
            if (modeloParaCarregar.Texto.Contains("[Endereço do Contribuinte]") && empresa.EnderecoDaSede == null)
                throw new Exception("Endereço do domicílio (sede) do contribuinte não consta no cadastro!");

            var termoDeAbertura = modeloParaCarregar.Texto;
            termoDeAbertura = termoDeAbertura.Replace("[CPF do Contribuinte]", empresa.CnpjCpf);
            termoDeAbertura = termoDeAbertura.Replace("[Data de Emissão Por Extenso]", DateTime.Today.ToStringWithMonthName());
            termoDeAbertura = termoDeAbertura.Replace("[Endereço do Contribuinte]", empresa.EnderecoDaSede?.EnderecoComMunicipioEEstado);
            termoDeAbertura = termoDeAbertura.Replace("[Nome do Contribuinte]", empresa.RazaoSocial);
            termoDeAbertura = termoDeAbertura.Replace("[Periodo]", new PeriodoDTO(filtro.DataInicial, filtro.DataFinal).Descricao);

            return termoDeAbertura;
        }

        /// <summary>
        /// Same steps as montaTermoDeAbertura, but it loads the closing template; the local
        /// variable keeps the name termoDeAbertura although it holds the closing text.
        /// </summary>
        private string montaTermoDeEncerramento(FiltroDoLivroRazaoIRPFDTO filtro)
        {
            var empresas = repositorio.Empresas.ListaEmpresasDistintas(filtro.IdsEmpresas);
            repositorio.Associa(empresas);

            if (empresas.Count > 1) return null;

            var modeloParaCarregar = new ModeloDeDocumentoRepository().ConsultaModelo("TERMO DE ENCERRAMENTO RAZÃO IRPF", "TERMO DE ENCERRAMENTO RAZÃO IRPF");

            if (modeloParaCarregar == null) return null;

            var empresa = empresas.First();

            if (modeloParaCarregar.Texto.Contains("[Endereço do Contribuinte]") && empresa.EnderecoDaSede == null)
                throw new Exception("Endereço do domicílio (sede) do contribuinte não consta no cadastro!");

            var termoDeAbertura = modeloParaCarregar.Texto;
            termoDeAbertura = termoDeAbertura.Replace("[CPF do Contribuinte]", empresa.CnpjCpf);
            termoDeAbertura = termoDeAbertura.Replace("[Data de Emissão Por Extenso]", DateTime.Today.ToStringWithMonthName());
            termoDeAbertura = termoDeAbertura.Replace("[Endereço do Contribuinte]", empresa.EnderecoDaSede?.EnderecoComMunicipioEEstado);
            termoDeAbertura = termoDeAbertura.Replace("[Nome do Contribuinte]", empresa.RazaoSocial);
            termoDeAbertura = termoDeAbertura.Replace("[Periodo]", new PeriodoDTO(filtro.DataInicial, filtro.DataFinal).Descricao);

            return termoDeAbertura;
        }

        private LivroRazaoIRPFDTO.CabecalhoClass montaCabecalho(FiltroDoLivroRazaoIRPFDTO filtro)
        {
            var cabecalho = new LivroRazaoIRPFDTO.CabecalhoClass();

            var empresas = repositorio.Empresas.ListaEmpresasDistintas(filtro.IdsEmpresas).ToList();
            repositorio.Associa(empresas);

            // Up to three companies are joined as "CnpjCpf - RazaoSocial" with commas; with four
            // or more, only the first is shown, followed by " e outros".
            if (empresas.Count <= 3)
            {
                var nomeDasEmpresas = empresas.Select(e => e.CnpjCpf + " - " + e.RazaoSocial).ToList();
                cabecalho.NomeDaEmpresa = nomeDasEmpresas.FromList(", ");
            }
            else
            {
                var nomeDasEmpresas = empresas.Select(e => e.CnpjCpf + " - " + e.RazaoSocial).FirstOrDefault();
                cabecalho.NomeDaEmpresa = nomeDasEmpresas + " e outros";
            }

            var contas = new ContaIRPFRepository().ListaContas(filtro.IdsContas).ToList();
            // The branches use the count of requested ids, not of accounts found, so an empty
            // filter always reads "Todas".
            if (filtro.IdsContas.Count == 0) cabecalho.NomeDaConta = "Todas";
            else if (filtro.IdsContas.Count <= 3)
            {
                var nomeDasContas = contas.Select(c => c.Nome).ToList();
                cabecalho.NomeDaConta = nomeDasContas.FromList(", ");
            }
            else
            {
                var nomeDasContas = contas.Select(c => c.Nome).FirstOrDefault();
                cabecalho.NomeDaConta = nomeDasContas + " e outras";
            }

            cabecalho.DataInicial = filtro.DataInicial;
            cabecalho.DataFinal = filtro.DataFinal;

            return cabecalho;
        }

        /// <summary>
        /// An empty IdsContas list selects every account of the given Grau; otherwise only the
        /// listed ids whose Grau matches are kept.
        /// </summary>
        private IQueryable<LivroRazaoIRPFDTO.Conta> recuperaContas(int grau, FiltroDoLivroRazaoIRPFDTO filtro)
        {
            var dt = Db.GetTable<ContaIRPFEntity>()
                .Where(conta => conta.Grau == grau && (!filtro.IdsContas.Any() || filtro.IdsContas.Contains(conta.Id)))
                .OrderBy(conta => conta.Classificacao)
                .Select(conta => new LivroRazaoIRPFDTO.Conta
                {
                    Classificacao = conta.Classificacao,
                    CodigoReduzido = conta.CodigoReduzido,
                    Id = conta.Id,
                    Nome = conta.Nome,
                    Natureza = conta.Natureza,
                });
            return dt;
        }

        /// <summary>
        /// Flattens every company's SaldosSemHierarquia and sums them per account, treating null
        /// values as zero. For example, if company A has debit 100 on account 10 and company B has
        /// credit 30 on it, the result for account 10 is debit 100 and credit 30, which is a net
        /// 70.
        /// </summary>
        private Dictionary<int, Saldo> consolidaSaldosPorContaContabil(List<SaldosIniciaisIRPFContainerDTO> saldosPorEmpresa)
        {
            var consolidacao = new List<SaldosIniciaisIRPFContainerDTO.Saldo>();
            foreach (var container in saldosPorEmpresa)
            {
                consolidacao.AddRange(container.SaldosSemHierarquia);
            }
            var saldosPorConta = from saldo in consolidacao
                                 group saldo by saldo.IdConta into grupo
                                 select new Saldo
                                 {
                                     IdConta = grupo.Key,
                                     ValorDebito = grupo.Sum(s => s.ValorDebito.GetValueOrDefault()),
                                     ValorCredito = grupo.Sum(s => s.ValorCredito.GetValueOrDefault())
                                 };

            Dictionary<int, Saldo> dicionario = saldosPorConta.ToDictionary(s => s.IdConta);
            return dicionario;
        }

        /// <summary>
        /// Sums the entries dated strictly after the balance date and strictly before the report
        /// start. For example, with balances on 31/12 and a start on 01/03, it covers entries from
        /// January and February.
        /// </summary>
        private IQueryable<MovimentoAcumulado> recuperaMovimentoAcumuladoAnterior(FiltroDoLivroRazaoIRPFDTO filtro, DateTime dataDoSaldoInicial)
        {
            var dt = from lancamento in Db.GetTable<LancamentoIRPFEntity>()
                     join partida in Db.GetTable<PartidaIRPFEntity>() on lancamento.Id equals partida.IdLancamento
                     where filtro.IdsEmpresas.Contains(lancamento.IdEmpresa)
                     && lancamento.DataReferencia < filtro.DataInicial
                        //excluimos o anterior ao saldo inicial. Isso impede que em caso de relatório igual ao de implatação dos saldos não dê saldo zero
                        //e pela regra de montagem a primeira entrada seja ignorada, ficando sem o SALDO INICIAL
                     && lancamento.DataReferencia > dataDoSaldoInicial
                     && (!filtro.IdsContas.Any() || filtro.IdsContas.Contains(partida.IdContaIRPF))
                     group partida by partida.IdContaIRPF into grupo

                     select new MovimentoAcumulado()
                     {
                         IdConta = grupo.Key,
                         ValorDebito = grupo.Sum(p => p.Natureza == "DEBITO" ? p.Valor : 0),
                         ValorCredito = grupo.Sum(p => p.Natureza == "CREDITO" ? p.Valor : 0)
                     };

            return dt;
        }

        private IQueryable<LivroRazaoIRPFDTO.Partida> recuperaPartidas(FiltroDoLivroRazaoIRPFDTO filtro)
        {
            // Both ends of the range are inclusive. Each row fills only the side matching its
            // Natureza and leaves the other null, which the nullable sums in calculaSaldoFinal
            // skip.
            var dt = from lancamento in Db.GetTable<LancamentoIRPFEntity>()
                     join partida in Db.GetTable<PartidaIRPFEntity>() on lancamento.Id equals partida.IdLancamento
                     where filtro.IdsEmpresas.Contains(lancamento.IdEmpresa)
                     && lancamento.DataReferencia >= filtro.DataInicial && lancamento.DataReferencia <= filtro.DataFinal
                     && (!filtro.IdsContas.Any() || filtro.IdsContas.Contains(partida.IdContaIRPF))

                     select new LivroRazaoIRPFDTO.Partida()
                     {
                         Data = lancamento.DataReferencia,
                         IdConta = partida.IdContaIRPF,
                         IdLancamento = partida.IdLancamento,
                         IdLancamentoBaixa = lancamento.IdOrigem,
                         IdPartida = partida.Id,
                         Historico = lancamento.Historico + " " + (partida.Historico ?? " "),
                         ValorCredito = partida.Natureza == "CREDITO" ? (decimal?)partida.Valor : null,
                         ValorDebito = partida.Natureza == "DEBITO" ? (decimal?)partida.Valor : null,
                     };

            return dt;
        }

        /// <summary>
        /// Builds the ledgers in account order, pairing each account with its consolidated balance,
        /// its accumulated movement and its entries by account id.
        /// </summary>
        private void carregaRazoes(LivroRazaoIRPFDTO livroRazao, FiltroDoLivroRazaoIRPFDTO filtro, IEnumerable<LivroRazaoIRPFDTO.Conta> contas, IDictionary<int, Saldo> saldos, IDictionary<int, MovimentoAcumulado> movimentoAcumuladoAnterior, ILookup<int, LivroRazaoIRPFDTO.Partida> lancamentos)
        {
            livroRazao.Razoes = new List<LivroRazaoIRPFDTO.Razao>();

            foreach (var conta in contas)
            {
                var saldo = saldos.ContainsKey(conta.Id) ? saldos[conta.Id] : null;
                var movimentoAcumulado = movimentoAcumuladoAnterior.ContainsKey(conta.Id) ? movimentoAcumuladoAnterior[conta.Id] : null;

                // Entries are sorted by date here because the query itself imposes no order.
                var partidas = lancamentos[conta.Id].OrderBy(l => l.Data).ToList();

                // Accounts with no balance, no earlier movement and no entries in the range are
                // skipped before any row is built.
                if (saldo == null && movimentoAcumulado == null && !partidas.Any()) continue;

                var razao = new LivroRazaoIRPFDTO.Razao();
                razao.Conta = conta;
                razao.Partidas = new List<LivroRazaoIRPFDTO.Partida>();

                var saldoInicial = new LivroRazaoIRPFDTO.Partida();
                razao.Partidas.Add(saldoInicial);
                saldoInicial.Data = filtro.DataInicial;
                saldoInicial.Historico = "SALDO INICIAL";
                // Opening balance = (initial debit − credit) + (accumulated debit − credit). For
                // example, an initial net of 70 plus earlier debits of 20 and credits of 5 gives
                // 85.
                saldoInicial.ValorSaldo = (saldo == null ? 0 : (saldo.ValorDebito - saldo.ValorCredito)) + (movimentoAcumulado == null ? 0 : (movimentoAcumulado.ValorDebito - movimentoAcumulado.ValorCredito));

                if (partidas.Any()) razao.Partidas.AddRange(partidas);

                // A ledger is dropped when SaldoInicial is zero and the opening row is its only
                // row. An account with an initial debit of 50 and credit of 50 and no entries
                // therefore does not appear.
                if (razao.SaldoInicial.ValorSaldo == 0 && razao.Partidas.Count == 1) continue;

                livroRazao.Razoes.Add(razao);
            }
        }

        /// <summary>
        /// Appends the SALDO FINAL row, whose debit and credit totals sum every row. The opening
        /// row has null sides and the new row starts at zero, so neither changes the totals. For
        /// example, an opening of 70 with debits of 20 and credits of 50 ends at 40.
        /// </summary>
        private void calculaSaldoFinal(LivroRazaoIRPFDTO livroRazao)
        {
            foreach (var razao in livroRazao.Razoes)
            {
                razao.Partidas.Add(new LivroRazaoIRPFDTO.Partida { Historico = "SALDO FINAL", ValorDebito = (decimal?)0, ValorCredito = (decimal?)0, ValorSaldo = (decimal?)0 });

                var saldoInicial = razao.Partidas.First();
                var totalizador = razao.Partidas.Last();
                totalizador.ValorDebito = razao.Partidas.Sum(c => c.ValorDebito);
                totalizador.ValorCredito = razao.Partidas.Sum(c => c.ValorCredito);
                totalizador.ValorSaldo = saldoInicial.ValorSaldo + totalizador.ValorDebito - totalizador.ValorCredito;

                razao.Partidas.Remove(totalizador);
                razao.Partidas.Add(totalizador);
            }
        }

        /// <summary>
        /// Must run after calculaSaldoFinal: the loop skips index 0 (the opening row, already set)
        /// and the last index, which it assumes is the total row.
        /// </summary>
        private void calculaSaldosDosDetalhes(LivroRazaoIRPFDTO livroRazao)
        {
            foreach (var razao in livroRazao.Razoes)
            {
                for (int index = 1; index < razao.Partidas.Count - 1; index++)
                {
                    var partidaAnterior = razao.Partidas[index - 1];
                    var partidaAtual = razao.Partidas[index];

                    // Running balance = previous balance + debit − credit, with null sides taken
                    // as zero. From an opening of 70, a debit of 20 gives 90, and a later credit
                    // of 50 gives 40, matching the final row.
                    partidaAtual.ValorSaldo = partidaAnterior.ValorSaldo + partidaAtual.ValorDebito.GetValueOrDefault() - partidaAtual.ValorCredito.GetValueOrDefault();
                }
            }
        }

        /// <summary>
        /// Holds one account's initial debit and credit summed across companies; it is created only
        /// inside the query in consolidaSaldosPorContaContabil.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        private class Saldo
        {
            public Int32 IdConta { get; set; }
            public Decimal ValorDebito { get; set; }
            public Decimal ValorCredito { get; set; }
        }

        /// <summary>
        /// Receives the per-account sums projected by the query in
        /// recuperaMovimentoAcumuladoAnterior, so it is created only through that projection.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        private class MovimentoAcumulado
        {
            public Int32 IdConta { get; set; }
            public Decimal ValorDebito { get; set; }
            public Decimal ValorCredito { get; set; }
        }
    }
}

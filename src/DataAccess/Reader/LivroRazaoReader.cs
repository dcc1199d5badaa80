/*
 * Builds a general ledger (livro razão) for a date range, a set of companies and an optional set
 * of accounts. ConsultaLivroRazao loads the permitted companies, the two document templates and
 * the selected accounts, and has the private Builder fill in the opening and closing terms and the
 * header. It then creates three deferred database queries: accounts of the greatest grau,
 * per-account totals before the period, and the entries inside the period. The Builder runs these
 * queries and turns them into one Razao per account: an opening-balance row, the entries by date,
 * and a closing row. The Builder keeps the LivroRazaoDTO as shared state across its calls, so the
 * calls must happen in the order ConsultaLivroRazao uses.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.interfaces;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;
using static DataTransfer.DTO.LivroRazaoDTO;

namespace DataAccess.Reader
{
    public class LivroRazaoReader : BasicReader
    {
        /// <summary>
        /// Repository used here only to resolve which of the requested companies the caller may
        /// see; the resulting list feeds the terms and the header.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Calls after the header depend on each other. The three recupera* methods only build
        /// queries, and CarregaLivro runs them. CalculaSaldoFinal must come before
        /// CalculaSaldosDosDetalhes, because the running-balance loop skips the last row and
        /// expects it to be the closing row already.
        /// </summary>
        public LivroRazaoDTO ConsultaLivroRazao(FiltroDoLivroRazaoDTO filtro)
        {
            // Raised because the entry queries run with no paging when CarregaLivro materializes
            // them with ToDictionary and ToLookup.
            this.Db.CommandTimeout = 300; //5 minutos
            var livroBuilder = new Builder();
            var empresas = repositorio.Empresas.ListaEmpresasPermitidas(filtro.IdsEmpresas);
            //Recupera os modelos
            ModeloDeDocumentoDTO modeloAbertura = new ModeloDeDocumentoRepository().ConsultaModelo("TERMO DE ABERTURA RAZÃO", "TERMO DE ABERTURA RAZÃO");
            ModeloDeDocumentoDTO modeloEncerramento = new ModeloDeDocumentoRepository().ConsultaModelo("TERMO DE ENCERRAMENTO RAZÃO", "TERMO DE ENCERRAMENTO RAZÃO");

            // Used only to label accounts in the header; the ledger body comes from recuperaContas
            // instead.
            var contas = new ContaContabilRepository().ListaContas(filtro.IdsContas).ToList();

            //Monta o cabeçalho do relatório
            livroBuilder.IncluirTermosDeAberturaEEncerramento = filtro.IncluirTermosDeAberturaEEncerramento;
            livroBuilder.MontaTermoDeAbertura(filtro.DataInicial, filtro.DataFinal, empresas, modeloAbertura);
            livroBuilder.MontaTermoDeEncerramento(filtro.DataInicial, filtro.DataFinal, empresas, modeloEncerramento);
            livroBuilder.MontaCabecalho(filtro.DataInicial, filtro.DataFinal, empresas, contas);

            //Recupera as contas
            int grau = new ContaContabilRepository().ConsultaMaiorGrau();
            // AsEnumerable keeps this deferred, so the account query runs when CarregaLivro's
            // foreach enumerates it.
            var contaEntities = recuperaContas(grau, filtro).AsEnumerable();
            var saldosIniciais = recuperaSaldosIniciais(filtro);
            var partidas = recuperaPartidas(filtro);

            //Processa o livro com os saldos iniciais e o detalhamento,
            //Calcula os saldos das partidas (debito, credito e acumulado)
            //Calcula os totais de debito, credito e o saldo final
            livroBuilder.CarregaLivro(filtro.DataInicial, contaEntities, saldosIniciais, partidas);
            livroBuilder.CalculaSaldoFinal();
            livroBuilder.CalculaSaldosDosDetalhes();
            //Retorna o Livro monstado
            return livroBuilder.Livro;
        }

        /// <summary>
        /// Selects accounts whose Grau equals the given value, which is the greatest one, ordered
        /// by Classificacao so ledgers appear in that order. An empty IdsContas means all accounts
        /// of that grau.
        /// </summary>
        private IQueryable<Conta> recuperaContas(int grau, FiltroDoLivroRazaoDTO filtro)
        {
            var queryContas = from conta in this.Db.GetTable<ContaContabilEntity>()
                              where conta.Grau == grau
                              && (!filtro.IdsContas.Any() || filtro.IdsContas.Contains(conta.Id))
                              orderby conta.Classificacao
                              select new Conta() { Classificacao = conta.Classificacao, CodigoReduzido = conta.CodigoReduzido, Id = conta.Id, Nome = conta.Nome, Natureza = conta.Natureza };
            return queryContas;
        }

        /// <summary>
        /// Sums every split dated strictly before DataInicial, per account, for the filtered
        /// companies. Natureza must be exactly "DEBITO" or "CREDITO" to count; any other value adds
        /// 0 to both sides. GroupBy makes IdConta unique, which lets CarregaLivro build a
        /// dictionary from it. Accounts of other grau values may appear here and are simply never
        /// looked up.
        /// </summary>
        private IQueryable<Saldo> recuperaSaldosIniciais(FiltroDoLivroRazaoDTO filtro)
        {
            var lancamentos = this.Db.GetTable<LancamentoContabilEntity>();
            var partidas = this.Db.GetTable<PartidaContabil>();
            var querySaldosIniciais = lancamentos.Join(partidas, lancamento => lancamento.Id, partida => partida.IdLancamento, (lancamento, partida) => new { lancamento, partida })
               .Where(g => filtro.IdsEmpresas.Contains(g.lancamento.IdEmpresa)
               //Busca com data anterior ao periodo:
               && (g.lancamento.DataReferencia < filtro.DataInicial)
               && (!filtro.IdsContas.Any() || filtro.IdsContas.Contains(g.partida.IdContaContabil)))
               .GroupBy(x => x.partida.IdContaContabil, g => g.partida).Select(grupo => new Saldo()
               {
                   IdConta = grupo.Key,
                   ValorDebito = grupo.Sum(p => p.Natureza == "DEBITO" ? p.Valor : 0),
                   ValorCredito = grupo.Sum(p => p.Natureza == "CREDITO" ? p.Valor : 0),
               });
            return querySaldosIniciais;
        }

        /// <summary>
        /// Returns one row per split with DataReferencia inside the inclusive range [DataInicial,
        /// DataFinal]. Exactly one of ValorDebito or ValorCredito is set by Natureza, and the other
        /// stays null. Historico joins the entry text and the split text with a space; a null split
        /// text becomes a blank.
        /// </summary>
        private IQueryable<Partida> recuperaPartidas(FiltroDoLivroRazaoDTO filtro)
        {
            var lancamentos = this.Db.GetTable<LancamentoContabilEntity>();
            var partidas = this.Db.GetTable<PartidaContabil>();
            var queryPartidas = lancamentos.Join(partidas, lancamento => lancamento.Id, partida => partida.IdLancamento, (lancamento, partida) => new { lancamento, partida })
                .Where(g => filtro.IdsEmpresas.Contains(g.lancamento.IdEmpresa)
                && g.lancamento.DataReferencia >= filtro.DataInicial && g.lancamento.DataReferencia <= filtro.DataFinal
                && (!filtro.IdsContas.Any() || filtro.IdsContas.Contains(g.partida.IdContaContabil)))
                .Select(
                x => new Partida()
                {
                    Data = x.lancamento.DataReferencia,
                    IdConta = x.partida.IdContaContabil,
                    IdLancamento = x.partida.IdLancamento,
                    IdLancamentoBaixa = x.lancamento.IdOrigem,
                    IdPartida = x.partida.Id,
                    Historico = x.lancamento.Historico + " " + (x.partida.Historico ?? " "),
                    ValorCredito = (x.partida.Natureza == "CREDITO" ? x.partida.Valor : (decimal?)null),
                    ValorDebito = (x.partida.Natureza == "DEBITO" ? x.partida.Valor : (decimal?)null)
                });

            return queryPartidas;
        }

        #region Auxiliares
        /// <summary>
        /// Pre-period debit and credit totals of one account, produced by recuperaSaldosIniciais.
        /// </summary>
        private class Saldo
        {
            public Int32 IdConta { get; set; }
            public decimal ValorDebito { get; set; }
            public decimal ValorCredito { get; set; }
        }

        /// <summary>
        /// Accumulates the LivroRazaoDTO across its methods; Livro is created once in the
        /// constructor, and every method mutates it in place.
        /// </summary>
        private class Builder
        {
            public LivroRazaoDTO Livro { get; }
            /// <summary>
            /// Write-only pass-through to the DTO flag; the Builder never reads it back.
            /// </summary>
            public bool IncluirTermosDeAberturaEEncerramento { set => this.Livro.IncluirTermosDeAberturaEEncerramento = value; }

            public Builder()
            {
                Livro = new LivroRazaoDTO();
                Livro.Cabecalho = new LivroRazaoDTO.CabecalhoClass();
                Livro.Razoes = new List<LivroRazaoDTO.Razao>();
            }

            /// <summary>
            /// Fills the term only when exactly one company is present and a template exists;
            /// otherwise TermoDeAbertura stays unset. Placeholders are replaced one after another,
            /// and the emission date is today, not a date from the filter. The guard throws before
            /// any replacement if the template asks for an address that the company lacks.
            /// </summary>
            public void MontaTermoDeAbertura(DateTime dataInicial, DateTime dataFinal, IEnumerable<EmpresaBO> empresas, ModeloDeDocumentoDTO modelo)
            {
                if (!empresas.Any() || empresas.Count() > 1) return;
                if (modelo == null) return;

                var empresaBO = empresas.First();

                if (modelo.Texto.Contains("[Endereço do Contribuinte]") && empresaBO.EnderecoDaSede == null) throw new Exception("Endereço do domicílio (sede) não consta no cadastro da empresa!");

                Livro.TermoDeAbertura = modelo.Texto;
                Livro.TermoDeAbertura = Livro.TermoDeAbertura.Replace("[CPF do Contribuinte]", empresaBO.CnpjCpf);
                Livro.TermoDeAbertura = Livro.TermoDeAbertura.Replace("[Data de Emissão Por Extenso]", DateTime.Today.ToStringWithMonthName());
                Livro.TermoDeAbertura = Livro.TermoDeAbertura.Replace("[Endereço do Contribuinte]", empresaBO.EnderecoDaSede?.EnderecoComMunicipioEEstado);
                Livro.TermoDeAbertura = Livro.TermoDeAbertura.Replace("[Nome do Contribuinte]", empresaBO.RazaoSocial);
                Livro.TermoDeAbertura = Livro.TermoDeAbertura.Replace("[Periodo]", new PeriodoDTO(dataInicial, dataFinal).Descricao);
            }

            /// <summary>
            /// Same rules as MontaTermoDeAbertura, applied to the closing template and written to
            /// TermoDeEncerramento.
            /// </summary>
            public void MontaTermoDeEncerramento(DateTime dataInicial, DateTime dataFinal, IEnumerable<EmpresaBO> empresas, ModeloDeDocumentoDTO modelo)
            {
                if (!empresas.Any() || empresas.Count() > 1) return;
                if (modelo == null) return;

                var empresaBO = empresas.First();

                if (modelo.Texto.Contains("[Endereço do Contribuinte]") && empresaBO.EnderecoDaSede == null) throw new Exception("Endereço do domicílio (sede) não consta no cadastro da empresa!");

                Livro.TermoDeEncerramento = modelo.Texto;
                Livro.TermoDeEncerramento = Livro.TermoDeEncerramento.Replace("[CPF do Contribuinte]", empresaBO.CnpjCpf);
                Livro.TermoDeEncerramento = Livro.TermoDeEncerramento.Replace("[Data de Emissão Por Extenso]", DateTime.Today.ToStringWithMonthName());
                Livro.TermoDeEncerramento = Livro.TermoDeEncerramento.Replace("[Endereço do Contribuinte]", empresaBO.EnderecoDaSede?.EnderecoComMunicipioEEstado);
                Livro.TermoDeEncerramento = Livro.TermoDeEncerramento.Replace("[Nome do Contribuinte]", empresaBO.RazaoSocial);
                Livro.TermoDeEncerramento = Livro.TermoDeEncerramento.Replace("[Periodo]", new PeriodoDTO(dataInicial, dataFinal).Descricao);
            }

            /// <summary>
            /// Labels of up to three companies or accounts are passed to MyString.FromList with ",
            /// ". With more, only the first label plus "e outros" or "e outras" is shown; for
            /// example, five accounts give "&lt;first name&gt; e outras". An empty company list
            /// falls into the first branch, while an empty account list yields "Todas".
            /// </summary>
            public void MontaCabecalho(DateTime dataInicial, DateTime dataFinal, IEnumerable<EmpresaBO> empresas, IEnumerable<ContaContabilBO> contas)
            {
                //Monta o nome das empresas
                if (empresas.Count() <= 3)
                {
                    List<string> listaEmpresas = empresas.Select(e => e.CnpjCpf + " - " + e.RazaoSocial).ToList();
                    Livro.Cabecalho.NomeDaEmpresa = MyString.FromList(listaEmpresas, ", ");
                }
                else //Se forem varias empresas apenas mostra o nome da primeira
                {
                    var empresa1 = empresas.Select(e => e.CnpjCpf + " - " + e.RazaoSocial).FirstOrDefault();
                    Livro.Cabecalho.NomeDaEmpresa = $"{empresa1} e outros";
                }

                //Monta os nomes das contas
                if (!contas.Any()) Livro.Cabecalho.NomeDaConta = "Todas";
                else if (contas.Count() <= 3)
                {
                    List<string> listaContas = contas.Select(c => c.Nome).ToList();
                    Livro.Cabecalho.NomeDaConta = MyString.FromList(listaContas, ", ");
                }
                else //Se forem varias contas apenas mostra o nome da primeira
                {
                    var conta1 = contas.First().Nome;
                    Livro.Cabecalho.NomeDaConta = $"{conta1} e outras";
                }

                Livro.Cabecalho.DataInicial = dataInicial;
                Livro.Cabecalho.DataFinal = dataFinal;
            }

            /// <summary>
            /// Runs both queries once. A Lookup returns an empty sequence for an account with no
            /// entries, so no key check is needed there, unlike the dictionary. Each kept account
            /// gets an opening row whose ValorSaldo is debit minus credit. For example, 500 debit
            /// and 200 credit before the period give 300, whatever the account's Natureza.
            /// </summary>
            public void CarregaLivro(DateTime dataInicial, IEnumerable<Conta> contas, IQueryable<Saldo> querySaldosIniciais, IQueryable<Partida> queryPartidas)
            {
                var saldos = querySaldosIniciais.ToDictionary(s => s.IdConta);
                //Transforma em um Lookup para poder usar varias vezes, para cada conta
                var lancamentos = queryPartidas.ToLookup(p => p.IdConta);

                //Monta o razao de cada conta, localizando
                //o saldo inicial e os lancamentos da conta
                foreach (var conta in contas)
                {
                    // Null means the account had no splits before DataInicial.
                    var saldoInicial = saldos.ContainsKey(conta.Id) ? saldos[conta.Id] : null;
                    // Entries are sorted by date only; OrderBy is stable, so same-day entries keep
                    // the order the query returned.
                    var detalheDoLancamento = lancamentos[conta.Id].OrderBy(l => l.Data).ToList();

                    //Se não existe saldo inicial e não temos partidas ignora essa conta:
                    if (saldoInicial == null && !detalheDoLancamento.Any()) continue;

                    var razao = new LivroRazaoDTO.Razao();
                    razao.Conta = conta;
                    razao.Partidas = new List<Partida>();

                    //Insere como primeiro item o saldo inicial
                    var saldoInicialPartida = new Partida();
                    // The opening row leaves ValorDebito and ValorCredito unset, so it adds
                    // nothing to the sums in CalculaSaldoFinal.
                    razao.Partidas.Add(saldoInicialPartida);
                    saldoInicialPartida.Data = dataInicial;
                    saldoInicialPartida.Historico = "SALDO INICIAL";
                    saldoInicialPartida.ValorSaldo = saldoInicial == null ? 0 : saldoInicial.ValorDebito - saldoInicial.ValorCredito;

                    //Insere os lancamentos:
                    if (detalheDoLancamento.Any())
                        razao.Partidas.AddRange(detalheDoLancamento);

                    //Se o saldo for 0 e não temos valores de partidas ignora essa conta:
                    if (razao.SaldoInicial.ValorSaldo == 0 && razao.Partidas.Count == 1) continue;

                    // An account with earlier activity netting to zero and no entries in the
                    // period was skipped just above, so only accounts with a non-zero opening
                    // balance or at least one entry reach here.
                    Livro.Razoes.Add(razao);
                }
            }

            /// <summary>
            /// Appends a closing row holding the period's total debits and credits; the Sum calls
            /// skip null values. Its ValorSaldo is opening + debits − credits. For example, opening
            /// 300, debits 100 and credits 50 give 350.
            /// </summary>
            public void CalculaSaldoFinal()
            {
                foreach (var razao in Livro.Razoes)
                {
                    //Adiciona o saldo final
                    razao.Partidas.Add(new Partida() { Historico = "SALDO FINAL", ValorDebito = 0, ValorCredito = 0, ValorSaldo = 0 });
                    var saldoInicial = razao.Partidas.First();
                    var saldoFinal = razao.Partidas.Last();
                    saldoFinal.ValorDebito = razao.Partidas.Sum(c => c.ValorDebito);
                    saldoFinal.ValorCredito = razao.Partidas.Sum(c => c.ValorCredito);
                    saldoFinal.ValorSaldo = saldoInicial.ValorSaldo + saldoFinal.ValorDebito - saldoFinal.ValorCredito;
                    //Move a partida do saldo para o final
                    razao.Partidas.Remove(saldoFinal);
                    razao.Partidas.Add(saldoFinal);
                }
            }

            /// <summary>
            /// Fills a running balance on each entry row, starting at index 1 after the opening
            /// row. The loop stops before the closing row, which must not be counted again. Null
            /// amounts count as 0. For example, with opening 300, a 100 debit gives 400 and a
            /// following 50 credit gives 350, matching the closing row.
            /// </summary>
            public void CalculaSaldosDosDetalhes()
            {
                foreach (var razao in Livro.Razoes)
                {
                    for (int i = 1; i < razao.Partidas.Count - 1; i++)
                    {
                        var saldoAnterior = razao.Partidas[i - 1];
                        var partidaAtual = razao.Partidas[i];

                        partidaAtual.ValorSaldo = saldoAnterior.ValorSaldo + partidaAtual.ValorDebito.GetValueOrDefault() - partidaAtual.ValorCredito.GetValueOrDefault();
                    }
                }
            }
        }
        #endregion
    }
}

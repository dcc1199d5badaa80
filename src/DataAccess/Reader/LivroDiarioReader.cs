/*
 * Assembles a general journal for the companies and period in a filter. ConsultaLivroDiario loads
 * the permitted companies and the opening and closing term templates. It then drives a private
 * Builder that owns the LivroDiarioDTO: the Builder fills the terms, which are produced for a
 * single company only, then the header, and last the per-day movements from the entries query
 * built by recuperaPartidas. Each day's group gets its entries ordered and its debit and credit
 * totals summed.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using Infra.TypeExtension;

namespace DataAccess.Reader
{
    public partial class LivroDiarioReader : BasicReader
    {
        public LivroDiarioDTO ConsultaLivroDiario(FiltroDoLivroDiarioDTO filtro)
        {
            // The System.Data.Linq command timeout is in seconds, allowing up to five minutes for
            // the journal queries.
            this.Db.CommandTimeout = 300;
            var builder = new Builder();

            // Only companies that ListaEmpresasPermitidas returns for the requested ids take part,
            // so terms and header reflect that filtered list.
            List<EmpresaBO> empresas = this.repositorio.Empresas.ListaEmpresasPermitidas(filtro.IdsEmpresas);
            ModeloDeDocumentoDTO termoAber = new ModeloDeDocumentoRepository().ConsultaModelo("TERMO DE ABERTURA DIÁRIO", "TERMO DE ABERTURA DIÁRIO");
            ModeloDeDocumentoDTO termoEncer = new ModeloDeDocumentoRepository().ConsultaModelo("TERMO DE ENCERRAMENTO DIÁRIO", "TERMO DE ENCERRAMENTO DIÁRIO");

            // The flag goes straight onto the DTO; the terms below are filled whether or not it is
            // set.
            builder.IncluirTermosDeAberturaEEncerramento = filtro.IncluirTermosDeAberturaEEncerramento;
            builder.MontaTermoDeAbertura(filtro.DataInicial, filtro.DataFinal, empresas,termoAber);
            builder.MontaTermoDeEncerramento(filtro.DataInicial, filtro.DataFinal, empresas,termoEncer);
            builder.MontaCabecalho(filtro.DataInicial, filtro.DataFinal, empresas);

            // Entries are loaded only when CarregaMovimentos enumerates this query, after the
            // terms and header are already built.
            IQueryable<LivroDiarioDTO.Partida> queryPartidas = recuperaPartidas(filtro);
            builder.CarregaMovimentos(queryPartidas);

            return builder.Livro;
        }
        /// <summary>
        /// Holds the LivroDiarioDTO under construction; each Monta/Carrega method writes one part
        /// of it, and Livro is returned once they have run.
        /// </summary>
        private class Builder
        {
            public LivroDiarioDTO Livro { get; }
            /// <summary>
            /// Write-only pass-through to the DTO, so the Builder keeps no copy of the flag.
            /// </summary>
            public bool IncluirTermosDeAberturaEEncerramento { set => this.Livro.IncluirTermosDeAberturaEEncerramento = value; }

            public Builder()
            {
                this.Livro = new LivroDiarioDTO();
                this.Livro.Cabecalho = new LivroDiarioDTO.CabecalhoClass();
                this.Livro.Movimentos = new List<LivroDiarioDTO.MovimentoDoDia>();
            }

            public void MontaTermoDeAbertura(System.DateTime dataInicial, System.DateTime dataFinal, List<EmpresaBO> empresas, ModeloDeDocumentoDTO modelo)
            {
                // With no companies or with more than one company the term stays unset, since the
                // placeholders describe a single taxpayer.
                if (!empresas.Any() || empresas.Count > 1) return;
                if (modelo == null) return;

                var empresa = empresas.First();

                // The address placeholder is checked first so an unresolvable address fails with a
                // message instead of producing an incomplete term.
                if (modelo.Texto.Contains("[Endereço do Contribuinte]") && empresa.EnderecoDaSede == null)
                    throw new System.Exception("Endereço do domicílio (sede) não consta no cadastro da empresa!");

                this.Livro.TermoDeAbertura = modelo.Texto;
                // Each Replace swaps every occurrence of one placeholder; the emission date is
                // today's date, not a date in the period.
                this.Livro.TermoDeAbertura = this.Livro.TermoDeAbertura.Replace("[CPF do Contribuinte]", empresa.CnpjCpf);
                this.Livro.TermoDeAbertura = this.Livro.TermoDeAbertura.Replace("[Data de Emissão Por Extenso]", System.DateTime.Today.ToStringWithMonthName());
                this.Livro.TermoDeAbertura = this.Livro.TermoDeAbertura.Replace("[Endereço do Contribuinte]", empresa.EnderecoDaSede?.EnderecoComMunicipioEEstado);
                this.Livro.TermoDeAbertura = this.Livro.TermoDeAbertura.Replace("[Nome do Contribuinte]", empresa.RazaoSocial);
                this.Livro.TermoDeAbertura = this.Livro.TermoDeAbertura.Replace("[Periodo]", new PeriodoDTO(dataInicial, dataFinal).Descricao);
            }
            public void MontaTermoDeEncerramento(System.DateTime dataInicial, System.DateTime dataFinal, List<EmpresaBO> empresas, ModeloDeDocumentoDTO modelo)
            {
                // The same single-company and template checks as the opening term apply here.
                if (!empresas.Any() || empresas.Count > 1) return;
                if (modelo == null) return;

                var empresa = empresas.First();

                if (modelo.Texto.Contains("[Endereço do Contribuinte]") && empresa.EnderecoDaSede == null)
                    throw new System.Exception("Endereço do domicílio (sede) não consta no cadastro da empresa!");

                this.Livro.TermoDeEncerramento = modelo.Texto;
                this.Livro.TermoDeEncerramento = this.Livro.TermoDeEncerramento.Replace("[CPF do Contribuinte]", empresa.CnpjCpf);
                this.Livro.TermoDeEncerramento = this.Livro.TermoDeEncerramento.Replace("[Data de Emissão Por Extenso]", System.DateTime.Today.ToStringWithMonthName());
                this.Livro.TermoDeEncerramento = this.Livro.TermoDeEncerramento.Replace("[Endereço do Contribuinte]", empresa.EnderecoDaSede?.EnderecoComMunicipioEEstado);
                this.Livro.TermoDeEncerramento = this.Livro.TermoDeEncerramento.Replace("[Nome do Contribuinte]", empresa.RazaoSocial);
                this.Livro.TermoDeEncerramento = this.Livro.TermoDeEncerramento.Replace("[Periodo]", new PeriodoDTO(dataInicial, dataFinal).Descricao);
            }
            public void MontaCabecalho(System.DateTime dataInicial, System.DateTime dataFinal, List<EmpresaBO> empresas)
            {
                // Up to three companies are listed in full, joined by commas, for example "cnpj -
                // name, cnpj - name".
                if (empresas.Count <= 3)
                {
                    var aux = empresas
                        .Select(e => e.CnpjCpf + " - " + e.RazaoSocial)
                        .ToList();

                    this.Livro.Cabecalho.NomeDaEmpresa = aux.FromList(", ");
                }
                else
                {
                    // With four or more companies only the first is named, followed by "e outras".
                    var nome = empresas
                        .Select(e => e.CnpjCpf + " - " + e.RazaoSocial)
                        .FirstOrDefault();

                    this.Livro.Cabecalho.NomeDaEmpresa = $"{nome} e outras";
                }

                this.Livro.Cabecalho.DataInicial = dataInicial;
                this.Livro.Cabecalho.DataFinal = dataFinal;
            }
            public void CarregaMovimentos(IQueryable<LivroDiarioDTO.Partida> queryPartidas)
            {
                // ToLookup runs the query and groups entries by Data; days appear in the order
                // their first entry came from the query.
                ILookup<System.DateTime, LivroDiarioDTO.Partida> partidasAgrupadas = queryPartidas.ToLookup(p => p.Data);

                foreach (var partidasMesmoDia in partidasAgrupadas)
                {
                    LivroDiarioDTO.MovimentoDoDia movimento = new LivroDiarioDTO.MovimentoDoDia();
                    this.Livro.Movimentos.Add(movimento);

                    movimento.Data = partidasMesmoDia.Key;
                    // Every entry in a group shares the same Data, so entries end up ordered by
                    // IdLancamentoBaixa.
                    movimento.Partidas = partidasMesmoDia
                        .OrderBy(p => p.Data)
                        .ThenBy(p => p.IdLancamentoBaixa)
                        .ToList();

                    // Null debits and credits are skipped, and a day with none sums to zero.
                    movimento.ValorDebito = movimento.Partidas.Where(p => p.ValorDebito.HasValue).Sum(p => p.ValorDebito.Value);
                    movimento.ValorCredito = movimento.Partidas.Where(p => p.ValorCredito.HasValue).Sum(p => p.ValorCredito.Value);
                }
            }
        }

        /// <summary>
        /// Initialized when the reader is constructed and used to resolve the permitted companies.
        /// </summary>
        readonly IRepositorio repositorio = new Context.Repositorio();
    }
}

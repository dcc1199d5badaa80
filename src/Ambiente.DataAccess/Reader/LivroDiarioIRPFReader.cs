/*
 * Builds an IRPF daily-journal report from a filter: opening and closing terms rendered from
 * stored text templates, a header naming the companies, and the entries grouped by day with debit
 * and credit totals. MontaLivroDiario raises the context's command timeout first and then calls
 * each builder in turn. The two term builders and the header builder each reload the distinct
 * companies through the shared repositorio field. The entries come from the query returned by
 * recuperaPartidas, which carregaMovimentos runs once and groups by date.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;

using Domain.ContabilidadeGerencial;
using DataTransfer.DTO;
using DataAccess.Repository;
using DataAccess.Context;
using Infra.TypeExtension;

namespace DataAccess.Reader
{
	public partial class LivroDiarioIRPFReader : BasicReader
	{
        public LivroDiarioIRPFDTO MontaLivroDiario(FiltroDoLivroDiarioIRPFDTO filtro)
        {
            // Set before any builder runs so that every query below uses the 300-second timeout.
            this.Db.CommandTimeout = 300;
            LivroDiarioIRPFDTO livroDiario = new LivroDiarioIRPFDTO();

            // The terms are always built. The flag is only copied to the result for whoever
            // renders it.
            livroDiario.IncluirTermosDeAberturaEEncerramento = filtro.IncluirTermosDeAberturaEEncerramento;
            livroDiario.TermoDeAbertura = this.montaTermoDeAbertura(filtro);
            livroDiario.TermoDeEncerramento = this.montaTermoDeEncerramento(filtro);
            livroDiario.Cabecalho = this.montaCabecalho(filtro);

            IQueryable<LivroDiarioIRPFDTO.Partida> queryPartidas = this.recuperaPartidas(filtro);
            this.carregaMovimentos(livroDiario, queryPartidas);

            return livroDiario;
        }

        private string montaTermoDeAbertura(FiltroDoLivroDiarioIRPFDTO filtro)
        {
            List<EmpresaBO> empresas = this.repositorio.Empresas.ListaEmpresasDistintas(filtro.IdsEmpresas);
            this.repositorio.Associa(empresas);

            // Terms are produced only for a single company. With several companies both terms come
            // back null.
            if (empresas.Count > 1) return null;

            ModeloDeDocumentoDTO documento =
                new ModeloDeDocumentoRepository().ConsultaModelo("TERMO DE ABERTURA DIÁRIO IRPF", "TERMO DE ABERTURA DIÁRIO IRPF");
            if (documento == null) return null;

            EmpresaBO empresa = empresas.First();
            // The missing-address error is raised only when the template actually uses the address
            // placeholder. Other templates go through even without a head-office address.
            if (documento.Texto.Contains("[Endereço do Contribuinte]") && empresa.EnderecoDaSede == null) throw new Exception("Endereço do domicílio (sede) do contribuinte não consta no cadastro!");

            string Resultado = documento.Texto;
            Resultado = Resultado.Replace("[CPF do Contribuinte]", empresa.CnpjCpf);
            Resultado = Resultado.Replace("[Data de Emissão Por Extenso]", DateTime.Today.ToStringWithMonthName());
            // When EnderecoDaSede is null, ?. passes null and String.Replace removes the
            // placeholder. Given the check above, this only happens in templates without that
            // placeholder.
            Resultado = Resultado.Replace("[Endereço do Contribuinte]", empresa.EnderecoDaSede?.EnderecoComMunicipioEEstado);
            Resultado = Resultado.Replace("[Nome do Contribuinte]", empresa.RazaoSocial);
            Resultado = Resultado.Replace("[Periodo]", new PeriodoDTO(filtro.DataInicial, filtro.DataFinal).Descricao);

            return Resultado;
        }

        /// <summary>
        /// Same steps as montaTermoDeAbertura, with the closing-term template instead.
        /// </summary>
        private string montaTermoDeEncerramento(FiltroDoLivroDiarioIRPFDTO filtro)
        {
            List<EmpresaBO> empresas = this.repositorio.Empresas.ListaEmpresasDistintas(filtro.IdsEmpresas);
            this.repositorio.Associa(empresas);

            if (empresas.Count > 1) return null;

            ModeloDeDocumentoDTO documento =
                new ModeloDeDocumentoRepository().ConsultaModelo("TERMO DE ENCERRAMENTO DIÁRIO IRPF", "TERMO DE ENCERRAMENTO DIÁRIO IRPF");
            if (documento == null) return null;

            EmpresaBO empresa = empresas.First();
            if (documento.Texto.Contains("[Endereço do Contribuinte]") && empresa.EnderecoDaSede == null) throw new Exception("Endereço do domicílio (sede) do contribuinte não consta no cadastro!");

            string Resultado = documento.Texto;
            Resultado = Resultado.Replace("[CPF do Contribuinte]", empresa.CnpjCpf);
            Resultado = Resultado.Replace("[Data de Emissão Por Extenso]", DateTime.Today.ToStringWithMonthName());
            Resultado = Resultado.Replace("[Endereço do Contribuinte]", empresa.EnderecoDaSede?.EnderecoComMunicipioEEstado);
            Resultado = Resultado.Replace("[Nome do Contribuinte]", empresa.RazaoSocial);
            Resultado = Resultado.Replace("[Periodo]", new PeriodoDTO(filtro.DataInicial, filtro.DataFinal).Descricao);

            return Resultado;
        }

        private LivroDiarioIRPFDTO.CabecalhoClass montaCabecalho(FiltroDoLivroDiarioIRPFDTO filtro)
        {
            LivroDiarioIRPFDTO.CabecalhoClass cabecalho = new LivroDiarioIRPFDTO.CabecalhoClass();

            List<EmpresaBO> empresas = this.repositorio.Empresas.ListaEmpresasDistintas(filtro.IdsEmpresas).ToList();
            this.repositorio.Associa(empresas);

            // Up to three companies are all listed as "CnpjCpf - RazaoSocial" joined by ", ", for
            // example "1 - A, 2 - B". With four or more, only the first is shown, followed by " e
            // outras".
            if (empresas.Count <= 3)
            {
                List<string> razoesSociais = empresas.Select(e => e.CnpjCpf + " - " + e.RazaoSocial).ToList();
                cabecalho.NomeDaEmpresa = razoesSociais.FromList(", ");
            }
            else
            {
               string razaoSocial = empresas.Select(e => e.CnpjCpf + " - " + e.RazaoSocial).FirstOrDefault();
               cabecalho.NomeDaEmpresa = razaoSocial + " e outras";
            }

            cabecalho.DataInicial = filtro.DataInicial;
            cabecalho.DataFinal = filtro.DataFinal;

            return cabecalho;
        }
        
        private void carregaMovimentos(LivroDiarioIRPFDTO livroDiario, IQueryable<LivroDiarioIRPFDTO.Partida> queryPartidas)
        {
            livroDiario.Movimentos = new List<LivroDiarioIRPFDTO.MovimentoDoDia>();

            // ToLookup runs the query once. Groups come out in the order their dates first appear
            // in the query results, so day order depends on the order recuperaPartidas yields.
            var partidas = queryPartidas.ToLookup(p => p.Data);
            foreach (var p in partidas)
            {
                LivroDiarioIRPFDTO.MovimentoDoDia movimentoDoDia = new LivroDiarioIRPFDTO.MovimentoDoDia();
                livroDiario.Movimentos.Add(movimentoDoDia);

                movimentoDoDia.Data = p.Key;
                // Every entry in a group shares the same Data, so the order within a day is
                // effectively set by IdLancamentoBaixa.
                movimentoDoDia.Partidas = p.OrderBy(d => d.Data).ThenBy(e => e.IdLancamentoBaixa).ToList();
                // Null values are skipped. For example, debits of 100, null and 50 total 150, and
                // a day with no debits totals 0.
                movimentoDoDia.ValorDebito = movimentoDoDia.Partidas.Where(p1 => p1.ValorDebito.HasValue).Sum(p1 => p1.ValorDebito.Value);
                movimentoDoDia.ValorCredito = movimentoDoDia.Partidas.Where(p1 => p1.ValorCredito.HasValue).Sum(p1 => p1.ValorCredito.Value);
            }
        }
        /// <summary>
        /// A single repository instance is shared by the three builders, which each query companies
        /// through it.
        /// </summary>
        readonly Domain.interfaces.IRepositorio repositorio = new Repositorio();
    }
}

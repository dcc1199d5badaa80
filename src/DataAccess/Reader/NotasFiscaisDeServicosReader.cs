/*
 * Builds one company's service-invoice report for a month and enriches each note from related
 * rows. ListaNotas loads the notes, then fills the payment method from contracts and the revenue
 * account and business unit from accounting classifications, each through a lookup keyed by
 * IdNota. When a system parameter is on, it also fills departments, units and cost centers from
 * billable items. The report object is a field of the reader, so each call replaces its Notas and
 * returns that same instance after Normaliza.
 */
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.interfaces;
using System;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class NotasFiscaisDeServicosReader : RepositoryBase
    {
        public NotasFiscaisDeServicosDTO ListaNotas(int idEmpresa, int ano, int mes)
        {
            // Filters on the note's own emission year and month and sorts by date with Id as a
            // tiebreaker, so notes from the same instant keep a stable order.
            var notas = QueryNotas
              .Where(nota => nota.IdEmpresa == idEmpresa && nota.DataDeEmissao.Year == ano && nota.DataDeEmissao.Month == mes)
              .OrderBy(nota => nota.DataDeEmissao)
              .ThenBy(nota => nota.Id);

            relatorio.Notas = notas.ToList();

            //preenchendo a forma de cobrança das notas 
            {
                var queryContratos = QueryContratos
                  .Where(contrato => contrato.IdEmpresa == idEmpresa && contrato.DataDeEmissao.Year == ano && contrato.DataDeEmissao.Month == mes);

                // ToLookup runs the contract query once and groups the rows in memory, so there is
                // no query per note.
                var contratosPorNota = queryContratos.ToLookup(c => c.IdNota);

                foreach (var nota in relatorio.Notas)
                {
                    if (!contratosPorNota.Contains(nota.Id))
                        continue;

                    var formasDeCobranca = contratosPorNota[nota.Id].Select(c => c.FormaDeCobranca).Distinct().ToList();

                    // A note gets a payment method only when all its contracts agree. Contracts
                    // with methods A, A give A, while contracts with A, B leave the note's value
                    // as loaded, as happens for notes with no contracts.
                    if (formasDeCobranca.Count > 1)
                        continue;

                    nota.FormaDeCobranca = formasDeCobranca.First();
                }
            }


            //preenchendo a conta de receita de cada nota 
            {
                var queryClassificacoes = QueryClassificacoesContabeis
                  .Where(classificacao => classificacao.IdEmpresa == idEmpresa && classificacao.DataDeEmissao.Year == ano && classificacao.DataDeEmissao.Month == mes);

                var classificacoesPorNota = queryClassificacoes.ToLookup(c => c.IdNota);

                foreach (var nota in relatorio.Notas)
                {
                    // Indexing a lookup with a missing key yields an empty sequence, so the Any
                    // check covers notes with no classification.
                    var classificacoes = classificacoesPorNota[nota.Id];

                    if (!classificacoes.Any())
                        continue;

                    // Only the first classification is used, so a note with several contributes
                    // one account and one unit.
                    var classificacao = classificacoes.First();

                    nota.ContaDeCredito = new NotasFiscaisDeServicosDTO.ContaContabil() { Id = classificacao.IdContaDeCredito, Nome = classificacao.NomeDaContaDeCredito };
                    nota.IdContaDeReceita = classificacao.IdContaDeCredito;

                    // The classification's own business unit wins over the client's. For example,
                    // an own unit of null and a client unit of 7 give the note unit 7 with the
                    // client unit's name, and both null clear the note's unit.
                    if (classificacao.IdUnidadeDeNegocio == null && classificacao.IdUnidadeDeNegocioDoCliente == null)
                    {
                        nota.IdUnidadeDeNegocio = null;
                        nota.UnidadeDeNegocio = null;
                    }
                    else if (classificacao.IdUnidadeDeNegocio != null)
                    {
                        nota.IdUnidadeDeNegocio = classificacao.IdUnidadeDeNegocio;
                        nota.UnidadeDeNegocio = new NotasFiscaisDeServicosDTO.UnidadeDeNegocio() { Id = classificacao.IdUnidadeDeNegocio.Value, Nome = classificacao.NomeDaUnidadeDeNegocio };
                    }
                    else if (classificacao.IdUnidadeDeNegocioDoCliente != null)
                    {
                        nota.IdUnidadeDeNegocio = classificacao.IdUnidadeDeNegocioDoCliente;
                        nota.UnidadeDeNegocio = new NotasFiscaisDeServicosDTO.UnidadeDeNegocio() { Id = classificacao.IdUnidadeDeNegocioDoCliente.Value, Nome = classificacao.NomeDaUnidadeDeNegocioDoCliente };
                    }
                }
            }


            // Without this parameter the report is normalized and returned here, and the
            // department, unit and cost-center fields stay as the query left them.
            if (!repositorio.ParametrosDeSistema.ValorDeParametroAsBool("DORNEVO_CUSTOMIZACAO_COMPRAS"))
            {
                relatorio.Normaliza();
                return relatorio;
            }


            // depois de prencher os dados apropriados para as empresas comuns, vamos tratar o caso da customização de compras.

            // nesse caso as notas devem receber descrições de centro de custos, departamentos e unidades 
            // em substituição à conta de receita nas outras empresas.

            {
                var queryItensDosFaturaveis = QueryFaturaveis
                                        .Where(faturavel => faturavel.IdEmpresa == idEmpresa && faturavel.DataDeEmissao.Year == ano && faturavel.DataDeEmissao.Month == mes);

                var classificacoesPorNota = queryItensDosFaturaveis.ToLookup(c => c.IdNota);

                foreach (var nota in relatorio.Notas)
                {
                    if (!classificacoesPorNota.Contains(nota.Id))
                        continue;

                    var classificacoes = classificacoesPorNota[nota.Id];

                    // Each list keeps only distinct, non-blank values, so items with departments
                    // X, X and blank give the note just X.
                    nota.Departamentos = classificacoes.Where(f => !string.IsNullOrWhiteSpace(f.Departamento)).Select(f => f.Departamento).Distinct().ToList();
                    nota.Unidades = classificacoes.Where(f => !string.IsNullOrWhiteSpace(f.Unidade)).Select(f => f.Unidade).Distinct().ToList();
                    nota.CentrosDeCustos = classificacoes.Where(f => !string.IsNullOrWhiteSpace(f.CentroDeCusto)).Select(f => f.CentroDeCusto).Distinct().ToList();
                }
            }

            relatorio.Normaliza();
            return relatorio;
        }


        private class Contrato
        {
            public int IdNota { get; set; }
            public int IdEmpresa { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public string FormaDeCobranca { get; set; }
        }


        private class Faturavel
        {
            public int IdNota { get; set; }
            public int IdEmpresa { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public string Departamento { get; set; }
            public string Unidade { get; set; }
            public string CentroDeCusto { get; set; }
        }


        private class ClassificacaoContabil
        {
            public int IdNota { get; set; }
            public int IdEmpresa { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public int IdContaDeCredito { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public int? IdUnidadeDeNegocioDoCliente { get; set; }
            public string NomeDaContaDeCredito { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public string NomeDaUnidadeDeNegocioDoCliente { get; set; }
        }




        /// <summary>
        /// Read to check the system parameter that enables the billable-item step.
        /// </summary>
        readonly IRepositorio repositorio = new Context.Repositorio();

        readonly NotasFiscaisDeServicosDTO relatorio = new NotasFiscaisDeServicosDTO();
    }
}

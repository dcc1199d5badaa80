/*
 * Builds a production cost statement for one stock item over the selected cost centers: a header
 * with summed capacity and production, then a "CUSTOS VARIAVEIS" row, a "CUSTOS FIXOS" row (each
 * followed by its accounts) and a closing "CUSTO TOTAL" row. Consulta runs every step in a fixed
 * order against the shared demonstrativo and filtro fields. It loads the accounts, gets entries
 * from recuperaPartidas, converts them to another currency when asked, and sums them per account.
 * It then totals the group rows, derives per-unit and percentage values, and optionally filters,
 * reorders and indents the rows.
 */
using Domain.dto;
using Domain.interfaces;
using Domain.entity;
using Domain.ContabilidadeGerencial;
using DataTransfer.DTO;
using DataAccess.Context;
using DataAccess.DAO;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using DataAccess.util;
using System;
using System.Data;
using Infra.TypeExtension;
using System.ComponentModel;
using System.Data.Linq;
using Domain.dto.reader.filter;
using Constants;

namespace DataAccess.Reader
{
    public partial class DemonstrativoDeCustosDeProducaoReader : BasicReader
    {
        /// <summary>
        /// Source of the stock item, account, grade and currency-quote queries used by the steps
        /// below.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// The single result object every step mutates; its Details list is created with the reader
        /// and only appended to by carregaContas, so each Consulta call expects a fresh reader.
        /// </summary>
        private readonly DemonstrativoDeCustosDeProducaoDTO demonstrativo = new DemonstrativoDeCustosDeProducaoDTO
        {
            Details = new BindingList<DemonstrativoDeCustosDeProducaoDTO.Detail>()
        };

        /// <summary>
        /// Set at the start of Consulta and read by the later steps, so those steps are only valid
        /// after Consulta has assigned it.
        /// </summary>
        private FiltroDoDemonstrativoDeCustosDeProducaoDTO filtro;

        /// <summary>
        /// The order matters: calcula needs the account values already loaded, the zero-row removal
        /// and the sort both match rows by group name, and aplicaRecuo runs last because it
        /// rewrites NomeConta, which calcula and ordenaPorValor compare against
        /// GrupoDeOrcamentoAgricola.
        /// </summary>
        public DemonstrativoDeCustosDeProducaoDTO Consulta(FiltroDoDemonstrativoDeCustosDeProducaoDTO filtro)
        {
            this.filtro = filtro;

            montaCabecalho();

            var contas = recuperaContas();
            carregaContas(contas);

            var partidas = recuperaPartidas();
            // When IdMoeda is 1 the entry values are used as recorded; any other id divides them
            // by that currency's quote.
            if (filtro.IdMoeda != 1)
                converteValoresParaOutraMoeda(partidas);
            
            var partidasAgregadas = agregaPartidas(partidas);
            carregaPartidasAgregadas(partidasAgregadas);

            calcula();

            if (!filtro.IsIncluirContasSemMovimentacao)
                removeContasSemMovimentacao();

            // Only this exact text triggers the value sort; any other Ordem keeps the account
            // order by Classificacao.
            if(filtro.Ordem == "Valor total")
                ordenaPorValor();

            aplicaRecuo();

            return demonstrativo;
        }

        /// <summary>
        /// Capacity and production are sums over the selected cost centers, with null counted as 0.
        /// The unit names come from the first cost center, so First throws when no cost center is
        /// selected.
        /// </summary>
        private void montaCabecalho()
        {
            demonstrativo.DocumentHeader = new DemonstrativoDeCustosDeProducaoDTO.Header();

            var itemDeEstoque = repositorio.ItensDeEstoque.Consulta(filtro.IdItemDeEstoque);
            var centrosDeCustos = new CentroDeCustoDAO().Lista(filtro.IdsCentrosDeCustosSelecionados);
            var centrosDeCustosDoProduto = centrosDeCustos
                .Select(c => c.Nome)
                .ToList();

            demonstrativo.Capacidade = centrosDeCustos.Sum(c => c.Capacidade ?? 0);
            demonstrativo.Producao = centrosDeCustos.Sum(c => c.QuantidadeProduzida ?? 0);
            demonstrativo.UnidadeDeCapacidade = centrosDeCustos.First().NomeDaUnidadeDeMedida;
            demonstrativo.UnidadeDeProducao = centrosDeCustos.First().AbreviaturaDaUnidadeDeMedidaDoProduto;

            demonstrativo.DocumentHeader.NomeDoProduto = itemDeEstoque.Nome;
            demonstrativo.DocumentHeader.Capacidade = string.Format("{0:#,##0.00} {1}", demonstrativo.Capacidade, demonstrativo.UnidadeDeCapacidade);
            demonstrativo.DocumentHeader.Producao = string.Format("{0:#,##0.00} {1}", demonstrativo.Producao, demonstrativo.UnidadeDeProducao);
            demonstrativo.DocumentHeader.CentrosDeCustos = centrosDeCustosDoProduto.FromList(",");

            demonstrativo.DocumentHeader.Descriptions = new Dictionary<string, string>
            {
                { "Produto:", demonstrativo.DocumentHeader.NomeDoProduto },
                { "Capacidade:", demonstrativo.DocumentHeader.Capacidade },
                { "Produção:", demonstrativo.DocumentHeader.Producao },
                { "Centros de custos:", demonstrativo.DocumentHeader.CentrosDeCustos}
            };
        }

        /// <summary>
        /// Keeps only accounts whose Grau equals the largest grade in the chart and whose group is
        /// one of the two cost groups, keyed by group name.
        /// </summary>
        private ILookup<string, ContaContabilBO> recuperaContas()
        {
            var maiorGrau = repositorio.GrausDeContasContabeis.ConsultaMaiorGrau();

            var contas = repositorio.ContasContabeis.ListaContas()
                .Where(conta => (conta.GrupoDeOrcamentoAgricola == "CUSTOS VARIAVEIS"
                              || conta.GrupoDeOrcamentoAgricola == "CUSTOS FIXOS")
                              && conta.Grau == maiorGrau);

            return contas.ToLookup(c => c.GrupoDeOrcamentoAgricola);
        }

        /// <summary>
        /// For each name, adds a group row with Grau 0 and a null GrupoDeOrcamentoAgricola, which
        /// later steps use to tell group rows from account rows. The lookup never holds "CUSTO
        /// TOTAL", so that row gets no children and always ends the list, as calcula assumes.
        /// </summary>
        private void carregaContas(ILookup<string, ContaContabilBO> contas)
        {
            var gruposDeOrcamentoAgricola = new[] { "CUSTOS VARIAVEIS", "CUSTOS FIXOS", "CUSTO TOTAL" };

            foreach (var grupoDeOrcamentoAgricola in gruposDeOrcamentoAgricola)
            {
                var linha = new DemonstrativoDeCustosDeProducaoDTO.Detail
                {
                    Grau = 0,
                    NomeConta = grupoDeOrcamentoAgricola
                };
                demonstrativo.Details.Add(linha);

                if (!contas.Contains(grupoDeOrcamentoAgricola))
                    continue;

                var contasDoGrupoDeOrcamentoAgricola = contas[grupoDeOrcamentoAgricola].OrderBy(c => c.Classificacao).ToList();

                foreach (var conta in contasDoGrupoDeOrcamentoAgricola)
                {
                    var linhaDaConta = new DemonstrativoDeCustosDeProducaoDTO.Detail
                    {
                        IdConta = conta.Id,
                        Grau = conta.Grau,
                        Natureza = conta.Natureza,
                        NomeConta = conta.Nome,
                        GrupoDeOrcamentoAgricola = linha.NomeConta
                    };

                    demonstrativo.Details.Add(linhaDaConta);
                }
            }
        }

        /// <summary>
        /// Sums debits and credits per account; entries with any other Natureza add nothing.
        /// Example: debits 100 and 20 and a credit of 30 give 120 and 30.
        /// </summary>
        private IDictionary<int, PartidaAgregada> agregaPartidas(IEnumerable<Partida> partidas)
        {
            var partidasAgregadas = partidas
                .GroupBy(partida => partida.IdConta)
                .Select(grupo => new PartidaAgregada
                {
                    IdConta = grupo.Key,
                    TotalDeDebitos = grupo.Sum(p => p.Natureza == "DEBITO" ? p.Valor : 0),
                    TotalDeCreditos = grupo.Sum(p => p.Natureza == "CREDITO" ? p.Valor : 0),
                });
            
            return partidasAgregadas.ToDictionary(m => m.IdConta);
        }

        /// <summary>
        /// Group rows are skipped, and so are accounts with no entries, leaving their ValorTotal at
        /// its default.
        /// </summary>
        private void carregaPartidasAgregadas(IDictionary<int, PartidaAgregada> partidasAgregadas)
        {
            foreach (var linha in demonstrativo.Details)
            {
                if (linha.GrupoDeOrcamentoAgricola == null)
                    continue;

                if (!partidasAgregadas.ContainsKey(linha.IdConta))
                    continue;

                var partidaAgregada = partidasAgregadas[linha.IdConta];

                // The balance is credits minus debits, flipped for DEVEDORA accounts so a debit
                // balance is positive. Example: debits 120, credits 30 become -120 and -30, giving
                // -30 - (-120) = 90. The negation changes the aggregated object itself.
                if (linha.Natureza == "DEVEDORA")
                {
                    partidaAgregada.TotalDeDebitos = -partidaAgregada.TotalDeDebitos;
                    partidaAgregada.TotalDeCreditos = -partidaAgregada.TotalDeCreditos;
                }

                linha.ValorTotal += partidaAgregada.TotalDeCreditos - partidaAgregada.TotalDeDebitos;
            }
        }

        /// <summary>
        /// Loads quotes from 30 days before the earliest entry date up to the latest, or around
        /// today when there are no entries, so the per-entry lookups below can search up to 30 days
        /// back.
        /// </summary>
        private void converteValoresParaOutraMoeda(IEnumerable<Partida> partidas)
        {
            var dataReferenciaInicial = partidas.Any() ? partidas.Min(p => p.DataReferencia.Date) : DateTime.Today;
            var dataReferenciaFinal = partidas.Any() ? partidas.Max(p => p.DataReferencia.Date) : DateTime.Today;

            repositorio.ValoresDeMoedas.CriaPool(filtro.IdMoeda, dataReferenciaInicial.AddDays(-30), dataReferenciaFinal);

            foreach (var partida in partidas)
            {
                // Entries dated after today take the most recent quote in the pool instead of a
                // dated one.
                var moeda = partida.DataReferencia > DateTime.Today
                    ? repositorio.ValoresDeMoedas.ConsultaValorMaisRecenteUsandoPool()
                    : repositorio.ValoresDeMoedas.ConsultaValorUsandoPool(partida.DataReferencia.Date, 30);

                // Any entry without a usable quote aborts the whole statement with an exception.
                if (moeda == null)
                    throw new Exception($"Não foi encontrada uma cotação da moeda para o dia {partida.DataReferencia:dd/MM/yyyy} ou para os 30 dias anteriores!");

                if (moeda.ValorCompra <= 0)
                    throw new Exception($"A cotação da moeda no dia {partida.DataReferencia:dd/MM/yyyy} é inválida!");

                if (partida.Valor != 0 && moeda.ValorCompra != 0)
                {
                    // Example: 500 with a quote of 5.00 becomes 100.00, rounded to two decimals.
                    partida.Valor = decimal.Round(partida.Valor / moeda.ValorCompra, 2);
                }
            }
        }

        /// <summary>
        /// Each group row adds the totals of the accounts tagged with its name. "CUSTO TOTAL" has
        /// none, so it is then set to variable plus fixed costs.
        /// </summary>
        private void calcula()
        {
            var grupos = demonstrativo.Details.Where(detail => detail.GrupoDeOrcamentoAgricola == null);

            foreach (var detail in grupos)
            {
                var linhas = demonstrativo.Details.Where(detailFilho => detailFilho.GrupoDeOrcamentoAgricola == detail.NomeConta);

                foreach (var linha in linhas)
                {
                    detail.ValorTotal += linha.ValorTotal;
                }
            }

            // Taken by position, relying on carregaContas adding "CUSTO TOTAL" last.
            var detalheComValorDoCustoTotal = demonstrativo.Details[demonstrativo.Details.Count - 1];
            var detalheComValorDeCustosVariaveis = demonstrativo.Details
                .Where(detail => detail.NomeConta == "CUSTOS VARIAVEIS"
                              && detail.GrupoDeOrcamentoAgricola == null).First();
            
            var detalheComValorDeCustosFixos = demonstrativo.Details
                .Where(detail => detail.NomeConta == "CUSTOS FIXOS"
                              && detail.GrupoDeOrcamentoAgricola == null).First();

            detalheComValorDoCustoTotal.ValorTotal = detalheComValorDeCustosVariaveis.ValorTotal + detalheComValorDeCustosFixos.ValorTotal;

            // Each ratio is set only when its divisor is positive; otherwise the row keeps its
            // default. Example: 250 out of a total cost of 1000 gives a PercentagemDoCustoTotal of
            // 25.00.
            foreach (var linha in demonstrativo.Details)
            {
                if (demonstrativo.Capacidade > 0)
                    linha.ValorPorUnidadeDeCapacidade = Math.Round(linha.ValorTotal / demonstrativo.Capacidade, 2);

                if (demonstrativo.Producao > 0)
                    linha.ValorPorUnidadeProduzida = Math.Round(linha.ValorTotal / demonstrativo.Producao, 3);

                if (detalheComValorDoCustoTotal.ValorTotal > 0)
                    linha.PercentagemDoCustoTotal = Math.Round(linha.ValorTotal / detalheComValorDoCustoTotal.ValorTotal * 100, 2);
            }
        }

        /// <summary>
        /// Prefixes every row whose Grau is not 0 with the string Complete builds from an empty
        /// string, width 2 * 3 and a space, leaving group rows unindented.
        /// </summary>
        private void aplicaRecuo()
        {
            foreach (var detail in demonstrativo.Details)
            {
                if (detail.Grau == 0)
                    continue;

                detail.NomeConta = "".Complete(2 * 3, " ") + detail.NomeConta;
            }
        }

        /// <summary>
        /// Group rows are kept even at zero; only account rows with a zero total are dropped, and
        /// Details is replaced by the new list.
        /// </summary>
        private void removeContasSemMovimentacao()
        {
            var novaLista = new BindingList<DemonstrativoDeCustosDeProducaoDTO.Detail>();

            foreach (var detail in demonstrativo.Details)
            {
                if (detail.ValorTotal == 0 && detail.Grau != 0)
                    continue;

                novaLista.Add(detail);
            }

            demonstrativo.Details = novaLista;
        }

        /// <summary>
        /// Rebuilds the list as each Grau 0 row followed by the rows tagged with its name, largest
        /// ValorTotal first. Group and account rows are matched by name, so this must run before
        /// aplicaRecuo changes the names.
        /// </summary>
        private void ordenaPorValor()
        {
            var listaOrdenada = new BindingList<DemonstrativoDeCustosDeProducaoDTO.Detail>();

            foreach (var detail in demonstrativo.Details)
            {
                if (detail.Grau != 0)
                    continue;

                listaOrdenada.Add(detail);

                var details = demonstrativo.Details
                            .Where(d => d.GrupoDeOrcamentoAgricola == detail.NomeConta)
                            .OrderByDescending(d => d.ValorTotal)
                            .ToList();

                foreach (var d in details)
                    listaOrdenada.Add(d);
            }

            demonstrativo.Details = listaOrdenada;
        }

        /// <summary>
        /// One entry as read for an account; Natureza is compared with "DEBITO" and "CREDITO", and
        /// Valor may be replaced by the converted amount.
        /// </summary>
        private class Partida
        {
            public DateTime DataReferencia { get; set; }
            public int IdConta { get; set; }
            public string Natureza { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Debit and credit totals for one account; carregaPartidasAgregadas may negate both in
        /// place.
        /// </summary>
        private class PartidaAgregada
        {
            public int IdConta { get; set; }
            public decimal TotalDeDebitos { get; set; }
            public decimal TotalDeCreditos { get; set; }
        }
    }
}

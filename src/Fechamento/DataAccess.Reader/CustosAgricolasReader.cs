/*
 * Builds an agricultural cost statement for one crop year, crop and set of cost centres, returning
 * a three-group account tree with totals and per-area, per-output and percentage figures. Consulta
 * drives a fixed sequence: it fills the header, area, production and units, builds the empty
 * account tree from analytic and synthetic accounts, then loads postings, optionally converts
 * their currency, sums them by account and writes the sums into the tree. After that it rolls
 * totals upward, derives unit costs, optionally prunes zero rows and sorts. Every step reads the
 * filtro field and writes into the shared demonstrativo instance, so the steps depend on running
 * in that order.
 */
using DataAccess.Context;
using DataAccess.Repository;
using Domain.ContabilidadeGerencial;
using Domain.ControleAgricola;
using Domain.Financeiro;
using Domain.interfaces;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
  public partial class CustosAgricolasReader : BasicReader
  {
    /// <summary>
    /// Single repository instance shared by the header, parameter and exchange-rate lookups.
    /// </summary>
    private readonly IRepositorio repositorio = new Repositorio();
    /// <summary>
    /// The report under construction; each load step adds to or mutates this object and Consulta
    /// returns it.
    /// </summary>
    private readonly CustosAgricolasDTO demonstrativo = new CustosAgricolasDTO { Grupos = new List<CustosAgricolasDTO.Item>() };
    /// <summary>
    /// Set at the start of Consulta and read by every later step, so none of them can run before
    /// it.
    /// </summary>
    private FiltroDeCustosAgricolasDTO filtro;

    /// <summary>
    /// Deepest account grade in the chart of accounts; analytic accounts sit at this grade and
    /// their mother accounts one grade above.
    /// </summary>
    private int MaiorGrau { get { return new ContaContabilRepository().ConsultaMaiorGrau(); } }

    /// <summary>
    /// Holds the area and production figures read for the filter; only the first row returned is
    /// used.
    /// </summary>
    private class ProducaoEArea
    {
      public decimal Area { get; set; }
      public decimal ProducaoEstimada { get; set; }
      public decimal ProducaoEfetiva { get; set; }
    }

    /// <summary>
    /// One posting: account, debit or credit nature, value and reference date used to pick an
    /// exchange rate.
    /// </summary>
    private class Partida
    {
      public DateTime DataReferencia { get; set; }
      public int IdConta { get; set; }
      public string Natureza { get; set; }
      public decimal Valor { get; set; }
    }

    /// <summary>
    /// Debit and credit sums for a single account, keyed by IdConta in agregaPartidas.
    /// </summary>
    private class PartidaAgregada
    {
      public int IdConta { get; set; }
      public decimal TotalDeDebitos { get; set; }
      public decimal TotalDeCreditos { get; set; }
    }

    public CustosAgricolasDTO Consulta(FiltroDeCustosAgricolasDTO filtro)
    {
      this.filtro = filtro;

      carregaCabecalho();

      // Recupera e carrega a produção e a área. Deve ser o primeiro pois vai inicializar os itens!
      carregaProducaoEArea(recuperaProducaoEArea());

      carregaUnidadeDeArea();

      carregaUnidadeDeProduto();

      // Recupera, aplica os filtros e carrega o plano de contas
      carregaContas(recuperaContasAnaliticas(), recuperaContasSinteticas());

      // Recupera partidas no banco e, se preciso, converte para outra moeda
      IEnumerable<Partida> partidas = recuperaPartidas();
      // Any currency id other than 1 causes every posting value to be divided by that currency's
      // rate before aggregation.
      if (filtro.IdMoeda != 1) converteValoresParaOutraMoeda(partidas);

      // Soma os débitos e créditos por conta
      var agregados = agregaPartidas(partidas);

      // Carrega as partidas na estrutura do relatório, agregando por conta
      carregaPartidasAgregadas(agregados);

      // Passa os saldos das analíticas para as sintéticas e ao final, recalcula custos por unidades
      calcula();

      // Remove contas sem movimentação
      if (!filtro.IncluirContasSemMovimentacao) removeContasSemMovimentacao();

      // Ordena conforme o filtro
      ordena(filtro.Ordem);

      return demonstrativo;
    }

    /// <summary>
    /// Keeps only deepest-grade accounts in the variable or fixed cost budget groups; with "Apenas
    /// custos" it further requires the DRE group to be "CUSTOS".
    /// </summary>
    private IEnumerable<ContaContabilBO> recuperaContasAnaliticas()
    {
      var consulta = new ContaContabilRepository().ListaContas().AsQueryable();
      consulta = consulta.Where(c => c.Grau == MaiorGrau);
      consulta = consulta.Where(c => c.GrupoDeOrcamentoAgricola == "CUSTOS VARIAVEIS"
                                  || c.GrupoDeOrcamentoAgricola == "CUSTOS FIXOS");

      if (filtro.CriterioDeApuracao == "Apenas custos")
        consulta = consulta.Where(c => c.GrupoDoDRE == "CUSTOS");

      return consulta;
    }

    /// <summary>
    /// Returns the mother accounts one grade above the analytic ones; carregaContas uses them as
    /// the level-1 subgroup headers.
    /// </summary>
    private IEnumerable<ContaContabilBO> recuperaContasSinteticas()
    {
      var consulta = new ContaContabilRepository().ListaContas().AsQueryable();
      consulta = consulta.Where(c => c.Grau == MaiorGrau - 1);

      return consulta;
    }

    #region Carregamento do cabeçalho

    private void carregaCabecalho()
    {
      AnoAgricolaBO anoAgricola = repositorio.AnosAgricolas.ConsultaAno(filtro.IdAnoAgricola);
      if (anoAgricola == null) throw new Exception("Ano agrícola não encontrado!");

      CulturaBO cultura = repositorio.Culturas.Consulta(filtro.IdCultura);
      if (cultura == null) throw new Exception("Cultura não encontrada!");

      // Throws when no cost centre matches the given ids, so the report always names at least one
      // centre.
      List<CentroDeCustoBO> centrosDeCustos = repositorio.CentrosDeCustos.Lista(filtro.IdsCentrosDeCustos);
      if (!centrosDeCustos.Any()) throw new Exception("Centros de custos não encontrados!");

      demonstrativo.AnoFormatado = anoAgricola.AnoFormatado;
      demonstrativo.NomeDaCultura = cultura.Nome;
      // With three centres named A, B and C this gives "A + 2"; with one centre it gives only its
      // name.
      demonstrativo.CentrosDeCustos = centrosDeCustos.Count == 1 ?
        centrosDeCustos.First().Nome :
        string.Format("{0} + {1}", centrosDeCustos.First().Nome, centrosDeCustos.Count - 1);
    }

    #endregion

    #region Carregamento de produção e área

    private void carregaProducaoEArea(IEnumerable<ProducaoEArea> queryProducaoEArea)
    {
      ProducaoEArea producaoEArea = queryProducaoEArea.FirstOrDefault();

      // Nada de bom pode acontecer com o demonstrativo se não for encontrada a área e a produção
      if (producaoEArea == null)
        return;

      demonstrativo.Area = producaoEArea.Area;
      // Any criterion other than "Produção estimada" selects effective production.
      demonstrativo.Producao = filtro.CriterioDeCalculoDaProducao == "Produção estimada" ?
        producaoEArea.ProducaoEstimada :
        producaoEArea.ProducaoEfetiva;
    }
    
    private void carregaUnidadeDeArea()
    {
      string unidadeDeArea = repositorio.ParametrosDeSistema.ValorDeParametro("UNIDADE_DE_AREA");
      demonstrativo.UnidadeDeArea = unidadeDeArea;
    }

    private void carregaUnidadeDeProduto()
    {
      string unidadeDeProduto = repositorio.ParametrosDeSistema.ValorDeParametro("UNIDADE_DE_PRODUCAO");
      demonstrativo.UnidadeDeProduto = unidadeDeProduto;
    }
    #endregion

    #region Carregamento do plano de contas

    private void carregaContas(IEnumerable<ContaContabilBO> queryContasAnaliticas, IEnumerable<ContaContabilBO> queryContasSinteticas)
    {
      // The order of this array fixes the group indexes that calcula relies on: 0 variable, 1
      // fixed, and the last one the overall total.
      string[] GruposDeOrcamentoAgricola = { "CUSTOS VARIAVEIS", "CUSTOS FIXOS", "CUSTO TOTAL" };
      // Analytic accounts were already filtered to the variable and fixed groups, so "CUSTO TOTAL"
      // never finds accounts here and stays an empty group.
      var lookupDeContasAnaliticas = queryContasAnaliticas.ToLookup(c => c.GrupoDeOrcamentoAgricola);
      // ToDictionary throws on a repeated Id, so synthetic account ids must be unique.
      var dicionarioDeContasSinteticas = queryContasSinteticas.ToDictionary(c => c.Id);

      foreach (string nomeDoGrupo in GruposDeOrcamentoAgricola)
      {
        // Cria o grupo, que pode estar vazio
        var grupo = new CustosAgricolasDTO.Item { Grau = 0, NomeConta = nomeDoGrupo, Itens = new List<CustosAgricolasDTO.Item>() };
        demonstrativo.Grupos.Add(grupo);

        // Se o grupo está vazio, vai pro próximo
        if (!lookupDeContasAnaliticas.Contains(nomeDoGrupo)) continue;
        var contas = lookupDeContasAnaliticas[nomeDoGrupo];

        // Reading IdContaMae.Value throws InvalidOperationException for an analytic account with
        // no mother, so every selected account needs one.
        var subgrupos = contas.ToLookup(c => c.IdContaMae.Value);
        foreach (var subgrupo in subgrupos)
        {
          // Se o subgrupo não estiver na lista, vai pro próximo
          if (!dicionarioDeContasSinteticas.ContainsKey(subgrupo.Key)) continue;
          // Analytic accounts whose mother is not among the synthetic accounts never appear in the
          // report.
          var mae = dicionarioDeContasSinteticas[subgrupo.Key];

          // Cria o agrupador
          var agrupador = new CustosAgricolasDTO.Item { Grau = 1, NomeConta = mae.Nome, Itens = new List<CustosAgricolasDTO.Item>() };
          grupo.Itens.Add(agrupador);

          // Cria os itens
          foreach (ContaContabilBO analitica in subgrupo)
          {
            var item = new CustosAgricolasDTO.Item
            {
              Grau = 2,
              IdConta = analitica.Id,
              CodigoReduzido = analitica.CodigoReduzido,
              Natureza = analitica.Natureza,
              NomeConta = analitica.Nome,
              GrupoDeOrcamentoAgricola = grupo.NomeConta
            };

            agrupador.Itens.Add(item);
          }
        }
      }
    }
    #endregion

    #region Recuperação e conversão de partidas

    private void converteValoresParaOutraMoeda(IEnumerable<Partida> partidas)
    {
      // With no postings, both dates fall back to today so the rate pool still gets a valid range.
      var dataMinima = partidas.Any() ? partidas.Min(p => p.DataReferencia.Date) : DateTime.Today;
      var dataMaxima = partidas.Any() ? partidas.Max(p => p.DataReferencia.Date) : DateTime.Today;

      // Constroi um cache das cotações de moeda, pré-buscando valores dos 30 dias anteriores
      repositorio.ValoresDeMoedas.CriaPool(filtro.IdMoeda, dataMinima.AddDays(-30), dataMaxima);

      foreach (Partida partida in partidas)
      {
        // The comparison uses the full date and time, so a posting stamped later today also takes
        // the most recent rate instead of a dated lookup.
        ValorDeMoedaBO valorDaMoeda = partida.DataReferencia > DateTime.Today ?
          repositorio.ValoresDeMoedas.ConsultaValorMaisRecenteUsandoPool() :
          repositorio.ValoresDeMoedas.ConsultaValorUsandoPool(partida.DataReferencia.Date, 30);

        if (valorDaMoeda == null)
          throw new Exception(string.Format("Não foi encontrada uma cotação da moeda para o dia {0:dd/MM/yyyy} ou para os 30 dias anteriores!", partida.DataReferencia));

        if (valorDaMoeda.ValorCompra <= 0)
          throw new Exception(string.Format("A cotação da moeda no dia {0:dd/MM/yyyy} é inválida!", partida.DataReferencia));

        if (partida.Valor != 0 && valorDaMoeda.ValorCompra != 0)
        {
          // Each value is divided by the purchase rate and rounded to cents with banker's
          // rounding; 1000 at a rate of 5.25 becomes 190.48.
          partida.Valor = decimal.Round(partida.Valor / valorDaMoeda.ValorCompra, 2);
        }
      }
    }
    #endregion

    #region Agregação de partidas

    private IDictionary<int, PartidaAgregada> agregaPartidas(IEnumerable<Partida> partidas)
    {
      // Postings whose nature is neither "DEBITO" nor "CREDITO" add zero to both sums but still
      // create an entry for their account.
      IEnumerable<PartidaAgregada> agregado = partidas.GroupBy(partida => partida.IdConta)
        .Select(grupo => new PartidaAgregada
        {
          IdConta = grupo.Key,
          TotalDeDebitos = grupo.Sum(p => p.Natureza == "DEBITO" ? p.Valor : 0),
          TotalDeCreditos = grupo.Sum(p => p.Natureza == "CREDITO" ? p.Valor : 0)
        });

      return agregado.ToDictionary(m => m.IdConta);
    }
    #endregion

    #region Fixa as partidas na estrutura do relatório, agregando por conta

    private void carregaPartidasAgregadas(IDictionary<int, PartidaAgregada> partidasAgregadas)
    {
      foreach (var grupo in demonstrativo.Grupos)
        foreach (CustosAgricolasDTO.Item subgrupo in grupo.Itens)
          foreach (CustosAgricolasDTO.Item analitica in subgrupo.Itens)
          {
            if (!partidasAgregadas.ContainsKey(analitica.IdConta)) continue;

            decimal debitos = partidasAgregadas[analitica.IdConta].TotalDeDebitos;
            decimal creditos = partidasAgregadas[analitica.IdConta].TotalDeCreditos;

            // For debit-nature accounts the signs are flipped so the result is debits minus
            // credits: debits 500 and credits 100 give -100 - (-500) = 400; other accounts get
            // credits minus debits.
            if (analitica.Natureza == "DEVEDORA")
            {
              debitos = -debitos;
              creditos = -creditos;
            }

            // Adds onto the existing ValorTotal instead of replacing it.
            analitica.ValorTotal = analitica.ValorTotal + creditos - debitos;
          }
    }
    #endregion

    #region Carregamento do valor total das contas e dos saldos de contas sintéticas

    /// <summary>
    /// Rolls analytic totals into subgroups and subgroups into groups, then overwrites the last
    /// group with variable plus fixed, and finally derives unit figures for every node using that
    /// overall total.
    /// </summary>
    private void calcula()
    {
      foreach (var grupo in demonstrativo.Grupos)
      {
        foreach (CustosAgricolasDTO.Item subgrupo in grupo.Itens)
        {
          foreach (CustosAgricolasDTO.Item analitica in subgrupo.Itens)
            subgrupo.ValorTotal += analitica.ValorTotal;

          grupo.ValorTotal += subgrupo.ValorTotal;
        }
      }

      var custoTotal = demonstrativo.Grupos.Last();
      var custosVariaveis = demonstrativo.Grupos[0];
      var custosFixos = demonstrativo.Grupos[1];

      custoTotal.ValorTotal = custosVariaveis.ValorTotal + custosFixos.ValorTotal;

      foreach (var grupo in demonstrativo.Grupos)
      {
        // All nodes share the same denominators, so the percentages of the variable and fixed
        // groups add up to about 100 when the total is positive.
        calculaCustosUnitarios(grupo, demonstrativo.Area, demonstrativo.Producao, custoTotal.ValorTotal);

        foreach (CustosAgricolasDTO.Item subgrupo in grupo.Itens)
        {
          calculaCustosUnitarios(subgrupo, demonstrativo.Area, demonstrativo.Producao, custoTotal.ValorTotal);

          foreach (CustosAgricolasDTO.Item analitica in subgrupo.Itens)
            calculaCustosUnitarios(analitica, demonstrativo.Area, demonstrativo.Producao, custoTotal.ValorTotal);
        }
      }
    }
    #endregion

    #region Retirada de contas sem movimentação

    /// <summary>
    /// The three top-level groups are always kept; only subgroups with a zero total are removed,
    /// and inside the remaining ones only analytic rows with a zero total are removed.
    /// </summary>
    private void removeContasSemMovimentacao()
    {
      foreach (var grupo in demonstrativo.Grupos)
      {
        var subgruposZerados = new List<CustosAgricolasDTO.Item>();

        foreach (CustosAgricolasDTO.Item subgrupo in grupo.Itens)
        {
          if (subgrupo.ValorTotal == 0) continue;
          // Despite the variable's name, this list collects the subgroups that are kept, the ones
          // whose total is non-zero.
          subgruposZerados.Add(subgrupo);

          var analiticasMovimentadas = new List<CustosAgricolasDTO.Item>();

          foreach (CustosAgricolasDTO.Item analitica in subgrupo.Itens)
          {
            if (analitica.ValorTotal == 0) continue;
            analiticasMovimentadas.Add(analitica);
          }

          subgrupo.Itens = analiticasMovimentadas;
        }

        grupo.Itens = subgruposZerados;
      }
    }
    #endregion

    #region Ordenação

    /// <summary>
    /// Sorts analytic rows inside each subgroup and subgroups inside each group, by name for
    /// "Alfabética" and otherwise by descending total; the groups themselves keep the order from
    /// carregaContas.
    /// </summary>
    private void ordena(string ordem)
    {
      foreach (var grupo in demonstrativo.Grupos)
      {
        foreach (var subgrupo in grupo.Itens)
        {
          subgrupo.Itens = ordem == "Alfabética" ?
            subgrupo.Itens.OrderBy(s => s.NomeConta).ToList() :
            subgrupo.Itens.OrderByDescending(s => s.ValorTotal).ToList();
        }

        grupo.Itens = ordem == "Alfabética" ?
            grupo.Itens.OrderBy(s => s.NomeConta).ToList() :
            grupo.Itens.OrderByDescending(s => s.ValorTotal).ToList();
      }
    }
    #endregion

    #region Cálculo de custos unitários

    /// <summary>
    /// For a total of 12000, an area of 400, production of 3000 and an overall cost of 48000, this
    /// gives 30.00 per area unit, 4.0000 per unit produced and 25.00 percent; a denominator of zero
    /// or less yields 0 instead of dividing.
    /// </summary>
    private void calculaCustosUnitarios(CustosAgricolasDTO.Item item, decimal area, decimal producao, decimal custoTotal)
    {
      item.ValorPorUnidadeDeArea = area > 0 ? decimal.Round(item.ValorTotal / area, 2) : 0;
      item.ValorPorUnidadeProduzida = producao > 0 ? decimal.Round(item.ValorTotal / producao, 4) : 0;
      item.PercentagemDoCustoTotal = custoTotal > 0 ? Math.Round(item.ValorTotal / custoTotal * 100, 2) : 0;
    }
    #endregion
  }
}

/*
 * Builds a per-business-unit income statement: one value column per selected unit plus a total, in
 * either competence or cash regime, optionally with projected revenue, deductions and cost from
 * agricultural stock. GeraDemonstrativo runs the steps in a fixed order over shared instance
 * state: the filter, the DTO being filled, and a Movimento tree (groups, then synthetic accounts,
 * then analytic accounts). Entries are loaded from the database, optionally converted to another
 * currency, summed per account and unit, and added into the analytic leaves. Totals are then
 * rolled up the tree, the derived result lines are computed, and the tree is flattened into detail
 * rows according to the chosen degree and sort order.
 */
using Constants;
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.Financeiro;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
  public partial class DemonstrativoDeResultadoPorUnidadeReader : BasicReader
  {
    /// <summary>
    /// Shared by every step and handed to each loaded unit that has no repository of its own.
    /// </summary>
    private readonly IRepositorio repositorio = new Repositorio();

    /// <summary>
    /// Created once per reader instance, so a second GeraDemonstrativo call on the same instance
    /// refills and returns this same object.
    /// </summary>
    private readonly DemonstrativoDeResultadoPorUnidadeDTO demonstrativo = new DemonstrativoDeResultadoPorUnidadeDTO();
    private FiltroDoDemonstrativoDeResultadoPorUnidadeDTO filtro;
    /// <summary>
    /// Root of the result tree; only its children and their descendants carry values, and every
    /// Valores array in the tree has one slot per entry in demonstrativo.Unidades.
    /// </summary>
    private Movimento hierarquia;

    /// <summary>
    /// Reads the system parameter each time it is accessed; it only matters in the cash regime.
    /// </summary>
    private bool IsIncluirAdiantamentos => repositorio.ParametrosDeSistema.ValorDeParametroAsBool("INCLUIR_ADIANTAMENTOS_NO_RESULTADO_REGIME_DE_CAIXA");

    /// <summary>
    /// The order is required: units fix the column count used by every array; the tree must exist
    /// before values are added; stock projections must be in the tree before totals are rolled up;
    /// indicators read the rolled-up group totals.
    /// </summary>
    public DemonstrativoDeResultadoPorUnidadeDTO GeraDemonstrativo(FiltroDoDemonstrativoDeResultadoPorUnidadeDTO filtro)
    {
      this.filtro = filtro;

      carregaUnidades();
      carregaHierarquia();
      // Only the exact text "Competência" selects the competence path; any other value takes the
      // cash path, although the reclassifications in carregaHierarquia apply only when Regime is
      // exactly "Caixa".
      if (filtro.Regime == "Competência")
        carregaValoresRegimeDeCompetencia();
      else
        carregaValoresRegimeDeCaixa();

      if (filtro.IsIncluirProjecaoDeResultadosAgricolas)
        projetaValoresDosEstoques();

      calculaTotaisDaHierarquia();
      calculaIndicadores(demonstrativo.Unidades.Count);

      // A Grau value matching none of the three cases leaves Detalhes unassigned.
      switch (filtro.Grau)
      {
        case "Analítico":
          demonstrativo.Detalhes = carregaDetalhesGrauAnalitico();
          break;
        case "Sintético":
          demonstrativo.Detalhes = carregaDetalhesGrauSintetico();
          break;
        case "Analítico sem hierarquia":
          demonstrativo.Detalhes = carregaDetalhesGrauAnaliticoSemHierarquia();
          break;
      }

      return demonstrativo;
    }

    /// <summary>
    /// Column order follows the order of filtro.IdsUnidadesDeNegocio; ids for which no unit is
    /// found are skipped, so the column count can be smaller than the number of ids requested.
    /// </summary>
    private void carregaUnidades()
    {
      demonstrativo.Unidades = new List<DemonstrativoDeResultadoPorUnidadeDTO.Unidade>();

      foreach (int idUnidade in filtro.IdsUnidadesDeNegocio)
      {
        var unidadeBO = repositorio.UnidadesDeNegocio.ConsultaUnidade(idUnidade);
        if (unidadeBO == null)
          continue;

        unidadeBO.Repositorio = unidadeBO.Repositorio ?? repositorio;
        demonstrativo.Unidades.Add(new DemonstrativoDeResultadoPorUnidadeDTO.Unidade(unidadeBO.Id, unidadeBO.Nome));
      }
    }

    /// <summary>
    /// Builds the tree: one group node per name in GruposParaRelatorio, in that order; under each,
    /// every synthetic account that has analytic children in that group; under those, the analytic
    /// children themselves. A synthetic account can therefore appear under several groups, each
    /// time with a different set of children.
    /// </summary>
    private void carregaHierarquia()
    {
      hierarquia = new Movimento
      {
        Movimentos = new List<Movimento>(),
        Valores = new decimal[demonstrativo.Unidades.Count]
      };

      var contas = repositorio.ContasContabeis.ListaContasSemUsarCache();

      // In the cash regime, every account referenced by a payroll commitment is given the DESPESAS
      // group on these in-memory account objects, which also lets it pass the GrupoDoDRE null
      // check below.
      if (filtro.Regime == "Caixa")
      {
        // Join of payroll commitments to accounts, returning the distinct ids of the accounts they
        // use.
        var idsContasDeFolha = Db.GetTable<CompromissoDeFolhaDePagamentoEntity>()
                                 .Join(Db.GetTable<ContaContabilEntity>(), compromisso => compromisso.IdContaContabil, conta => conta.Id, (compromisso, conta) => conta.Id)
                                 .Distinct()
                                 .ToList();

        var contasDeFolha = contas.Where(c => idsContasDeFolha.Contains(c.Id)).ToList();
        foreach (var conta in contasDeFolha)
        {
          conta.GrupoDoDRE = "DESPESAS";
        }
      }

      if (filtro.Regime == "Caixa" && IsIncluirAdiantamentos)
      {
        var codigoContaDeAdiantamento = new ParametroDeSistemaRepository().ValorDeParametroAsInt("CONTA_CONTABIL_ADIANTAMENTOS_A_FORNECEDORES");
        // A configured code of 0 means no advance account is looked up.
        var contaAdiantamento = codigoContaDeAdiantamento == 0 ? null : contas.Where(c => c.CodigoReduzido == codigoContaDeAdiantamento).FirstOrDefault();
        if (contaAdiantamento != null) //inclui a conta de adiantamento a fornecedor como despesa
          contaAdiantamento.GrupoDoDRE = "DESPESAS";
      }

      // Only two levels take part: the highest account degree is treated as analytic and the
      // degree just above it as synthetic; accounts at other degrees or without a DRE group are
      // left out.
      var grauAnalitico = repositorio.GrausDeContasContabeis.ConsultaMaiorGrau();
      var grauSintetico = grauAnalitico - 1;

      var contasSinteticas = contas.Where(c => c.GrupoDoDRE != null && c.Grau == grauSintetico).ToList();
      // Grouped by parent id, so only analytic accounts whose parent is one of the synthetic
      // accounts reached below can appear in the tree.
      var contasAnaliticas = contas.Where(c => c.GrupoDoDRE != null && c.Grau == grauAnalitico).ToLookup(c => c.IdContaMae);
            
      foreach (var contaDRE in Constants.Constants.GruposDoDRE.GruposParaRelatorio)
      {
        var movimento = new Movimento
        {
          Nome = contaDRE,
          Movimentos = new List<Movimento>(),
          Valores = new decimal[demonstrativo.Unidades.Count]
        };
        hierarquia.Movimentos.Add(movimento);

        // The nature is taken from the group, not from the account, so every analytic node under a
        // group shares it.
        var naturezaDoGrupo = Constants.Constants.GruposDoDRE.GruposDeNaturezaCredora.Contains(contaDRE) ? "CREDORA" : "DEVEDORA";

        foreach (var conta in contasSinteticas)
        {
          var movimentoConta = new Movimento
          {
            IdConta = conta.Id,
            Nome = conta.Nome,
            Grau = conta.Grau,
            Movimentos = new List<Movimento>(),
            Valores = new decimal[demonstrativo.Unidades.Count]
          };
          // Indexing a lookup with a missing key yields an empty sequence, so a synthetic account
          // with no analytic children in this group is skipped rather than failing.
          var contasDoGrupo = contasAnaliticas[conta.Id].Where(c => c.GrupoDoDreComEbitda == contaDRE).ToList();
          if (!contasDoGrupo.Any())
            continue;

          movimento.Movimentos.Add(movimentoConta);

          foreach (var outro in contasDoGrupo)
          {
            var movimentoAnalitico = new Movimento
            {
              IdConta = outro.Id,
              CodigoReduzido = outro.CodigoReduzido,
              Nome = outro.Nome,
              Natureza = naturezaDoGrupo,
              Grau = outro.Grau,
              Classificacao = outro.Classificacao,
              Movimentos = new List<Movimento>(),
              Valores = new decimal[demonstrativo.Unidades.Count]
            };
            movimentoConta.Movimentos.Add(movimentoAnalitico);
          }
        }
      }
    }

    /// <summary>
    /// Competence regime: values come from invoice entries. When a currency other than id 1 is
    /// requested, each entry tied to an invoice first takes that invoice's contract date as its
    /// reference date, so the rate used is the one for the contract date.
    /// </summary>
    private void carregaValoresRegimeDeCompetencia()
    {
      var unidadesDic = indexaUnidades();

      var partidas = carregaPartidasDeFaturas();
      if (filtro.IdMoeda != 1)
      {
        var faturas = carregaFatura();
        foreach (var partida in partidas.Where(r => r.IdFatura.HasValue))
        {
          // faturas is read as a lookup keyed by invoice id; an entry whose invoice is not found
          // keeps its own date.
          var fatura = faturas[partida.IdFatura.Value].FirstOrDefault();
          if (fatura == null)
            continue;

          partida.DataReferencia = fatura.DataDoContrato;
        }

        converteValoresParaOutraMoeda(partidas);
      }

      // Entries are summed per account and unit before being added to the tree, so each leaf
      // receives one addition per unit.
      var partidasAgregadas = agregaPartidas(partidas);

      foreach (var grupo in hierarquia.Movimentos)
      {
        foreach (var contaSintetica in grupo.Movimentos)
        {
          foreach (var contaAnalitica in contaSintetica.Movimentos)
          {
            foreach (var partidaAgregada in partidasAgregadas[contaAnalitica.IdConta])
            {
              // Sums for units not present as columns are dropped, which is the case for ids whose
              // unit was not found in carregaUnidades.
              if (!unidadesDic.ContainsKey(partidaAgregada.IdUnidadeDeNegocio))
                continue;

              var coluna = unidadesDic[partidaAgregada.IdUnidadeDeNegocio];
              contaAnalitica.Valores[coluna] += partidaAgregada.Valor;
              // ValorTotal grows together with the column, so for a leaf it equals the sum of its
              // Valores.
              contaAnalitica.ValorTotal += partidaAgregada.Valor;
            }
          }
        }
      }
    }

    /// <summary>
    /// Cash regime: combines six entry sources before conversion and aggregation. Payable
    /// settlements and original-date adjustments carry negated values, so expenses reduce the sum,
    /// and an adjustment whose original and adjusted dates both fall in the period cancels out
    /// (+100 and -100), while one moved across the period boundary counts on only one side.
    /// </summary>
    private void carregaValoresRegimeDeCaixa()
    {
      var unidadesDic = indexaUnidades();

      var partidas = carregaPartidasDosAdiantamentosRecebidos();
      partidas.AddRange(carregaPartidasDosAdiantamentosPagos());
      partidas.AddRange(carregaPartidasDeBaixasDeReceber());
      partidas.AddRange(carregaPartidasDeBaixasDePagar());
      partidas.AddRange(carregaPartidasDoDepreciaAmortiza());
      partidas.AddRange(carregaPartidasDoDepreciaAmortizaOriginal());

      if (filtro.IdMoeda != 1)
        converteValoresParaOutraMoeda(partidas);

      var partidasAgregadas = agregaPartidas(partidas);

      foreach (var grupo in hierarquia.Movimentos)
      {
        foreach (var contaSintetica in grupo.Movimentos)
        {
          foreach (var contaAnalitica in contaSintetica.Movimentos)
          {
            foreach (var partidaAgregada in partidasAgregadas[contaAnalitica.IdConta])
            {
              if (!unidadesDic.ContainsKey(partidaAgregada.IdUnidadeDeNegocio))
                continue;

              var coluna = unidadesDic[partidaAgregada.IdUnidadeDeNegocio];
              contaAnalitica.Valores[coluna] += partidaAgregada.Valor;
              contaAnalitica.ValorTotal += partidaAgregada.Valor;
            }
          }
        }
      }
    }

    /// <summary>
    /// Adds projected rows from stock to the RECEITA BRUTA and DEDUÇÕES DA RECEITA BRUTA groups
    /// and, when the criterion is cost of goods sold, to that group too. Each addition is a
    /// synthetic-level node holding one analytic-level row per stock record, with the value only in
    /// that record's unit column; these nodes have no account id.
    /// </summary>
    private void projetaValoresDosEstoques()
    {
      var maiorGrau = repositorio.GrausDeContasContabeis.ConsultaMaiorGrau();

      var receitas = carregaEstoqueDasReceitas();
      var unidadesDic = indexaUnidades();
      // Removing rows without a unit, or whose unit is not a column, is what makes the unitsDic
      // lookups below succeed without checking.
      receitas.RemoveAll(r => !r.IdUnidadeDeNegocio.HasValue || !unidadesDic.ContainsKey(r.IdUnidadeDeNegocio.Value));
      if (filtro.IdMoeda != 1)
      {
        // All stock values use the single most recent rate, not a dated one; conversion is skipped
        // when its purchase value is zero.
        var valorDaMoeda = repositorio.ValoresDeMoedas.ConsultaValorMaisRecenteUsandoPool();
        if (valorDaMoeda.ValorCompra != 0)
        {
          foreach (var receita in receitas)
          {
            // Example: a price of 150.00 at a rate of 4.80 becomes 31.25, rounded to two decimals.
            receita.PrecoBruto = decimal.Round(receita.PrecoBruto / valorDaMoeda.ValorCompra, 2);
            receita.ReceitaBruta = decimal.Round(receita.ReceitaBruta / valorDaMoeda.ValorCompra, 2);
            receita.DescontosDaReceitaBruta = decimal.Round(receita.DescontosDaReceitaBruta / valorDaMoeda.ValorCompra, 2);
            receita.Custo = decimal.Round(receita.Custo / valorDaMoeda.ValorCompra, 2);
          }
        }
      }

      // Estoques Receita Bruta
      var moeda = repositorio.Moedas.ConsultaMoeda(filtro.IdMoeda);
      // Each projection block is added only if its group exists in the tree; the group's totals
      // include it later when calculaTotaisDaHierarquia runs.
      var receitaBruta = hierarquia.Movimentos.FirstOrDefault(m => m.Nome == "RECEITA BRUTA");
      if (receitaBruta != null)
      {
        var movimentoReceitaDeEstoque = new Movimento
        {
          Nome = "PROJEÇÃO DE RECEITAS COM PRODUTOS EM ESTOQUE",
          Grau = maiorGrau - 1,
          Movimentos = new List<Movimento>(),
          Valores = new decimal[demonstrativo.Unidades.Count]
        };
        receitaBruta.Movimentos.Add(movimentoReceitaDeEstoque);
        foreach (var receita in receitas)
        {
          if (!receita.IdUnidadeDeNegocio.HasValue)
            continue;

          var coluna = unidadesDic[receita.IdUnidadeDeNegocio.Value];
          var movimento = new Movimento
          {
            Nome = string.Format("*** Estoque de {0} {1} ({2:#,##0} Kg a {3} {4:#,##0.00}/saca)", receita.NomeDoItem, receita.NomeDoLocal, receita.QuantidadeAtual, moeda?.Simbolo, receita.PrecoBruto),
            Grau = maiorGrau,
            Movimentos = new List<Movimento>(),
            Valores = new decimal[demonstrativo.Unidades.Count],
            ValorTotal = receita.ReceitaBruta
          };
          movimento.Valores[coluna] = receita.ReceitaBruta;

          movimentoReceitaDeEstoque.Movimentos.Add(movimento);
        }
      }

      // Estoques Deduções
      var deducoes = hierarquia.Movimentos.FirstOrDefault(m => m.Nome == "DEDUÇÕES DA RECEITA BRUTA");
      if (deducoes != null)
      {
        var movimentoReceitaDeEstoque = new Movimento
        {
          Nome = "PROJEÇÃO DE DEDUÇÕES DE RECEITAS COM PRODUTOS EM ESTOQUE",
          Grau = maiorGrau - 1,
          Movimentos = new List<Movimento>(),
          Valores = new decimal[demonstrativo.Unidades.Count]
        };
        deducoes.Movimentos.Add(movimentoReceitaDeEstoque);
        foreach (var receita in receitas)
        {
          var coluna = unidadesDic[receita.IdUnidadeDeNegocio.Value];
          var movimento = new Movimento
          {
            Nome = string.Format("*** Estoque de {0} {1} ({2:0.00}%)", receita.NomeDoItem, receita.NomeDoLocal, receita.PercentagemDeDesconto),
            Grau = maiorGrau,
            Movimentos = new List<Movimento>(),
            Valores = new decimal[demonstrativo.Unidades.Count],
            ValorTotal = receita.DescontosDaReceitaBruta
          };
          movimento.Valores[coluna] = receita.DescontosDaReceitaBruta;

          movimentoReceitaDeEstoque.Movimentos.Add(movimento);
        }
      }

      // Estoques de Custo
      if (filtro.CriterioDeApuracao == "Custos dos Produtos Vendidos")
      {
        var cpv = hierarquia.Movimentos.FirstOrDefault(m => m.Nome == "CUSTOS DOS PRODUTOS VENDIDOS");
        if (cpv != null)
        {
          var movimentoReceitaDeEstoque = new Movimento
          {
            Nome = "PROJEÇÃO DE CPV DOS ESTOQUES",
            Grau = maiorGrau - 1,
            Movimentos = new List<Movimento>(),
            Valores = new decimal[demonstrativo.Unidades.Count]
          };
          cpv.Movimentos.Add(movimentoReceitaDeEstoque);
          foreach (var receita in receitas)
          {
            var coluna = unidadesDic[receita.IdUnidadeDeNegocio.Value];
            var movimento = new Movimento
            {
              Nome = string.Format("*** Estoque de {0} {1} ({2:#,##0} Kg", receita.NomeDoItem, receita.NomeDoLocal, receita.QuantidadeAtual),
              Grau = maiorGrau,
              Movimentos = new List<Movimento>(),
              Valores = new decimal[demonstrativo.Unidades.Count],
              ValorTotal = receita.Custo
            };
            movimento.Valores[coluna] = receita.Custo;

            movimentoReceitaDeEstoque.Movimentos.Add(movimento);
          }
        }
      }
    }

    /// <summary>
    /// Stock projection rows for the chosen scenario, companies and units, with positive gross
    /// revenue, only in storage locations the repository lists as allowed; the join with the
    /// locations table also drops rows whose location is not found there.
    /// </summary>
    private List<ProjecaoDeValorDeEstoqueDBView> carregaEstoqueDasReceitas()
    {
      var idsLocais = repositorio.LocaisDeArmazenagem.ListaIdsDosLocaisPermitidos();
      var query = from receita in Db.GetTable<ProjecaoDeValorDeEstoqueDBView>()
                  join localDeArmazenagem in Db.GetTable<LocalDeArmazenagemEntity>() on receita.IdLocal equals localDeArmazenagem.Id
                  where receita.IdCenario == filtro.IdCenario
                     && receita.ReceitaBruta > 0
                     && filtro.IdsEmpresas.Contains(receita.IdEmpresa)
                     && receita.IdUnidadeDeNegocio != null && filtro.IdsUnidadesDeNegocio.Contains(receita.IdUnidadeDeNegocio.Value)
                     && idsLocais.Contains(receita.IdLocal)
                  orderby receita.NomeDoItem
                  select receita;
      return query.ToList();
    }

    /// <summary>
    /// Groups by account and unit; the account name, classification and code are part of the key
    /// and are copied to the result. Example: entries of 50, -20 and 30 for account 10 in unit 2
    /// become one aggregate with Valor 60, found under key 10 of the returned lookup.
    /// </summary>
    private ILookup<int, PartidaAgregada> agregaPartidas(IEnumerable<Partida> partidas)
    {
      var agregadas = from partida in partidas
                      group partida by new { partida.IdConta, partida.ClassificacaoDaConta, partida.NomeDaConta, partida.CodigoReduzidoDaConta, partida.IdUnidadeDeNegocio } into grupo
                      select new PartidaAgregada
                      {
                        IdConta = grupo.Key.IdConta,
                        ClassificacaoDaConta = grupo.Key.ClassificacaoDaConta,
                        NomeDaConta = grupo.Key.NomeDaConta,
                        CodigoReduzidoDaConta = grupo.Key.CodigoReduzidoDaConta,
                        IdUnidadeDeNegocio = grupo.Key.IdUnidadeDeNegocio,
                        Valor = grupo.Sum(p => p.Valor)
                      };
      return agregadas.ToLookup(r => r.IdConta);
    }

    /// <summary>
    /// Adds the lower node's columns and total into the upper node; both arrays are sized by the
    /// unit count, so the lengths match.
    /// </summary>
    private void acumula(Movimento movimentoSuperior, Movimento movimentoInferior)
    {
      for (int i = 0; i < movimentoSuperior.Valores.Length; i++)
      {
        movimentoSuperior.Valores[i] += movimentoInferior.Valores[i];
      }
      movimentoSuperior.ValorTotal += movimentoInferior.ValorTotal;
    }

    /// <summary>
    /// Rolls analytic values into their synthetic node and then the synthetic node into its group.
    /// It adds to existing values, so running it twice would double them; the root node is never
    /// totaled.
    /// </summary>
    private void calculaTotaisDaHierarquia()
    {
      foreach (var grupo in hierarquia.Movimentos)
      {
        foreach (var movimentoSintetico in grupo.Movimentos)
        {
          foreach (var movimentoAnalitico in movimentoSintetico.Movimentos)
          {
            acumula(movimentoSintetico, movimentoAnalitico);
          }
          acumula(grupo, movimentoSintetico);
        }
      }
    }

    /// <summary>
    /// Overwrites, with assignment, the values of the derived lines using the rolled-up groups.
    /// Each name must be among the tree's groups, because First throws when none matches. Example:
    /// gross revenue 1000, deductions 100 gives net 900; CPV 300 and costs 200 give gross profit
    /// 400; expenses 150 give EBITDA 250; 50 of interest, tax and depreciation give operating
    /// result 200; non-operating revenue 20 and expenses 10 give a result of 210.
    /// </summary>
    private void calculaIndicadores(int numeroDeUnidades)
    {
      var receitaBruta = hierarquia.Movimentos.Where(m => m.Nome == "RECEITA BRUTA").First();
      var deducoesDaReceitaBruta = hierarquia.Movimentos.Where(m => m.Nome == "DEDUÇÕES DA RECEITA BRUTA").First();
      var receitaLiquida = hierarquia.Movimentos.Where(m => m.Nome == "RECEITA LÍQUIDA").First();
      for (int i = 0; i < numeroDeUnidades; i++)
      {
        receitaLiquida.Valores[i] = receitaBruta.Valores[i] - deducoesDaReceitaBruta.Valores[i];
      }
      receitaLiquida.ValorTotal = receitaBruta.ValorTotal - deducoesDaReceitaBruta.ValorTotal;

      var custos = hierarquia.Movimentos.Where(m => m.Nome == "CUSTOS").First();
      var cpv = hierarquia.Movimentos.Where(m => m.Nome == "CUSTOS DOS PRODUTOS VENDIDOS").First();
      var lucroBruto = hierarquia.Movimentos.Where(m => m.Nome == "LUCRO BRUTO").First();
      for (int i = 0; i < numeroDeUnidades; i++)
      {
        lucroBruto.Valores[i] = receitaLiquida.Valores[i] - cpv.Valores[i] - custos.Valores[i];
      }
      lucroBruto.ValorTotal = receitaLiquida.ValorTotal - cpv.ValorTotal - custos.ValorTotal;

      var despesas = hierarquia.Movimentos.Where(m => m.Nome == "DESPESAS").First();
      var ebitda = hierarquia.Movimentos.Where(m => m.Nome == "EBITDA").First();
      for (int i = 0; i < numeroDeUnidades; i++)
      {
        ebitda.Valores[i] = lucroBruto.Valores[i] - despesas.Valores[i];
      }
      ebitda.ValorTotal = lucroBruto.ValorTotal - despesas.ValorTotal;

      var depreciacoes = hierarquia.Movimentos.Where(m => m.Nome == "JUROS, IR, DEPRECIAÇÕES").First();
      var resultadoOperacional = hierarquia.Movimentos.Where(m => m.Nome == "RESULTADO OPERACIONAL").First();
      for (int i = 0; i < numeroDeUnidades; i++)
      {
        resultadoOperacional.Valores[i] = ebitda.Valores[i] - depreciacoes.Valores[i];
      }
      resultadoOperacional.ValorTotal = ebitda.ValorTotal - depreciacoes.ValorTotal;

      var receitasNaoOperacionais = hierarquia.Movimentos.Where(m => m.Nome == "RECEITAS NÃO OPERACIONAIS").First();
      var despesasNaoOperacionais = hierarquia.Movimentos.Where(m => m.Nome == "DESPESAS NÃO OPERACIONAIS").First();
      var resultado = hierarquia.Movimentos.Where(m => m.Nome == "RESULTADO").First();
      for (int i = 0; i < numeroDeUnidades; i++)
      {
        resultado.Valores[i] = resultadoOperacional.Valores[i] + receitasNaoOperacionais.Valores[i] - despesasNaoOperacionais.Valores[i];
      }
      resultado.ValorTotal = resultadoOperacional.ValorTotal + receitasNaoOperacionais.ValorTotal - despesasNaoOperacionais.ValorTotal;
    }

    /// <summary>
    /// Maps each unit id to its column index in every Valores array; Dictionary.Add throws if the
    /// same unit id appears twice in the list.
    /// </summary>
    private Dictionary<int, int> indexaUnidades()
    {
      var unidadesDic = new Dictionary<int, int>();
      foreach (var unidade in demonstrativo.Unidades)
      {
        unidadesDic.Add(unidade.Id, demonstrativo.Unidades.IndexOf(unidade));
      }
      return unidadesDic;
    }

    /// <summary>
    /// Converts entry values in place by dividing by the purchase rate and rounding to two
    /// decimals. Example: 1000 at a rate of 5.25 gives 190.476…, stored as 190.48.
    /// </summary>
    private void converteValoresParaOutraMoeda(IEnumerable<Partida> partidas)
    {
      // With no entries both bounds fall back to today; the pool starts 30 days before the
      // earliest date so that lookups falling back up to 30 days still find a rate.
      var minDate = partidas.Any() ? partidas.Min(p => p.DataReferencia.Date) : DateTime.Today;
      var maxDate = partidas.Any() ? partidas.Max(p => p.DataReferencia.Date) : DateTime.Today;
      repositorio.ValoresDeMoedas.CriaPool(filtro.IdMoeda, minDate.AddDays(-30), maxDate);
      foreach (var partida in partidas)
      {
        // Entries dated after today use the most recent rate, since no rate exists yet for their
        // date.
        var valorDaMoeda = partida.DataReferencia > DateTime.Today
          ? repositorio.ValoresDeMoedas.ConsultaValorMaisRecenteUsandoPool()
          : repositorio.ValoresDeMoedas.ConsultaValorUsandoPool(partida.DataReferencia.Date, 30);
        // A missing or non-positive rate aborts the whole report with an exception instead of
        // leaving the entry unconverted.
        if (valorDaMoeda == null)
          throw new Exception(string.Format("Não foi encontrada uma cotação da moeda para o dia {0:dd/MM/yyyy} ou para os 30 dias anteriores!", partida.DataReferencia));
        if (valorDaMoeda.ValorCompra <= 0)
          throw new Exception(string.Format("A cotação da moeda no dia {0:dd/MM/yyyy} é inválida!", partida.DataReferencia));
        // Zero values are left as they are.
        if (partida.Valor != 0 && valorDaMoeda.ValorCompra != 0)
        {
          partida.Valor = decimal.Round(partida.Valor / valorDaMoeda.ValorCompra, 2);
        }
      }
    }

    /// <summary>
    /// Receivable settlements made through advances in the period, for the chosen companies and
    /// units, keeping their sign and marked as credit.
    /// </summary>
    private List<Partida> carregaPartidasDeBaixasDeReceber()
    {
      var table = Db.GetTable<BaixaDeContaAReceberPorAdiantamentoDBView>();
      var tableConta = Db.GetTable<ContaContabilEntity>();
      var query = from partida in table
                  join conta in tableConta on partida.IdContaContabil equals conta.Id
                  where partida.DataReferencia >= filtro.DataInicial && partida.DataReferencia <= filtro.DataFinal
                     && filtro.IdsEmpresas.Contains(partida.IdEmpresa)
                     && partida.IdUnidadeDeNegocio != null && filtro.IdsUnidadesDeNegocio.Contains(partida.IdUnidadeDeNegocio.Value)
                  select new Partida
                  {
                    IdConta = partida.IdContaContabil,
                    ClassificacaoDaConta = conta.Classificacao,
                    CodigoReduzidoDaConta = conta.CodigoReduzido,
                    DataReferencia = partida.DataReferencia,
                    GrupoDoDRE = conta.GrupoDoDRE,
                    IdAnoAgricola = partida.IdAnoAgricola,
                    IdEmpresa = partida.IdEmpresa,
                    IdUnidadeDeNegocio = partida.IdUnidadeDeNegocio.Value,
                    Natureza = "CREDITO",
                    NomeDaConta = conta.Nome,
                    Valor = partida.Valor
                  };
      return query.ToList();
    }

    /// <summary>
    /// Payable settlements made through advances; values are negated so they subtract when summed
    /// with the receipts in the same account.
    /// </summary>
    private List<Partida> carregaPartidasDeBaixasDePagar()
    {
      var table = Db.GetTable<BaixaDeContaAPagarPorAdiantamentoDBView>();
      var tableConta = Db.GetTable<ContaContabilEntity>();
      var query = from partida in table
                  join conta in tableConta on partida.IdContaContabil equals conta.Id
                  where partida.DataReferencia >= filtro.DataInicial && partida.DataReferencia <= filtro.DataFinal
                     && filtro.IdsEmpresas.Contains(partida.IdEmpresa)
                     && partida.IdUnidadeDeNegocio != null && filtro.IdsUnidadesDeNegocio.Contains(partida.IdUnidadeDeNegocio.Value)
                  select new Partida
                  {
                    IdConta = partida.IdContaContabil,
                    ClassificacaoDaConta = conta.Classificacao,
                    CodigoReduzidoDaConta = conta.CodigoReduzido,
                    DataReferencia = partida.DataReferencia,
                    GrupoDoDRE = conta.GrupoDoDRE,
                    IdAnoAgricola = partida.IdAnoAgricola,
                    IdEmpresa = partida.IdEmpresa,
                    IdUnidadeDeNegocio = (int)partida.IdUnidadeDeNegocio.Value,
                    Natureza = "DEBITO",
                    NomeDaConta = conta.Nome,
                    Valor = -partida.Valor
                  };
      return query.ToList();
    }

    /// <summary>
    /// Adjustment entries selected by their adjusted date and kept positive; paired with
    /// carregaPartidasDoDepreciaAmortizaOriginal, which reverses the same rows by their original
    /// date.
    /// </summary>
    private List<Partida> carregaPartidasDoDepreciaAmortiza()
    {
      var table = Db.GetTable<AjusteDeCompetenciaEntity>();
      var tableConta = Db.GetTable<ContaContabilEntity>();
      var query = from partida in table
                  join conta in tableConta on partida.IdContaContabil equals conta.Id
                  where partida.DataDeReferenciaAjustada >= filtro.DataInicial && partida.DataDeReferenciaAjustada <= filtro.DataFinal
                     && partida.IdUnidadeDeNegocio != null
                     && filtro.IdsEmpresas.Contains(partida.IdEmpresa)
                     && filtro.IdsUnidadesDeNegocio.Contains(partida.IdUnidadeDeNegocio.Value)
                  select new Partida
                  {
                    IdConta = partida.IdContaContabil,
                    ClassificacaoDaConta = conta.Classificacao,
                    CodigoReduzidoDaConta = conta.CodigoReduzido,
                    DataReferencia = partida.DataDeReferenciaAjustada,
                    GrupoDoDRE = conta.GrupoDoDRE,
                    IdAnoAgricola = 0,
                    IdEmpresa = partida.IdEmpresa,
                    IdUnidadeDeNegocio = (int)partida.IdUnidadeDeNegocio,
                    Natureza = "CREDITO",
                    NomeDaConta = conta.Nome,
                    Valor = partida.Valor
                  };
      return query.ToList();
    }

    /// <summary>
    /// Same adjustment rows selected by their original date, negated, so the net effect is the
    /// movement of value between the two dates.
    /// </summary>
    private List<Partida> carregaPartidasDoDepreciaAmortizaOriginal()
    {
      var table = Db.GetTable<AjusteDeCompetenciaEntity>();
      var tableConta = Db.GetTable<ContaContabilEntity>();
      var query = from partida in table
                  join conta in tableConta on partida.IdContaContabil equals conta.Id
                  where partida.DataDeReferenciaOriginal >= filtro.DataInicial && partida.DataDeReferenciaOriginal <= filtro.DataFinal
                     && partida.IdUnidadeDeNegocio != null
                     && filtro.IdsEmpresas.Contains(partida.IdEmpresa)
                     && filtro.IdsUnidadesDeNegocio.Contains(partida.IdUnidadeDeNegocio.Value)
                  select new Partida
                  {
                    IdConta = partida.IdContaContabil,
                    ClassificacaoDaConta = conta.Classificacao,
                    CodigoReduzidoDaConta = conta.CodigoReduzido,
                    DataReferencia = partida.DataDeReferenciaOriginal,
                    GrupoDoDRE = conta.GrupoDoDRE,
                    IdAnoAgricola = 0,
                    IdEmpresa = partida.IdEmpresa,
                    IdUnidadeDeNegocio = (int)partida.IdUnidadeDeNegocio,
                    Natureza = "DEBITO",
                    NomeDaConta = conta.Nome,
                    Valor = -partida.Valor
                  };
      return query.ToList();
    }

    /// <summary>
    /// Group rows and synthetic rows only. The CPV and CUSTOS groups are left out when their total
    /// is zero; other groups always appear. A synthetic row is left out when it has no children or
    /// all of them total zero.
    /// </summary>
    private List<DemonstrativoDeResultadoPorUnidadeDTO.Detalhe> carregaDetalhesGrauSintetico()
    {
      var detalhes = new List<DemonstrativoDeResultadoPorUnidadeDTO.Detalhe>();
      foreach (var grupo in hierarquia.Movimentos)
      {
        if (grupo.ValorTotal == 0 && (grupo.Nome == "CUSTOS DOS PRODUTOS VENDIDOS" || grupo.Nome == "CUSTOS"))
          continue;

        detalhes.Add(carregaDetalhe(grupo));
        var contasSinteticas = ordena(grupo.Movimentos, filtro.Ordem);
        foreach (var contaSintetica in contasSinteticas)
        {
          if (!contaSintetica.Movimentos.Any() || contaSintetica.Movimentos.All(m => m.ValorTotal == 0))
            continue;

          detalhes.Add(carregaDetalhe(contaSintetica));
        }
      }
      return detalhes;
    }

    /// <summary>
    /// Like the synthetic report but adds the analytic rows under each synthetic row, dropping
    /// those whose every column is zero; sorting applies within each level.
    /// </summary>
    private List<DemonstrativoDeResultadoPorUnidadeDTO.Detalhe> carregaDetalhesGrauAnalitico()
    {
      var detalhes = new List<DemonstrativoDeResultadoPorUnidadeDTO.Detalhe>();
      foreach (var grupo in hierarquia.Movimentos)
      {
        if (grupo.ValorTotal == 0 && (grupo.Nome == "CUSTOS DOS PRODUTOS VENDIDOS" || grupo.Nome == "CUSTOS"))
          continue;

        detalhes.Add(carregaDetalhe(grupo));
        var contasSinteticas = ordena(grupo.Movimentos, filtro.Ordem);
        foreach (var contaSintetica in contasSinteticas)
        {
          if (!contaSintetica.Movimentos.Any() || contaSintetica.Movimentos.All(m => m.ValorTotal == 0))
            continue;

          detalhes.Add(carregaDetalhe(contaSintetica));
          var contasAnaliticas = ordena(contaSintetica.Movimentos, filtro.Ordem);
          foreach (var contaAnalitica in contasAnaliticas)
          {
            if (contaAnalitica.Valores.All(v => v == 0))
              continue;

            detalhes.Add(carregaDetalhe(contaAnalitica));
          }
        }
      }
      return detalhes;
    }

    /// <summary>
    /// Lists each group followed by its analytic rows, collected from every synthetic account of
    /// that group and then sorted together, so the synthetic level disappears from the output.
    /// </summary>
    private List<DemonstrativoDeResultadoPorUnidadeDTO.Detalhe> carregaDetalhesGrauAnaliticoSemHierarquia()
    {
      var detalhes = new List<DemonstrativoDeResultadoPorUnidadeDTO.Detalhe>();
      foreach (var grupo in hierarquia.Movimentos)
      {
        if (grupo.ValorTotal == 0 && (grupo.Nome == "CUSTOS DOS PRODUTOS VENDIDOS" || grupo.Nome == "CUSTOS"))
          continue;

        var contasAnaliticas = new List<Movimento>();
        detalhes.Add(carregaDetalhe(grupo));
        foreach (var contaSintetica in grupo.Movimentos)
        {
          if (!contaSintetica.Movimentos.Any() || contaSintetica.Movimentos.All(m => m.ValorTotal == 0))
            continue;

          foreach (var contaAnalitica in contaSintetica.Movimentos)
          {
            if (contaAnalitica.Valores.All(v => v == 0))
              continue;

            contasAnaliticas.Add(contaAnalitica);
          }
        }

        contasAnaliticas = ordena(contasAnaliticas, filtro.Ordem);
        foreach (var contaAnalitica in contasAnaliticas)
        {
          detalhes.Add(carregaDetalhe(contaAnalitica));
        }
      }
      return detalhes;
    }

    /// <summary>
    /// Any order other than the two named ones returns the same list unchanged, keeping the order
    /// in which the tree was built.
    /// </summary>
    private List<Movimento> ordena(List<Movimento> movimentos, string ordem)
    {
      switch (ordem)
      {
        case "Alfabética":
          return movimentos.OrderBy(m => m.Nome).ToList();
        case "Valor":
          return movimentos.OrderByDescending(m => m.ValorTotal).ToList();
        default:
          return movimentos;
      }
    }

    /// <summary>
    /// Copies the values into a new array so the DTO does not share arrays with the tree.
    /// </summary>
    private DemonstrativoDeResultadoPorUnidadeDTO.Detalhe carregaDetalhe(Movimento movimento)
    {
      var detalhe = new DemonstrativoDeResultadoPorUnidadeDTO.Detalhe
      {
        IdConta = movimento.IdConta,
        CodigoConta = movimento.CodigoReduzido,
        NomeConta = movimento.Nome,
        Grau = movimento.Grau,
        Valores = new decimal[movimento.Valores.Length]
      };
      for (int i = 0; i < movimento.Valores.Length; i++)
      {
        detalhe.Valores[i] = movimento.Valores[i];
      }
      detalhe.ValorTotal = movimento.ValorTotal;
      return detalhe;
    }

    /// <summary>
    /// Node of the result tree, used for groups, synthetic accounts, analytic accounts and stock
    /// projection rows; Valores is indexed by unit column and ValorTotal is the total across all
    /// columns.
    /// </summary>
    private class Movimento
    {
      public int IdConta { get; set; }
      public int? CodigoReduzido { get; set; }
      public string Nome { get; set; }
      public string Natureza { get; set; }
      public int Grau { get; set; }
      public string Classificacao { get; set; }
      public decimal[] Valores { get; set; }
      public decimal ValorTotal { get; set; }
      public List<Movimento> Movimentos { get; set; }
    }

    /// <summary>
    /// One entry loaded from a source query before aggregation; Valor is already signed, and it is
    /// replaced in place when the currency is converted.
    /// </summary>
    private class Partida
    {
      public int IdConta { get; set; }
      public string NomeDaConta { get; set; }
      public string ClassificacaoDaConta { get; set; }
      public int CodigoReduzidoDaConta { get; set; }
      public int IdEmpresa { get; set; }
      public int IdAnoAgricola { get; set; }
      public int? IdFatura { get; set; }
      public DateTime DataReferencia { get; set; }
      public int IdUnidadeDeNegocio { get; set; }
      public string GrupoDoDRE { get; set; }
      public bool IsPrevisao { get; set; }
      public string Natureza { get; set; }
      public decimal Valor { get; set; }
    }

    /// <summary>
    /// Sum of entries for one account and one unit, as produced by agregaPartidas.
    /// </summary>
    private class PartidaAgregada
    {
      public int IdConta { get; set; }
      public string ClassificacaoDaConta { get; set; }
      public string NomeDaConta { get; set; }
      public int CodigoReduzidoDaConta { get; set; }
      public int IdUnidadeDeNegocio { get; set; }
      public decimal Valor { get; set; }
    }

    /// <summary>
    /// Invoice id with its contract date, used to re-date invoice entries before currency
    /// conversion in the competence regime.
    /// </summary>
    private class Fatura
    {
      public int IdFatura { get; set; }
      public DateTime DataDoContrato { get; set; }
    }
  }
}

/*
 * Builds per-farm feed cost rows for a date range and apportions corn and indirect costs among
 * them. ListaCustos takes the direct cost rows and groups them by farm. For each farm it estimates
 * every feed's theoretical wet and dry corn use from its formula, then splits the farm's real corn
 * consumption and cost among the feeds in that proportion, debiting the corn rows themselves.
 * Last, the period's indirect costs are spread over all rows by consumption. Corn item ids and the
 * factory unit come from system parameters, read once and cached in fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DataAccess.DAO;
using DataAccess.Entity;
using DataTransfer.DTO;
using Infra;
using Domain.entity;
using DataAccess.Context;
using DataAccess.DBView;
using System.Data.Linq;


namespace DataAccess.Reader
{
    public partial class CustosComRacoesReader : BasicReader
    {
        private readonly Repositorio repositorio = new Repositorio();
        /// <summary>
        /// Each id field starts at 0, and 0 means "not loaded yet" to the matching property below.
        /// </summary>
        private int idMilhoUmido;
        private int idMilhoSeco;
        private int idUnidadeDeNegocioFabrica;
        private int idContaRateio;

        /// <summary>
        /// Reads the parameter on first use and caches it. A zero result throws, so a missing
        /// parameter stops the report instead of silently matching no rows.
        /// </summary>
        private int IdMilhoUmido
        {
            get
            {
                if (idMilhoUmido > 0)
                    return idMilhoUmido;

                idMilhoUmido = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("RACOES_ID_ITEM_DE_ESTOQUE_MILHO_UMIDO");

                if (idMilhoUmido == 0)
                    throw new Exception("Código de estoque da silagem de milho grão úmido para uso em rações não definido!");

                return idMilhoUmido;
            }
        }

        private int IdMilhoSeco
        {
            get
            {
                if (idMilhoSeco > 0)
                    return idMilhoSeco;

                idMilhoSeco = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("RACOES_ID_ITEM_DE_ESTOQUE_MILHO_SECO");

                if (idMilhoSeco == 0)
                    throw new Exception("Código de estoque do milho sêco para uso em rações não definido!");

                return idMilhoSeco;
            }
        }

        private int IdUnidadeDeNegocioFabrica
        {
            get
            {
                if (idUnidadeDeNegocioFabrica > 0)
                    return idUnidadeDeNegocioFabrica;

                idUnidadeDeNegocioFabrica = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("RACOES_ID_UNIDADE_DE_NEGOCIO_FABRICA");

                if (idUnidadeDeNegocioFabrica == 0)
                    throw new Exception("Unidade de negócios da fábrica de rações não definida!");

                return idUnidadeDeNegocioFabrica;
            }
        }

        /// <summary>
        /// Unlike the other ids, a missing account yields 0 without throwing, and since 0 is never
        /// cached the lookup repeats on every access.
        /// </summary>
        private int IdContaRateio
        {
            get
            {
                if (idContaRateio > 0)
                    return idContaRateio;

                idContaRateio = repositorio.ContasContabeis.ConsultaContaParametrizada("CONTA_CONTABIL_RATEIO_CUSTOS_RACOES")?.Id ?? 0;

                return idContaRateio;
            }
        }

        /// <summary>
        /// Creates a new reader and queries again on every access; nothing is cached.
        /// </summary>
        private List<int> IdsLocaisPermitidos => new LocalDeArmazenagemReader().ListaIdsDosLocaisPermitidos();
        
        public List<CustoComRacaoDTO> ListaCustos(int idUsuario, DateTime dataInicial, DateTime dataFinal)
        {
            // Both lookups are keyed by the formula's product id and are later probed with each
            // cost row's stock item id. Formulas in force at the end date take priority, with all
            // active formulas as fallback.
            var formulas = new FormulaDeRacaoDAO().Lista(ativas: true, inativas: false).ToLookup(formula => formula.IdProduto);
            var formulasVigentes = new FormulaDeRacaoDAO().ListaFormulasVigentes(dataDeReferencia: dataFinal).ToLookup(formula => formula.IdProduto);
            var custos = recuperaCustosDiretos(idUsuario, dataInicial, dataFinal);
            var custosPorGranja = custos.ToLookup(c => c.IdGranja);
            var custosPorGranjaFinal = new List<CustoComRacaoDTO>();

            foreach (var custosDaGranja in custosPorGranja)
            {
                var lista = custosDaGranja.ToList();
                // A missing corn row falls back to an empty DTO, so the apportioning below sees
                // zero real consumption and cost.
                var custoMilhoUmido = lista.FirstOrDefault(c => c.IdItemDeEstoque == IdMilhoUmido) ?? new CustoComRacaoDTO();
                var custoMilhoSeco  = lista.FirstOrDefault(c => c.IdItemDeEstoque == IdMilhoSeco)  ?? new CustoComRacaoDTO();

                // Theoretical consumption must be filled in first, because calculaConsumoDeMilho
                // divides by its per-farm totals.
                calculaConsumoTeoricoDeMilho(lista, formulas, formulasVigentes);
                calculaConsumoDeMilho(lista, custoMilhoUmido, custoMilhoSeco);
                custosPorGranjaFinal.AddRange(lista);
            }

            // Indirect costs are spread once over all farms together, after every farm's corn
            // split is done.
            var custosIndiretos = recuperaCustosIndiretos(dataInicial: dataInicial, dataFinal: dataFinal);
            var consumoTotal = recuperaConsumoTotal(dataInicial: dataInicial, dataFinal: dataFinal);
            carregaCustosIndiretos(custosIndiretos: custosIndiretos, consumoTotal: consumoTotal, custos: custosPorGranjaFinal);

            return custosPorGranjaFinal;
        }

        private decimal recuperaConsumoTotal(DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                // Sums outgoing feed loading movements whose reference date falls inside the
                // inclusive range.
                var consumos = Db.GetTable<MovimentoDeEstoque>().Where(movimento => movimento.Origem == "OrdemDeCarregamentoDeRacao" && movimento.Natureza == "SAIDA" && movimento.DataReferencia >= dataInicial && movimento.DataReferencia <= dataFinal).Select(movimento => movimento.Quantidade);
                return consumos.Sum();
            }
            catch (Exception)
            {
                // Any failure yields zero, which makes carregaCustosIndiretos leave every row
                // unchanged.
                return decimal.Zero;
            }
        }

        private void calculaConsumoTeoricoDeMilho(IEnumerable<CustoComRacaoDTO> custosDaGranja, ILookup<int, FormulaDeRacao> formulas, ILookup<int, FormulaDeRacao> formulasVigentes)
        {
            foreach (var custo in custosDaGranja)
            {
                // Picks the in-force formula with the highest Id, else the highest-Id active one.
                // Rows with neither keep their theoretical values as they were.
                var formula = formulasVigentes[custo.IdItemDeEstoque].OrderByDescending(f => f.Id).FirstOrDefault();

                if (formula == null)
                {
                    formula = formulas[custo.IdItemDeEstoque].OrderByDescending(f => f.Id).FirstOrDefault();

                    if (formula == null)
                        continue;
                }

                // Share of the formula that is not corn. Example: 40% wet and 20% dry corn give
                // (100-40-20)/100 = 0.4; with ConsumoDeProduto 1000 the wet value is 1000*0.4/0.4
                // = 1000 and the dry value 1000*0.2/0.4 = 500.
                var percentagemOutrosInsumos = (new decimal(100) - formula.PercentagemMilhoUmido - formula.PercentagemMilhoSeco) / new decimal(100);

                // A formula that is all corn gives a share of 0 or less, so the division is
                // skipped.
                if (formula.PercentagemMilhoUmido > decimal.Zero && percentagemOutrosInsumos > decimal.Zero)
                {
                    var percentagemMilhoUmido = formula.PercentagemMilhoUmido / 100;
                    custo.ConsumoTeoricoDeMilhoUmido = decimal.Round(custo.ConsumoDeProduto * percentagemMilhoUmido / percentagemOutrosInsumos, 2);
                }

                if (formula.PercentagemMilhoSeco > decimal.Zero && percentagemOutrosInsumos > decimal.Zero)
                {
                    var percentagemMilhoSeco = formula.PercentagemMilhoSeco / 100;
                    custo.ConsumoTeoricoDeMilhoSeco = decimal.Round(custo.ConsumoDeProduto * percentagemMilhoSeco / percentagemOutrosInsumos, 2);
                }
            }
        }

        private void calculaConsumoDeMilho(List<CustoComRacaoDTO> custosDaGranja, CustoComRacaoDTO custoMilhoUmido, CustoComRacaoDTO custoMilhoSeco)
        {
            // Per-farm totals of theoretical corn, used as the denominator of each feed's share.
            var totalMilhoUmidoTeorico = custosDaGranja.Select(c => c.ConsumoTeoricoDeMilhoUmido).Sum();
            var totalMilhoSecoTeorico = custosDaGranja.Select(c => c.ConsumoTeoricoDeMilhoSeco).Sum();
            // Real quantities and per-kg costs are read before the loop, because the loop
            // subtracts from these same corn rows.
            var consumoMilhoUmidoReal = custoMilhoUmido.ConsumoDeProduto;
            var consumoMilhoSecoReal = custoMilhoSeco.ConsumoDeProduto;
            var custoPorKgMilhoUmido = custoMilhoUmido.CustoPorKg;
            var custoPorKgMilhoSeco = custoMilhoSeco.CustoPorKg;

            foreach (var custoDaGranja in custosDaGranja)
            {
                // Each feed gets real corn in proportion to its theoretical use. Example:
                // theoretical 300 and 700 with real 800 give 240 and 560. The corn row keeps what
                // is left after the subtractions.
                custoDaGranja.ConsumoDeMilhoUmido = totalMilhoUmidoTeorico == decimal.Zero ? decimal.Zero : decimal.Round((custoDaGranja.ConsumoTeoricoDeMilhoUmido / totalMilhoUmidoTeorico) * consumoMilhoUmidoReal, 2);
                custoMilhoUmido.ConsumoDeProduto -= custoDaGranja.ConsumoDeMilhoUmido;
                custoDaGranja.ConsumoDeMilhoSeco = totalMilhoSecoTeorico == decimal.Zero ? decimal.Zero : decimal.Round((custoDaGranja.ConsumoTeoricoDeMilhoSeco / totalMilhoSecoTeorico) * consumoMilhoSecoReal, 2);
                custoMilhoSeco.ConsumoDeProduto -= custoDaGranja.ConsumoDeMilhoSeco;
                custoDaGranja.CustoDoMilhoUmido = decimal.Round(custoDaGranja.ConsumoDeMilhoUmido * custoPorKgMilhoUmido, 2);
                custoMilhoUmido.CustoDoProduto -= custoDaGranja.CustoDoMilhoUmido;
                custoDaGranja.CustoDoMilhoSeco = decimal.Round(custoDaGranja.ConsumoDeMilhoSeco * custoPorKgMilhoSeco, 2);
                custoMilhoSeco.CustoDoProduto -= custoDaGranja.CustoDoMilhoSeco;
            }

            // A corn row whose leftover is 10 or less is dropped from the farm's list. For an
            // empty fallback DTO, Remove finds nothing.
            if (custoMilhoUmido.ConsumoDeProduto <= 10)
                custosDaGranja.Remove(custoMilhoUmido);

            if (custoMilhoSeco.ConsumoDeProduto <= 10)
                custosDaGranja.Remove(custoMilhoSeco);
        }
        
        private void carregaCustosIndiretos(decimal custosIndiretos, decimal consumoTotal, List<CustoComRacaoDTO> custos)
        {
            // Returning here avoids dividing by zero in the rate below.
            if (consumoTotal == decimal.Zero)
                return;

            // Returning on an empty list keeps Last from throwing.
            if (!custos.Any())
                return;
            
            // Example: 100 of indirect cost over a total of 300 gives a rate of 1/3, so three rows
            // of 100 each get 33.33, summing to 99.99.
            var custoPorKg = custosIndiretos / consumoTotal;
            custos.ForEach(c => c.CustosIndiretos = decimal.Round(c.ConsumoDeProduto * custoPorKg, 2));
            var totalCustosIndiretos = custos.Sum(c => c.CustosIndiretos);
            var diferenca = custosIndiretos - totalCustosIndiretos;
            // The rounding gap goes to the last row (0.01 in the example, making it 33.34), so the
            // rows add up exactly to custosIndiretos.
            var ultimoItemDaLista = custos.Last();
            ultimoItemDaLista.CustosIndiretos += diferenca;
        }
    }
}

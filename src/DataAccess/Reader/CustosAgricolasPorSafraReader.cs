/*
 * Builds a cost report with one column per safra. Area and production rows are loaded first and
 * fix each safra's column index. Leaf accounts of the two cost groups are then arranged under
 * their parent accounts inside three fixed groups, and each leaf gets its movement value for every
 * safra. The steps in Consulta share the demonstrativo and safrasDic fields, so they must run in
 * the order shown: column counts and lookups depend on the safras already loaded. Totals and
 * averages are then summed upward, the total-cost group is derived from the other two, and rows
 * without values can be removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain;
using DataAccess.Context;
using DataAccess.DBView;
using Domain.ContabilidadeGerencial;
using AppBaseDados = DataAccess.Context.AppDataContext;
using Model = Domain;
using DTO = DataTransfer.DTO;
using TO = DataTransfer.TO;
using Constants;

namespace DataAccess.Reader
{
    public partial class CustosAgricolasPorSafraReader: BasicReader
    {
        /// <summary>
        /// Supplies the system parameters that Consulta reads for the area and production unit
        /// labels.
        /// </summary>
        private readonly DataAccess.Context.Repositorio repositorio = new DataAccess.Context.Repositorio();
        /// <summary>
        /// The report under construction: every load step writes into this one instance and
        /// Consulta returns it. Grupos ends up holding the three fixed groups in a set order, and
        /// calcula relies on that order.
        /// </summary>
        private readonly DataTransfer.DTO.CustosAgricolasPorSafraDTO demonstrativo = new DataTransfer.DTO.CustosAgricolasPorSafraDTO
        {
            Safras = new List<DataTransfer.DTO.CustosAgricolasPorSafraDTO.Safra>(),
            Grupos = new List<DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item>()
        };

        /// <summary>
        /// Maps each safra's Chave to its Safra. It is set by carregaSafras and stays null until
        /// then; later steps use it for the column count and to match movements to columns.
        /// </summary>
        private Dictionary<string, DataTransfer.DTO.CustosAgricolasPorSafraDTO.Safra> safrasDic;

        /// <summary>
        /// The deepest account level, which marks analytic accounts. Each read builds a new
        /// repository and queries it again, so the value is never cached.
        /// </summary>
        private int MaiorGrau
        {
            get
            {
                return new DataAccess.Repository.ContaContabilRepository().ConsultaMaiorGrau();
            }
        }

        /// <summary>
        /// Order matters here. carregaContas sizes every Valores array by the safra count, and
        /// carregaMovimentacao maps movements through safrasDic, so both need carregaSafras first.
        /// calcula needs the filled leaf values, and the removal step tests the totals that calcula
        /// produces.
        /// </summary>
        public DataTransfer.DTO.CustosAgricolasPorSafraDTO Consulta(DataTransfer.DTO.FiltroDeCustosAgricolasPorSafraDTO filtro,
            DataTransfer.DTO.CriteriosDeCustosAgricolasPorSafraDTO criterios)
        {
            this.carregaSafras(this.recuperaProducaoEArea(filtro));
            // The unit labels are copied to the report as stored and change no computed value.
            this.carregaUnidadeDeArea(this.repositorio.ParametrosDeSistema.ValorDeParametro("UNIDADE_DE_AREA"));
            this.carregaUnidadeDeProduto(this.repositorio.ParametrosDeSistema.ValorDeParametro("UNIDADE_DE_PRODUCAO"));
            this.carregaContas(this.recuperaContasAnaliticas(criterios), this.recuperaContasSinteticas());
            this.carregaMovimentacao(this.recuperaMovimentacao(filtro), criterios);
            this.calcula();
            if (!criterios.IncluirContasSemMovimentacao)
                this.removeContasSemMovimentacao();
            return this.demonstrativo;
        }

        /// <summary>
        /// Analytic accounts are those at the deepest level in one of the two cost groups. With
        /// "Apenas custos" they must also be in the DRE group CUSTOS; any other criterion keeps
        /// both groups whole.
        /// </summary>
        private IQueryable<Domain.ContabilidadeGerencial.ContaContabilBO> recuperaContasAnaliticas(DataTransfer.DTO.CriteriosDeCustosAgricolasPorSafraDTO criterios)
        {
            var query = new DataAccess.Repository.ContaContabilRepository().ListaContas().AsQueryable();
            query = query.Where(c => c.Grau == this.MaiorGrau);
            query = query.Where(c => c.GrupoDeOrcamentoAgricola == "CUSTOS VARIAVEIS" || c.GrupoDeOrcamentoAgricola == "CUSTOS FIXOS");
            if (criterios.CriterioDeApuracao == "Apenas custos")
                query = query.Where(c => c.GrupoDoDRE == "CUSTOS");
            return query;
        }

        /// <summary>
        /// These accounts sit one level above the deepest and serve as parents of the analytic
        /// accounts in carregaContas.
        /// </summary>
        private IQueryable<Domain.ContabilidadeGerencial.ContaContabilBO> recuperaContasSinteticas()
        {
            var query = new DataAccess.Repository.ContaContabilRepository().ListaContas().AsQueryable();
            query = query.Where(c => c.Grau == this.MaiorGrau - 1);
            return query;
        }

        /// <summary>
        /// Area and production for one safra; each row becomes a report column and supplies the
        /// divisors for the per-unit metrics.
        /// </summary>
        private class ProducaoEArea
        {
            public int IdAnoAgricola { get; set; }
            public string AnoFormatado { get; set; }
            public string Safra { get; set; }
            public decimal Area { get; set; }
            public decimal ProducaoEstimada { get; set; }
            public decimal ProducaoEfetiva { get; set; }
        }

        private void carregaSafras(IQueryable<ProducaoEArea> queryProducaoEArea)
        {
            // Sequencia counts from zero in sort order and becomes the column index into every
            // Valores array. For example, three safras get 0, 1 and 2, and each array has length
            // 3.
            int sequencia = 0;
            var listaProducaoEArea =
                (from p in queryProducaoEArea
                 orderby p.AnoFormatado, p.Safra
                 select p).ToList();
            foreach (ProducaoEArea producaoEArea in listaProducaoEArea)
            {
                DataTransfer.DTO.CustosAgricolasPorSafraDTO.Safra value =
                    new DataTransfer.DTO.CustosAgricolasPorSafraDTO.Safra
                    {
                        Sequencia = sequencia++,
                        IdAnoAgricola = producaoEArea.IdAnoAgricola,
                        AnoFormatado = producaoEArea.AnoFormatado,
                        NomeDaSafra = producaoEArea.Safra,
                        Area = producaoEArea.Area,
                        ProducaoTotalEstimada = producaoEArea.ProducaoEstimada,
                        ProducaoTotalEfetiva = producaoEArea.ProducaoEfetiva
                    };
                this.demonstrativo.Safras.Add(value);
            }
            // ToDictionary throws if two safras share a Chave, so every safra needs a distinct
            // key.
            this.safrasDic = this.demonstrativo.Safras.ToDictionary(s => s.Chave);
        }

        private void carregaUnidadeDeArea(string unidadeDeArea)
        {
            this.demonstrativo.UnidadeDeArea = unidadeDeArea;
        }

        private void carregaUnidadeDeProduto(string unidadeDeProduto)
        {
            this.demonstrativo.UnidadeDeProduto = unidadeDeProduto;
        }

        private void carregaContas(IQueryable<Domain.ContabilidadeGerencial.ContaContabilBO> queryContasAnaliticas, IQueryable<Domain.ContabilidadeGerencial.ContaContabilBO> queryContasSinteticas)
        {
            // Only the first two names pass the account filter, so the third group never gets
            // accounts here; it stays empty until calcula fills its values. calcula reads the
            // groups by position, so this order must be kept.
            var nomesDosGrupos =
                new string[] { "CUSTOS VARIAVEIS", "CUSTOS FIXOS", "CUSTO TOTAL" };

            var contasPorGrupo = queryContasAnaliticas.ToLookup(c => c.GrupoDeOrcamentoAgricola);

            var contasSinteticasPorId = queryContasSinteticas.ToDictionary(c => c.Id);

            int tamanhoDaOrdemDeColuna = this.safrasDic.Count;

            foreach (string nomeGrupo in nomesDosGrupos)
            {
                DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item grupo =
                    new DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item
                    {
                        Grau = 0,
                        NomeConta = nomeGrupo,
                        Valores = new decimal[tamanhoDaOrdemDeColuna],
                        Itens = new List<DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item>()
                    };
                this.demonstrativo.Grupos.Add(grupo);

                if (!contasPorGrupo.Contains(nomeGrupo))
                    continue;

                // Leaves are grouped by parent id; .Value throws if any leaf in the group has no
                // IdContaMae.
                var contasSinteticasDoGrupo = contasPorGrupo[nomeGrupo].ToLookup(c => c.IdContaMae.Value);
                foreach (var contasDaSintetica in contasSinteticasDoGrupo)
                {
                    // Parents that are not at the synthetic level are skipped, and so are their
                    // leaf accounts.
                    if (!contasSinteticasPorId.ContainsKey(contasDaSintetica.Key))
                        continue;

                    var contaSintetica = contasSinteticasPorId[contasDaSintetica.Key];

                    DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item item =
                        new DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item
                        {
                            Grau = 1,
                            NomeConta = contaSintetica.Nome,
                            Valores = new decimal[tamanhoDaOrdemDeColuna],
                            Itens = new List<DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item>()
                        };

                    grupo.Itens.Add(item);

                    foreach (var conta in contasDaSintetica)
                    {
                        var itemConta = new DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item
                        {
                            Grau = 2,
                            IdConta = conta.Id,
                            CodigoReduzido = conta.CodigoReduzido,
                            Natureza = conta.Natureza,
                            NomeConta = conta.Nome,
                            GrupoDeOrcamentoAgricola = grupo.NomeConta,
                            Valores = new decimal[tamanhoDaOrdemDeColuna]
                        };
                        item.Itens.Add(itemConta);
                    }
                }
            }
        }

        /// <summary>
        /// One aggregated movement row per account and safra key. AnoFormatado and Safra can only
        /// be read inside the class, through Chave.
        /// </summary>
        private class Movimento
        {
            public int IdConta { get; set; }
            public string AnoFormatado { private get; set; }
            public string Safra { private get; set; }
            public decimal TotalDeDebitos { get; set; }
            public decimal TotalDeCreditos { get; set; }
            
            public string Chave
            {
                get
                {
                    // For example, AnoFormatado "A" and Safra "B" give "A - B". This must equal
                    // the Chave of a loaded Safra, or the movement is ignored.
                    return string.Format("{0} - {1}", this.AnoFormatado, this.Safra);
                }
            }

        }

        private void carregaMovimentacao(IQueryable<Movimento> queryMovimentos, DataTransfer.DTO.CriteriosDeCustosAgricolasPorSafraDTO criterios)
        {
            // Accounts with no movements keep Valores arrays of all zeros.
            var movimentosPorConta = queryMovimentos.ToLookup(m => m.IdConta);

            foreach (DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item grupo in this.demonstrativo.Grupos)
            {
                foreach (DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item item in grupo.Itens)
                {
                    foreach (DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item itemConta in item.Itens)
                    {
                        if (!movimentosPorConta.Contains(itemConta.IdConta))
                            continue;
                        var movimentosDeUmaConta = movimentosPorConta[itemConta.IdConta].ToList();

                        foreach (DataAccess.Reader.CustosAgricolasPorSafraReader.Movimento movimento in movimentosDeUmaConta)
                        {
                            // Movements for safras that carregaSafras did not load have no column
                            // and are dropped.
                            if (!this.safrasDic.ContainsKey(movimento.Chave))
                                continue;

                            DataTransfer.DTO.CustosAgricolasPorSafraDTO.Safra safra = this.safrasDic[movimento.Chave];
                            decimal totalDeDebitos = movimento.TotalDeDebitos, totalDeCreditos = movimento.TotalDeCreditos;
                            // Both totals are negated for DEVEDORA accounts, so valor is debits
                            // minus credits for them and credits minus debits otherwise. For
                            // example, debits 100 and credits 30 give 70 for a DEVEDORA account
                            // and -70 for any other.
                            if (itemConta.Natureza == "DEVEDORA")
                            {
                                totalDeDebitos = -totalDeDebitos;
                                totalDeCreditos = -totalDeCreditos;
                            }
                            // A zero area or production makes the division throw
                            // DivideByZeroException, and the catch sets that column to 0.
                            try
                            {
                                decimal divisor = criterios.IsProducaoEstimada ? safra.ProducaoTotalEstimada : safra.ProducaoTotalEfetiva;
                                decimal valor = totalDeCreditos - totalDeDebitos;
                                // Each case assigns rather than adds, so when several movements
                                // share an account and key, the last one wins. Per-unit values are
                                // rounded to two places using decimal.Round's default
                                // midpoint-to-even rule; an unrecognised metric gives 0.
                                switch (criterios.Metrica)
                                {
                                    case "Valor total":
                                        itemConta.Valores[safra.Sequencia] = valor;
                                        break;
                                    case "Valor por unidade de área":
                                        itemConta.Valores[safra.Sequencia] = decimal.Round(valor / safra.Area, 2);
                                        break;
                                    case "Valor por unidade produzida":
                                        itemConta.Valores[safra.Sequencia] = decimal.Round(valor / divisor, 2);
                                        break;
                                    default:
                                        itemConta.Valores[safra.Sequencia] = 0;
                                        break;
                                }
                            }
                            catch (Exception)
                            {
                                itemConta.Valores[safra.Sequencia] = 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds each leaf's values into its parent item and its group, column by column, then
        /// averages over all columns, including zero ones; for example, [10, 0, 20] averages to 10.
        /// The zero check stops Average from throwing on an empty array when there are no safras.
        /// </summary>
        private void calcula()
        {
            int tamanhoDaOrdemDeColuna = this.safrasDic.Count;
            foreach (DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item grupo in this.demonstrativo.Grupos)
            {
                foreach (DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item item in grupo.Itens)
                {
                    foreach (DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item itemConta in item.Itens)
                    {
                        for (int ordem = 0; ordem < tamanhoDaOrdemDeColuna; ordem++)
                        {
                            item.Valores[ordem] += itemConta.Valores[ordem];
                            grupo.Valores[ordem] += itemConta.Valores[ordem];
                        }
                        itemConta.Media = tamanhoDaOrdemDeColuna == 0 ? decimal.Zero :
                                                decimal.Round(itemConta.Valores.Average(), 2);
                    }
                    item.Media = tamanhoDaOrdemDeColuna == 0 ? decimal.Zero :
                                                decimal.Round(item.Valores.Average(), 2);
                }
                grupo.Media = tamanhoDaOrdemDeColuna == 0 ? decimal.Zero :
                                                decimal.Round(grupo.Valores.Average(), 2);
            }

            // The total-cost group has no items, so the loops above left its values at zero. Here
            // each column becomes variable plus fixed costs, which relies on the group order set
            // in carregaContas.
            var grupoDeCustoTotal = this.demonstrativo.Grupos.Last();
            var custosVariaveis = this.demonstrativo.Grupos[0];
            var custosFixos = this.demonstrativo.Grupos[1];
            for (int ordem = 0; ordem < tamanhoDaOrdemDeColuna; ordem++)
            {
                grupoDeCustoTotal.Valores[ordem] = custosVariaveis.Valores[ordem] + custosFixos.Valores[ordem];
            }            
            grupoDeCustoTotal.Media = tamanhoDaOrdemDeColuna == 0 ? 0 :
                                                grupoDeCustoTotal.Valores.Average();
        }

        /// <summary>
        /// Groups are always kept, even when empty. An item is dropped when its summed values are
        /// all zero, and its leaves go with it; this includes two leaves of +50 and -50 in the same
        /// column. With no safras, All is true on the empty arrays, so every item is dropped.
        /// </summary>
        private void removeContasSemMovimentacao()
        {
            foreach (DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item grupo in this.demonstrativo.Grupos)
            {
                List<DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item> novosItens = new List<DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item>();
                foreach (DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item item in grupo.Itens)
                {
                    if (item.Valores.All(v => v == decimal.Zero))
                        continue;

                    novosItens.Add(item);

                    List<DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item> novasContas = new List<DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item>();
                    foreach (DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item conta in item.Itens)
                    {
                        if (conta.Valores.All(v => v == decimal.Zero))
                            continue;

                        novasContas.Add(conta);
                    }

                    item.Itens = novasContas;
                }
                grupo.Itens = novosItens;
            }
        }

    }
}

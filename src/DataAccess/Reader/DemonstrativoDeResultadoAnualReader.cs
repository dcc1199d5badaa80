/*
 * Builds an annual income-statement report (DRE) as a flat list of detail rows, where each group
 * header is followed by its accounts. GeraDemonstrativo runs a fixed pipeline over the shared
 * demonstrativo and filtro fields. It writes the header, lays out group and account rows, and
 * fills account totals from postings, converting them to another currency when needed. It can
 * insert projected stock rows, then rolls children into headers and derives the subtotals. Last,
 * it filters, sorts and indents the rows. Header rows are told apart by a null GrupoDoDRE, and
 * children are linked to headers by matching GrupoDoDRE to the header's NomeDaConta.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.Financeiro;
using Domain.interfaces;
using Infra.TypeExtension;
using System.Collections;
using Constants;
using Domain.ContabilidadeGerencial;

namespace DataAccess.Reader
{
    public partial class DemonstrativoDeResultadoAnualReader : BasicReader
    {
        /// <summary>
        /// Repository facade used by every step for lookups of years, companies, accounts, invoices
        /// and currency quotes.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// The report being built. It is created once per reader and every pipeline step mutates it
        /// in place; the filtering and sorting steps replace Detalhes with a new list.
        /// </summary>
        private readonly DemonstrativoDeResultadoAnualDTO demonstrativo = new DemonstrativoDeResultadoAnualDTO
        {
            Detalhes = new BindingList<DemonstrativoDeResultadoAnualDTO.Detalhe>()
        };

        /// <summary>
        /// Set at the start of GeraDemonstrativo and read by every later step, so those steps only
        /// work after that assignment.
        /// </summary>
        private FiltroDoDemonstrativoDeResultadoAnualDTO filtro;

        /// <summary>
        /// Queries the full account list and takes the highest Grau on every access; Max throws
        /// InvalidOperationException if the list is empty.
        /// </summary>
        private int MaiorGrau => new ContaContabilRepository()
            .ListaContas()
            .Select(c => c.Grau)
            .Max();

        /// <summary>
        /// Per-account totals of debit and credit postings, built by grouping partidas in
        /// carregaValores.
        /// </summary>
        private class Movimento
        {
            public int IdConta { get; set; }
            public decimal ValorDosCreditos { get; set; }
            public decimal ValorDosDebitos { get; set; }
        }

        /// <summary>
        /// One posting row. Valor and DataReferencia are mutable because carregaValores re-dates
        /// invoice postings and converts Valor in place.
        /// </summary>
        private class Partida
        {
            public DateTime DataReferencia { get; set; }
            public int IdConta { get; set; }
            public int IdEmpresa { get; set; }
            public int IdAnoAgricola { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public int? IdFatura { get; set; }
            public string GrupoDoDRE { get; set; }
            public string Natureza { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Invoice id paired with the date that replaces a posting's DataReferencia before currency
        /// conversion.
        /// </summary>
        private class Fatura
        {
            public int IdFatura { get; set; }
            public DateTime DataDoContrato { get; set; }
        }

        /// <summary>
        /// Step order matters: projection inserts rows next to headers built by carregaHierarquia
        /// and uses the quote pool created in carregaValores. calcula must run before the removals
        /// so rows that are later hidden still count in the totals.
        /// </summary>
        public DemonstrativoDeResultadoAnualDTO GeraDemonstrativo(FiltroDoDemonstrativoDeResultadoAnualDTO filtro)
        {
            this.filtro = filtro;

            montaCabecalho();
            carregaHierarquia();
            carregaValores();

            if (filtro.IncluirProjecaoDeResultadosAgricolas)
                projetaValoresDosEstoques();

            calcula();
            removeContasForaDeGrau();
            removeContasSemMovimentacao();

            // Any Ordem other than these two keeps the order from carregaHierarquia, which is
            // grouped by report group and sorted by Classificacao within each group.
            switch (filtro.Ordem)
            {
                case "Valor":
                    ordenaPorValor();
                    break;

                case "Alfabética":
                    ordenaPorNomeDaConta();
                    break;
            }

            // Runs last, so only display names change after all the lookups that match rows by
            // NomeDaConta are done.
            aplicaRecuo();

            return demonstrativo;
        }

        private void montaCabecalho()
        {
            // An IdAnoAgricola of 0 means no year, so AnoFormatado ends up null in the header.
            var anoAgricola = filtro.IdAnoAgricola == 0 ? null : repositorio.AnosAgricolas.ConsultaAno(filtro.IdAnoAgricola);
            var empresas = repositorio.Empresas.ListaEmpresasPermitidas(filtro.IdsEmpresas);
            var unidades = new UnidadeDeNegocioReader().ListaUnidades(filtro.IdsUnidadesDeNegocio);
            // Companies and units show the single name only when exactly one is returned; zero or
            // several both show "Várias".
            demonstrativo.Cabecalho = new DemonstrativoDeResultadoAnualDTO.CabecalhoClass
            {
                AnoAgricola = anoAgricola?.AnoFormatado,
                Empresas = empresas.Count == 1 ? empresas.First().Nome : "Várias",
                Unidades = unidades.Count == 1 ? unidades.First().Nome : "Várias",
                IncluirLancamentosSemUnidadeDefinida = filtro.IncluirLancamentosSemUnidadeDefinida ? "Sim" : "Não"
            };
            // Label/value pairs for display, copied from the properties just set, so the header
            // must be assigned first.
            demonstrativo.Cabecalho.Descricoes = new Dictionary<string, string>
            {
                {"Ano:", demonstrativo.Cabecalho.AnoAgricola},
                {"Empresas:", demonstrativo.Cabecalho.Empresas},
                {"Unidades de negócio:", demonstrativo.Cabecalho.Unidades},
                {"Lançamentos sem unidade:", demonstrativo.Cabecalho.IncluirLancamentosSemUnidadeDefinida}
            };
        }

        private void carregaHierarquia()
        {
            // Only accounts at the deepest grade are loaded, and accounts marked "NÃO SE APLICA"
            // are left out of the report entirely.
            var contasHierarquicas = repositorio.ContasContabeis
                .ListaContas()
                .Where(conta => conta.Grau == MaiorGrau && conta.GrupoDoDRE != "NÃO SE APLICA")
                .OrderBy(conta => conta.GrupoDoDreComEbitda);

            // The lookup returns an empty sequence for a group with no accounts, so such a group
            // still gets its header row with no children.
            var contasHierarquicasPorGrupoDeDre = contasHierarquicas.ToLookup(c => c.GrupoDoDreComEbitda);



            // Each report group becomes a Grau 0 header with no GrupoDoDRE and no IdConta. The
            // null GrupoDoDRE is what carregaValores and calcula use to recognise headers.
            foreach (var grupoDeDre in Constants.Constants.GruposDoDRE.GruposParaRelatorio)
            {
                //inclui o grupo de DRE no relatório
                var linhaGrupoDeDre = new DemonstrativoDeResultadoAnualDTO.Detalhe
                {
                    Grau = 0,
                    NomeDaConta = grupoDeDre
                };
                demonstrativo.Detalhes.Add(linhaGrupoDeDre);

                //inclui as contas de nível hierarquico máximo de acordo com o grupo de DRE
                var contasDoGrupoDeDre = contasHierarquicasPorGrupoDeDre[grupoDeDre].OrderBy(c => c.Classificacao).ToList();
                foreach (var conta in contasDoGrupoDeDre)
                {
                    // Account rows carry the header's name in GrupoDoDRE, which links them to that
                    // header for summing in calcula and for sorting.
                    linhaGrupoDeDre = new DemonstrativoDeResultadoAnualDTO.Detalhe
                    {
                        IdConta = conta.Id,
                        IsEbitda = conta.IsEbitda,
                        Grau = conta.Grau,
                        Natureza = conta.Natureza,
                        NomeDaConta = $"{conta.Nome} ({conta.CodigoReduzido})",
                        GrupoDoDRE = grupoDeDre,
                    };

                    demonstrativo.Detalhes.Add(linhaGrupoDeDre);
                }
            }
        }

        private void carregaValores()
        {
            var partidas = montaListaDePartidasDentroDoFiltro();
            // Any IdMoeda other than 1 triggers conversion of every posting value by that
            // currency's buy quote.
            if (filtro.IdMoeda != 1)
            {
                // Invoice postings are re-dated to the invoice's DataFornecimento, so the quote is
                // taken on that date rather than the posting date. Postings whose invoice is not
                // found keep their original date.
                var idsDasFaturas = partidas.Where(r => r.IdFatura.HasValue).Select(r => r.IdFatura.Value).ToList();
                var faturas = repositorio.Faturas.ConsultaFaturasPelosIds(idsDasFaturas)
                    .Select(f => new Fatura
                    {
                        IdFatura = f.Id,
                        DataDoContrato = (DateTime) f.DataFornecimento
                    })
                    .ToLookup(c => c.IdFatura);

                foreach (var partida in partidas.Where(r => r.IdFatura.HasValue))
                {
                    var fatura = faturas[partida.IdFatura.Value].FirstOrDefault();

                    if (fatura == null)
                        continue;

                    partida.DataReferencia = fatura.DataDoContrato;
                }

                // With no postings both bounds fall back to today, so the pool is still created
                // for projetaValoresDosEstoques to read.
                var min = partidas.Any() ? partidas.Min(p => p.DataReferencia.Date) : DateTime.Today;
                var max = partidas.Any() ? partidas.Max(p => p.DataReferencia.Date) : DateTime.Today;

                // The pool starts 30 days before the earliest date to match the 30-day lookback
                // used per posting below.
                repositorio.ValoresDeMoedas.CriaPool(filtro.IdMoeda, min.AddDays(-30), max);

                foreach (var partida in partidas)
                {
                    // Postings dated after today use the latest quote in the pool. Earlier ones
                    // use the quote for that date, looking back up to 30 days as the error message
                    // states.
                    var valorMoeda = partida.DataReferencia>DateTime.Today
                        ? repositorio.ValoresDeMoedas.ConsultaValorMaisRecenteUsandoPool()
                        : repositorio.ValoresDeMoedas.ConsultaValorUsandoPool(partida.DataReferencia.Date, 30);
                    if (valorMoeda == null)
                        throw new Exception($"Não foi encontrada uma cotação da moeda para o dia {partida.DataReferencia:dd/MM/yyyy} ou para os 30 dias anteriores!");
                    if (valorMoeda.ValorCompra <= 0)
                        throw new Exception($"A cotação da moeda no dia {partida.DataReferencia:dd/MM/yyyy} é inválida!");
                    
                    // Example: a Valor of 1000 with a buy quote of 5.25 gives 190.476…, which is
                    // rounded to 190.48.
                    if (partida.Valor != 0 && valorMoeda.ValorCompra != 0)
                    {
                        partida.Valor = Math.Round(partida.Valor / valorMoeda.ValorCompra, 2);
                    }
                }
            }

            //Agrupo os registros por IdConta
            //Depois processo os registros por conta para calcular o total dos créditos e dos débitos
            IEnumerable<Movimento> movimentos =
                from partida in partidas
                group partida by partida.IdConta
                into grupo
                select new Movimento
                {
                    // Postings with any Natureza other than "DEBITO" or "CREDITO" are added to
                    // neither sum.
                    IdConta = grupo.Key,
                    ValorDosDebitos = grupo.Sum(p => p.Natureza == "DEBITO" ? p.Valor : 0),
                    ValorDosCreditos = grupo.Sum(p => p.Natureza == "CREDITO" ? p.Valor : 0),
                };
            // Keyed by IdConta. Grouping guarantees unique keys, so ToDictionary cannot throw
            // here.
            var movimentosDic = movimentos.ToDictionary(m => m.IdConta);

            foreach (var detalhe in demonstrativo.Detalhes)
            {
                // Skips header rows, which get their totals later in calcula.
                if (detalhe.GrupoDoDRE == null)
                    continue;

                // Accounts with no postings keep the default ValorTotal, which makes them
                // candidates for removeContasSemMovimentacao.
                if (!movimentosDic.ContainsKey(detalhe.IdConta))
                {
                    continue;
                }

                var movimento = movimentosDic[detalhe.IdConta];
                var valorDosDebitos = movimento.ValorDosDebitos;
                var valorDosCreditos = movimento.ValorDosCreditos;

                // Negating both sides makes a "DEVEDORA" account show debits minus credits. For
                // example, debits 500 and credits 20 give 480, while any other nature gives
                // credits minus debits.
                if (detalhe.Natureza == "DEVEDORA")
                {
                    valorDosDebitos = -valorDosDebitos;
                    valorDosCreditos = -valorDosCreditos;
                }

                detalhe.ValorTotal = valorDosCreditos - valorDosDebitos;
            }
        }

        private void projetaValoresDosEstoques()
        {
            // Projected rows use this grade, so the "Analítico" filter keeps them when it matches
            // the grade removeContasForaDeGrau reads.
            var maiorGrau = repositorio.GrausDeContasContabeis.ConsultaMaiorGrau();
            var receitas = listaReceitasPorLocalEItem();

            if (filtro.IdMoeda != 1)
            {
                // Reads from the pool created in carregaValores, which only happens when IdMoeda
                // is not 1, the same condition as here.
                var valorMoeda = repositorio.ValoresDeMoedas.ConsultaValorMaisRecenteUsandoPool();
                if (valorMoeda.ValorCompra != 0)
                {
                    foreach (var receita in receitas)
                    {
                        receita.PrecoBruto = Math.Round(receita.PrecoBruto / valorMoeda.ValorCompra, 2);
                        receita.ReceitaBruta = Math.Round(receita.ReceitaBruta / valorMoeda.ValorCompra, 2);
                        receita.DescontosDaReceitaBruta = Math.Round(receita.DescontosDaReceitaBruta / valorMoeda.ValorCompra, 2);
                        receita.Custo = Math.Round(receita.Custo / valorMoeda.ValorCompra, 2);
                    }
                }

            }

            var moedaSelecionada = repositorio.Moedas.ConsultaMoeda(filtro.IdMoeda);
            // Rows are inserted at the position of the next header, so they land at the end of the
            // section before it. Incrementing the index keeps them in NomeDoItem order. Example:
            // header at index 10 and three receitas are inserted at 10, 11 and 12, and the header
            // moves to 13.
            var deducoes = demonstrativo.Detalhes.FirstOrDefault(d => d.NomeDaConta == "DEDUÇÕES DA RECEITA BRUTA" && d.Grau == 0);
            var indexDeducoes = demonstrativo.Detalhes.IndexOf(deducoes);
            foreach (var receita in receitas)
            {
                // IdConta 0 and a GrupoDoDRE set to a header name make calcula add this row into
                // the "RECEITA BRUTA" header total.
                var detalhe = new DemonstrativoDeResultadoAnualDTO.Detalhe
                {
                    IdConta = 0,
                    Grau = maiorGrau,
                    Natureza = "CREDORA",
                    NomeDaConta = $"*** Estoque de {receita.NomeDoItem} {receita.NomeDoLocal} ({receita.QuantidadeAtual:#,##0} Kg a {moedaSelecionada?.Simbolo} {receita.PrecoBruto:#,##0.00}/saca)",
                    GrupoDoDRE = "RECEITA BRUTA",
                    ValorTotal = receita.ReceitaBruta
                };

                demonstrativo.Detalhes.Insert(indexDeducoes++, detalhe);
            }

            // Looked up after the first insertions, so this index already reflects the shifted
            // list.
            var receitaLiquida = demonstrativo.Detalhes.FirstOrDefault(d => d.NomeDaConta == "RECEITA LÍQUIDA" && d.Grau == 0);
            var indexReceitaLiquida = demonstrativo.Detalhes.IndexOf(receitaLiquida);
            foreach (var receita in receitas)
            {
                var detalhe = new DemonstrativoDeResultadoAnualDTO.Detalhe
                {
                    IdConta = 0,
                    Grau = maiorGrau,
                    Natureza = "DEVEDORA",
                    NomeDaConta = $"*** Estoque de {receita.NomeDoItem} {receita.NomeDoLocal} ({receita.PercentagemDeDesconto:0.00}%)",
                    GrupoDoDRE = "DEDUÇÕES DA RECEITA BRUTA",
                    ValorTotal = receita.DescontosDaReceitaBruta
                };

                demonstrativo.Detalhes.Insert(indexReceitaLiquida++, detalhe);
            }

            // Cost rows are projected only for this criterion. They are added to the "CUSTOS"
            // header, placed right before the "LUCRO BRUTO" header.
            if (filtro.CriterioDeApuracao == "Custos dos Produtos Vendidos")
            {
                var lucroBruto = demonstrativo.Detalhes.FirstOrDefault(d => d.NomeDaConta == "LUCRO BRUTO" && d.Grau == 0);
                var indexLucroBruto = demonstrativo.Detalhes.IndexOf(lucroBruto);
                foreach (var receita in receitas)
                {
                    var detalhe = new DemonstrativoDeResultadoAnualDTO.Detalhe
                    {
                        IdConta = 0,
                        Grau = maiorGrau,
                        Natureza = "DEVEDORA",
                        NomeDaConta = $"*** Estoque de {receita.NomeDoItem} {receita.NomeDoLocal} ({receita.QuantidadeAtual:#,##0} Kg",
                        GrupoDoDRE = "CUSTOS",
                        ValorTotal = receita.Custo
                    };

                    demonstrativo.Detalhes.Insert(indexLucroBruto++, detalhe);
                }
            }
        }

        /// <summary>
        /// LINQ to SQL query joining projections to storage locations. It keeps rows of the
        /// selected scenario with positive gross revenue, a set business unit, and a company, unit
        /// and location in the allowed lists; the Contains calls become IN filters.
        /// </summary>
        private List<ProjecaoDeValorDeEstoqueDBView> listaReceitasPorLocalEItem()
        {
            var idsLocais = repositorio.LocaisDeArmazenagem.ListaIdsDosLocaisPermitidos();

            var receitas =
                from receita in Db.GetTable<ProjecaoDeValorDeEstoqueDBView>()
                join localDeArmazenagem in Db.GetTable<LocalDeArmazenagemEntity>()
                    on receita.IdLocal equals localDeArmazenagem.Id
                where receita.IdCenario == filtro.IdCenario
                      && receita.ReceitaBruta > 0
                      && filtro.IdsEmpresas.Contains(receita.IdEmpresa)
                      && receita.IdUnidadeDeNegocio != null
                      && filtro.IdsUnidadesDeNegocio.Contains(receita.IdUnidadeDeNegocio.Value)
                      && idsLocais.Contains(receita.IdLocal)
                orderby receita.NomeDoItem
                select receita;

            return receitas.ToList();
        }

        /// <summary>
        /// Each header sums the rows whose GrupoDoDRE equals its name. The header list is copied
        /// with ToList so the loop works on a fixed set while adding totals.
        /// </summary>
        private void calcula()
        {
            //Repasso os valores das contas de último nível para os nós pais
            IEnumerable<DemonstrativoDeResultadoAnualDTO.Detalhe> itensSinteticos = demonstrativo.Detalhes.Where(detalhe => detalhe.GrupoDoDRE == null).ToList();

            foreach (var detalhe in itensSinteticos)
            {
                var detalhesFilhos = demonstrativo.Detalhes
                    .Where(detalheFilho => detalheFilho.GrupoDoDRE == detalhe.NomeDaConta);

                foreach (var detalheFilho in detalhesFilhos)
                {
                    detalhe.ValorTotal += detalheFilho.ValorTotal;
                }
            }

            //Calcula os totais faltantes
            /*
             * receita bruta (-)
             * deduções da receita bruta (-) com reinserção
             * = receita líquida
             * custos (-) com reinserção
             * = lucro bruto
             *
             * despesas (-) com reinserção
             * EBITDA
             * juros, ir, depreciações (-)
             * = resultado operacional
             * 
             * recitas não operacionais (+) e despesas não operacionais (-)
             * = resultado
             */

            var rb = demonstrativo.Detalhes
                .First(detalhe => detalhe.NomeDaConta == "RECEITA BRUTA" && detalhe.GrupoDoDRE == null);
            // Each First throws InvalidOperationException if that header name is missing from
            // GruposParaRelatorio.
            var drb = demonstrativo.Detalhes
                .Where(detalhe => detalhe.NomeDaConta == "DEDUÇÕES DA RECEITA BRUTA" && detalhe.GrupoDoDRE == null)
                .First();
            var receitaLiquida = demonstrativo.Detalhes
                .Where(detalhe => detalhe.NomeDaConta == "RECEITA LÍQUIDA" && detalhe.GrupoDoDRE == null)
                .First();
            // The derived rows below overwrite whatever the summing loop put in them.
            receitaLiquida.ValorTotal = rb.ValorTotal - drb.ValorTotal;

            var custos = demonstrativo.Detalhes
                .Where(detalhe => detalhe.NomeDaConta == "CUSTOS" && detalhe.GrupoDoDRE == null)
                .First();
            var cpv = demonstrativo.Detalhes
                .Where(detalhe => detalhe.NomeDaConta == "CUSTOS DOS PRODUTOS VENDIDOS" && detalhe.GrupoDoDRE == null)
                .First();
            var lucroBruto = demonstrativo.Detalhes
                .Where(detalhe => detalhe.NomeDaConta == "LUCRO BRUTO" && detalhe.GrupoDoDRE == null)
                .First();
            // Worked chain: RB 1000, deductions 150 gives 850; costs 300 and CPV 100 give 450;
            // expenses 200 give EBITDA 250; interest 50 gives 200; non-operating income 30 minus
            // expenses 10 gives RESULTADO 220.
            lucroBruto.ValorTotal = receitaLiquida.ValorTotal - custos.ValorTotal - cpv.ValorTotal;

            var despesa = demonstrativo.Detalhes
                .Where(detalhe => detalhe.NomeDaConta == "DESPESAS" && detalhe.GrupoDoDRE == null)
                .First();
            var ebitda = demonstrativo.Detalhes
                .Where(detalhe => detalhe.NomeDaConta == "EBITDA" && detalhe.GrupoDoDRE == null)
                .First();
            ebitda.ValorTotal = lucroBruto.ValorTotal - despesa.ValorTotal;

            var jurosir = demonstrativo.Detalhes
                .Where(detalhe => detalhe.NomeDaConta == "JUROS, IR, DEPRECIAÇÕES" && detalhe.GrupoDoDRE == null)
                .First();
            var resultadoOperacional = demonstrativo.Detalhes
                .Where(detalhe => detalhe.NomeDaConta == "RESULTADO OPERACIONAL" && detalhe.GrupoDoDRE == null)
                .First();
            resultadoOperacional.ValorTotal = ebitda.ValorTotal - jurosir.ValorTotal;

            var receitaNonOperational = demonstrativo.Detalhes
                .Where(detalhe => detalhe.NomeDaConta == "RECEITAS NÃO OPERACIONAIS" && detalhe.GrupoDoDRE == null)
                .First();
            var despesaNonOperational = demonstrativo.Detalhes
                .Where(detalhe => detalhe.NomeDaConta == "DESPESAS NÃO OPERACIONAIS" && detalhe.GrupoDoDRE == null)
                .First();
            var resultado = demonstrativo.Detalhes
                .Where(detalhe => detalhe.NomeDaConta == "RESULTADO" && detalhe.GrupoDoDRE == null)
                .First();
            resultado.ValorTotal = resultadoOperacional.ValorTotal + (receitaNonOperational.ValorTotal - despesaNonOperational.ValorTotal);
        }

        private void aplicaRecuo()
        {
            foreach (var detalhe in demonstrativo.Detalhes)
            {
                if (detalhe.Grau == 0)
                    continue;

                // Indents every non-header row by prefixing the result of Complete on an empty
                // string, leaving Grau 0 headers flush.
                detalhe.NomeDaConta = "".Complete(6," ") + detalhe.NomeDaConta;
            }
        }

        private void removeContasForaDeGrau()
        {
            var novosDetalhes = new BindingList<DemonstrativoDeResultadoAnualDTO.Detalhe>();
            // "Sintético" keeps headers only, "Analítico" keeps headers and deepest-grade rows,
            // and any other value keeps every row.
            var maiorGrau = repositorio.GrausDeContasContabeis.ConsultaMaiorGrau();

            foreach (var detalhe in demonstrativo.Detalhes)
            {
                if (filtro.Grau == "Sintético" && detalhe.Grau != 0)
                    continue;

                //filtro por contas analíticas apresentando somente as contas de maior grau
                if (filtro.Grau == "Analítico")
                    if (detalhe.Grau != maiorGrau && detalhe.Grau != 0)
                        continue;

                novosDetalhes.Add(detalhe);
            }

            demonstrativo.Detalhes = novosDetalhes;
        }

        private void removeContasSemMovimentacao()
        {
            var novosDetalhes = new BindingList<DemonstrativoDeResultadoAnualDTO.Detalhe>();

            foreach (var detalhe in demonstrativo.Detalhes)
            {
                //remove contas sem movimentação, mantendo os grupos principais
                //exceto Custos, Despesas e Custos dos Produtos Vendidos
                bool excessao =
                     detalhe.Grau == 0 &&
                     detalhe.NomeDaConta != "CUSTOS" &&
                     detalhe.NomeDaConta != "DESPESAS" &&
                     detalhe.NomeDaConta != "CUSTOS DOS PRODUTOS VENDIDOS";

                // Runs after calcula, so header totals are final when tested here.
                if (detalhe.ValorTotal == 0 && !excessao)
                    continue;

                novosDetalhes.Add(detalhe);
            }

            demonstrativo.Detalhes = novosDetalhes;
        }

        /// <summary>
        /// Rebuilds the list as each header followed by its children, sorted by ValorTotal
        /// descending. A child appears only under a header whose NomeDaConta equals its GrupoDoDRE.
        /// </summary>
        private void ordenaPorValor()
        {
            var novosDetalhes = new BindingList<DemonstrativoDeResultadoAnualDTO.Detalhe>();

            foreach (var detalhe in demonstrativo.Detalhes)
            {
                if (detalhe.Grau != 0)
                    continue;
                novosDetalhes.Add(detalhe);

                var filhos = demonstrativo.Detalhes
                    .Where(d => d.GrupoDoDRE == detalhe.NomeDaConta)
                    .OrderByDescending(d => d.ValorTotal)
                    .ToList();

                foreach (var filho in filhos)
                    novosDetalhes.Add(filho);
            }

            demonstrativo.Detalhes = novosDetalhes;
        }

        /// <summary>
        /// Same rebuild as ordenaPorValor, with children sorted by NomeDaConta. This runs before
        /// aplicaRecuo, so the names carry no indent yet.
        /// </summary>
        private void ordenaPorNomeDaConta()
        {
            var novosDetalhes = new BindingList<DemonstrativoDeResultadoAnualDTO.Detalhe>();

            foreach (var detalhe in demonstrativo.Detalhes)
            {
                if (detalhe.Grau != 0)
                    continue;
                novosDetalhes.Add(detalhe);

                var filhos = demonstrativo.Detalhes
                    .Where(d => d.GrupoDoDRE == detalhe.NomeDaConta)
                    .OrderBy(d => d.NomeDaConta)
                    .ToList();

                foreach (var filho in filhos)
                    novosDetalhes.Add(filho);
            }

            demonstrativo.Detalhes = novosDetalhes;

        }
    }
}

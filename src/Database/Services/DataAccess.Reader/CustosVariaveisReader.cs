/*
 * Builds a variable-cost sheet for an input or service account in one agricultural year and
 * harvest: one row per field with a usage coefficient per column, each row's cost per unit of area
 * and total cost, and a final total row. ListaCustosVariaveis validates the account, gets or
 * creates the budget version, and then calls four steps that share the filtro and custosVariaveis
 * fields. Their order matters: the column headers decide how long each row's coefficient array is,
 * stored costs are written into those arrays by column index, and calcula sums them last.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Domain.interfaces;
using DataAccess.Context;
using DataAccess.Entity;
using Domain.ContabilidadeGerencial;
using Domain.PlanejamentoAgricola;
using DataTransfer.DTO;

namespace DataAccess.Reader {

    public partial class CustosVariaveisReader : BasicReader {
        readonly IRepositorio repositorio = new Repositorio();
        FiltroOrcamentoAgricolaDTO filtro;
        CustosVariaveisDTO custosVariaveis;
        ContaContabilBO contaContabil;

        public CustosVariaveisDTO ListaCustosVariaveis(FiltroOrcamentoAgricolaDTO filtro) {
            this.filtro = filtro;
            contaContabil = repositorio.ContasContabeis.ConsultaConta(filtro.IdContaContabil);

            // An unknown account stops the operation with an exception before any version is
            // created.
            if (contaContabil == null) {
                throw new Exception("Conta contábil não encontrada!");
            }

            // The account gets this reader's repository only when it has none of its own.
            contaContabil.Repositorio = contaContabil.Repositorio ?? repositorio;

            // The comparison is exact and case-sensitive, so only the values "INSUMO" and
            // "SERVIÇO" pass.
            if (contaContabil.TipoDeCustoVariavel != "INSUMO" && contaContabil.TipoDeCustoVariavel != "SERVIÇO") {
                throw new Exception("Para esta operação, selecione uma conta de insumos ou de serviços!");
            }

            custosVariaveis = new CustosVariaveisDTO {
                 IdVersao = obtemVersao().Id,
                 UnidadeDeArea = repositorio.ParametrosDeSistema.ValorDeParametro("UNIDADE_DE_AREA"),
                 UnidadeDeProducao = repositorio.ParametrosDeSistema.ValorDeParametro("UNIDADE_DE_PRODUCAO"),
                 IdContaContabil = contaContabil.Id,
                 NomeDaContaContabil = contaContabil.Nome,
                 Itens = new List<CustosVariaveisDTO.ItemDTO>()
            };

            // Columns must load before the fields, because carregaLavouras sizes every coefficient
            // array from Colunas.Count.
            carregaCabecalhosDasColunas();
            carregaLavouras();
            carregaCustos();
            calcula();
            
            return custosVariaveis;
        }

        VersaoDeOrcamentoAgricolaBO obtemVersao() {
            VersaoDeOrcamentoAgricolaBO versao = repositorio.VersoesDeOrcamentosAgricolas.ConsultaVersao(filtro.IdAnoAgricola, filtro.Safra);

            if (versao != null) {
                return versao;
            }

            versao = new VersaoDeOrcamentoAgricolaBO {
                IdAnoAgricola = filtro.IdAnoAgricola,
                Safra = filtro.Safra
            };

            repositorio.VersoesDeOrcamentosAgricolas.SalvaVersao(versao);
            repositorio.SubmitChanges();

            return versao;
        }

        void carregaLavouras() {
            var queryItens = (from lavoura in Db.GetTable<BasePlanilhaDeCustosVariaveisEntity>().Where(lavoura => lavoura.IdAnoAgricola == filtro.IdAnoAgricola && lavoura.Safra.Equals(filtro.Safra))
                              orderby lavoura.CodigoDoTalhao
                              select new CustosVariaveisDTO.ItemDTO {
                                  IdLavoura = lavoura.IdLavoura,
                                  NomeDoTalhao = lavoura.CodigoDoTalhao,
                                  NomeDaCultura = lavoura.NomeDaCultura,
                                  NomeDaVariedade = lavoura.NomeDaVariedade,
                                  AreaDaLavoura = lavoura.AreaDaLavoura
                              });

            custosVariaveis.Itens = queryItens.ToList();

            foreach (var item in custosVariaveis.Itens) {
                // Every coefficient starts as null and stays null unless a stored cost fills it in
                // carregaCustos.
                item.Coeficientes = new decimal?[ custosVariaveis.Colunas.Count ];
            }
        }

        void carregaCustos() {
            // Only costs recorded for this version and this account are read.
            var queryCustos = Db.GetTable<CustoVariavelDeLavouraEntity>().Where(custo => custo.IdVersao == custosVariaveis.IdVersao && custo.IdContaContabil == filtro.IdContaContabil);
            var considerados = queryCustos.ToList();

            foreach (CustoVariavelDeLavouraEntity custo in considerados) {
                // A cost whose field is not in the sheet, or whose stock item has no column, is
                // skipped; if two costs share a field and item, the later one overwrites the
                // earlier.
                var item = custosVariaveis.Itens.FirstOrDefault(i => i.IdLavoura == custo.IdLavoura);

                if (item == null) {
                    continue;
                }

                var coluna = custosVariaveis.Colunas.FirstOrDefault(c => c.IdItemDeEstoque == custo.IdItemDeEstoque);

                if (coluna == null) {
                    continue;
                }

                // coluna.Index is the cell's position in the row's Coeficientes array.
                item.Coeficientes.SetValue(custo.CoeficienteDeUso, coluna.Index);
            }
        }

        void calcula() {
            foreach (var item in custosVariaveis.Itens)
            {
                foreach (var coluna in custosVariaveis.Colunas)
                {
                    // A null coefficient counts as zero. For example, prices 10 and 5 with
                    // coefficients 2 and null add 20 to the row's cost per unit of area.
                    item.CustoDaLavoura += coluna.Preco * (item.Coeficientes[coluna.Index] ?? 0);
                }

                // The per-unit cost is scaled by the field's area: 20 × 3 = 60.
                item.CustoTotal = item.CustoDaLavoura * item.AreaDaLavoura;
            }

            var areaTotal = custosVariaveis.Itens.Sum(c => c.AreaDaLavoura);
            var custoTotal = custosVariaveis.Itens.Sum(c => c.CustoTotal);
            // The total row's unit cost is weighted by area: rows of 60 over 3 and 40 over 2 give
            // 100 / 5 = 20; with zero total area it is 0 instead of a division by zero.
            var custoUnitario = areaTotal > 0 ? custoTotal / areaTotal : 0;

            var totalDeUso = new CustosVariaveisDTO.ItemDTO {
                NomeDoTalhao = "Total",
                IsTotal = true,
                AreaDaLavoura = areaTotal,
                CustoTotal = custoTotal,
                CustoDaLavoura = custoUnitario
            };

            // The total row is appended after the sums, so it is never counted in them; it has no
            // coefficient array.
            custosVariaveis.Itens.Add(totalDeUso);
        }
    }
}

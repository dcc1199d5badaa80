/*
 * Builds monthly feed inventories per farm storage location. Saved inventories are read with their
 * header fields, or blank ones are created for the given farms. Every inventory then passes
 * through recuperaItens, which lists feed items and the wet-corn group and takes each item's
 * balance on the day before the period. It adds the period's movements split into entries,
 * consumption and other exits, and drops items with nothing to show. Finally it attaches corn
 * percentages from the matching feed formula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constants.VO;
using DataAccess.Context;
using DataAccess.DAO;
using DataTransfer.DTO;
using Domain.Estoques;
using Domain.Racoes;
using Domain.entity;
using Domain.interfaces;

namespace DataAccess.Reader {
    public partial class InventarioDeRacoesEmGranjaReader : BasicReader {
        private readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Only inventories at storage locations the user may access, for the exact year and month,
        /// are returned, ordered by farm name.
        /// </summary>
        public List<InventarioDeRacoesEmGranjaDTO> ListaInventarios(int ano, int mes) {
            var idsLocaisDeArmazenagem = repositorio.LocaisDeArmazenagem.ListaIdsDosLocaisPermitidos();
            var query = QueryInventarios
                    .Where(inventario => idsLocaisDeArmazenagem.Contains(inventario.IdLocalDeArmazenagem)
                                         && inventario.Ano == ano && inventario.Mes == mes)
                    .OrderBy(inventario => inventario.NomeDaGranja);
            return query.ToList();
        }

        /// <summary>
        /// The inventories built here are not saved. Farms without a storage location are skipped,
        /// since balances and movements are looked up by that location.
        /// </summary>
        public List<InventarioDeRacoesEmGranjaDTO> ListaInventariosVazios(List<int> idsGranjas, int ano, int mes) {
            var inventarios = new List<InventarioDeRacoesEmGranjaDTO>();
            var granjas = repositorio.Granjas.ListaGranjas(idsGranjas);
            foreach (var granja in granjas) {
                if (!granja.IdLocalDeArmazenagem.HasValue) continue;
                var inventario = new InventarioDeRacoesEmGranjaDTO {
                    IdGranja = granja.Id,
                    IdLocalDeArmazenagem = granja.IdLocalDeArmazenagem.Value,
                    NomeDaGranja = granja.Nome,
                    Mes = mes,
                    Ano = ano
                };
                inventario.Itens = recuperaItens(inventario);
                inventarios.Add(inventario);
            }
            return inventarios;
        }

        public InventarioDeRacoesEmGranjaDTO ConsultaInventario(int idInventario) {
            var query = QueryInventarios.Where(i => i.Id == idInventario);
            var inventario = query.FirstOrDefault();

            // A missing id returns null before any item work is done.
            if (inventario == null) return null;

            inventario.Itens = recuperaItens(inventario);

            return inventario;
        }

        /// <summary>
        /// Returns the distinct month/year pairs with saved inventories, oldest first. No
        /// storage-location permission filter is applied here.
        /// </summary>
        public List<MesEAnoDTO> ListaMeses() {
            var query = Db.GetTable<Entity.InventarioDeRacoesEmGranjaEntity>().Select(
                inventario => new MesEAnoDTO {
                    Mes = inventario.Mes,
                    Ano = inventario.Ano
                });
            return query.Distinct().OrderBy(i => i.Ano).ThenBy(i => i.Mes).ToList();
        }

        private List<InventarioDeRacoesEmGranjaDTO.Item> recuperaItens(
                InventarioDeRacoesEmGranjaDTO inventario) {
            const string origemDeConsumoDeRacao = "ConsumoDeRacao";
            var idGrupoMilhoUmido = repositorio.ParametrosDeSistema.ValorDeParametroAsInt(
                    "RACOES_ID_GRUPO_DE_ESTOQUE_MILHO_UMIDO");
            // A parameter value of 0 means the wet-corn group is not configured, and every item
            // build stops with this message.
            if (idGrupoMilhoUmido == 0) throw new Exception("Para habilitar o sistema a realizar este tipo de operação " +
                    "é necessário informar o código do grupo de estoque de milho úmido na tela de parâmetros do sistema do menu de administração!");
            // An item is included if its type is feed or if it belongs to the wet-corn group,
            // whatever its type.
            var itens = repositorio.ItensDeEstoque.Lista()
                    .Where(i => i.IdTipo == TipoDeEstoqueVO.Racao.Id || i.IdGrupo == idGrupoMilhoUmido);
            var itensDoInventario = new List<InventarioDeRacoesEmGranjaDTO.Item>();
            foreach (var item in itens) {
                var itemDoInventario = new InventarioDeRacoesEmGranjaDTO.Item {
                    IdGrupoDeEstoque = item.IdGrupo,
                    IdItemDeEstoque = item.Id,
                    IdUnidadeDeMedida = item.IdUnidade,
                    NomeDoItemDeEstoque = item.Nome
                };
                itensDoInventario.Add(itemDoInventario);
            }


            var idsItensDoInventario =
                itensDoInventario.Select(i => i.IdItemDeEstoque).Distinct().ToList();

            // The opening balance is the balance at the end of the day before the period starts.
            var dataInicial = inventario.DataInicial.AddDays(-1);

            // ToDictionary throws if the balance list holds two rows for the same item. Items
            // without a row keep their default SaldoAnterior.
            var saldosAnteriores = repositorio.SaldosDeEstoque.ListaSaldos(
                            inventario.IdLocalDeArmazenagem, idsItensDoInventario, dataInicial)
                    .ToDictionary(i => i.IdItem);

            foreach (var item in itensDoInventario) {
                if (!saldosAnteriores.ContainsKey(item.IdItemDeEstoque)) continue;
                item.SaldoAnterior = saldosAnteriores[item.IdItemDeEstoque].Quantidade;
            }

            var movimentos = repositorio.MovimentosDeEstoque
                    .ListaMovimentos(inventario.IdLocalDeArmazenagem, idsItensDoInventario, inventario.DataInicial, inventario.DataFinal)
                    .ToLookup(m => m.IdItem);

            foreach (var item in itensDoInventario) {
                var movimentosDoItem = movimentos[item.IdItemDeEstoque];
                item.Entradas = movimentosDoItem
                        .Where(m => m.Natureza == "ENTRADA" && m.IdItem == item.IdItemDeEstoque)
                        .Sum(m => m.Quantidade);
                item.OutrasSaidas = movimentosDoItem
                        .Where(m => m.Natureza == "SAIDA" && m.Origem != origemDeConsumoDeRacao && m.IdItem == item.IdItemDeEstoque)
                        .Sum(m => m.Quantidade);
                item.Consumo = movimentosDoItem.Where(m => m.Natureza == "SAIDA" && m.Origem == origemDeConsumoDeRacao && m.IdItem == item.IdItemDeEstoque).Sum(m => m.Quantidade);
                // For example, a prior balance of 100 with 50 in, 10 in other exits and 30
                // consumed gives a current balance of 110.
                item.SaldoAtual = item.SaldoAnterior + item.Entradas - item.OutrasSaidas - item.Consumo;
            }


            var itensDoInventarioSemSaldoForaFiltrado = new List<InventarioDeRacoesEmGranjaDTO.Item>();
            foreach (var item in itensDoInventario) {
                // An item with no prior balance and no movement in the period is dropped; its
                // computed current balance would also be zero.
                if (item.SaldoAnterior == 0 && item.Entradas == 0 && item.OutrasSaidas == 0 && item.Consumo == 0)
                    continue;
                itensDoInventarioSemSaldoForaFiltrado.Add(item);
            }

            var formulasVigentes = new FormulaDeRacaoDAO().ListaFormulasVigentes(inventario.DataFinal);
            foreach (var item in itensDoInventarioSemSaldoForaFiltrado) {
                // The formula in force at the period end with the lowest Id is preferred.
                var formula = formulasVigentes.Where(f => f.IdProduto == item.IdItemDeEstoque).OrderBy(f => f.Id).FirstOrDefault();
                if (formula == null) {
                    // Otherwise the product's formula with the highest Id is used. With no formula
                    // at all, the item is kept without percentages.
                    formula = new FormulaDeRacaoDAO().ListaFormulasDoProduto(item.IdItemDeEstoque).OrderByDescending(f => f.Id).FirstOrDefault();
                    if (formula == null) continue;
                }

                item.PercentagemMilhoSeco = formula.PercentagemMilhoSeco;
                item.PercentagemMilhoUmido = formula.PercentagemMilhoUmido;
            }
            return itensDoInventarioSemSaldoForaFiltrado;
        }
    }
}

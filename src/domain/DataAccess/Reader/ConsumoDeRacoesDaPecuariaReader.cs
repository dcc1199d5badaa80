/*
 * Loads one livestock feed-consumption record by id with its livestock location name, then fills
 * its item list and per-category totals. Saved items are loaded first. Then a stock report of feed
 * items is fetched for the storage locations the current user may access in the same business
 * unit. Any item and storage-location pair the record lacks is added as an empty line. Finally
 * each line's totals are recomputed from per-head consumption and the record's head counts, so
 * added lines get totals too.
 */
using Constants.VO;
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader {
  public partial class ConsumoDeRacoesDaPecuariaReader: BasicReader {

    /// <summary>
    /// The join to the livestock location is an inner join, so null is returned both when no record
    /// has this id and when its livestock location row is absent.
    /// </summary>
    public ConsumoDeRacoesDaPecuariaDTO Consulta(int idConsumo) {

      var consumo =
        Db.GetTable<ConsumoDeRacoesDaPecuariaEntity>().
        Join(Db.GetTable<LocalDePecuariaEntity>(),
             c => c.IdLocalDePecuaria,
             localDePecuaria => localDePecuaria.Id,
             (c, localDePecuaria) =>
               new {
                 c,
                 localDePecuaria
               }
        ).
        Where(h => h.c.Id == idConsumo).
        Select(h =>
          new ConsumoDeRacoesDaPecuariaDTO() {
            DataDeReferencia = h.c.DataDeReferencia,
            Id = h.c.Id,
            IdLocalDePecuaria = h.c.IdLocalDePecuaria,
            NomeDoLocalDePecuaria = h.localDePecuaria.Nome,
            NumeroDeBezerros = h.c.NumeroDeBezerros,
            NumeroDeBezerras = h.c.NumeroDeBezerras,
            NumeroDeNovilhos = h.c.NumeroDeNovilhos,
            NumeroDeNovilhas = h.c.NumeroDeNovilhas,
            NumeroDeBois = h.c.NumeroDeBois,
            NumeroDeVacas = h.c.NumeroDeVacas,
            NumeroDeTouros = h.c.NumeroDeTouros,
            TimeStamp = h.c.TimeStamp,
          }
      ).
      FirstOrDefault();

      if (consumo == null)
        return null;

      consumo.Itens = ConsultaItens(consumo.Id);

      // This step must follow loading the items, because the merge below compares against them and
      // the totals pass must run last to cover added lines.
      var relatorioDeEstoque = ConsultaRelatorioDeEstoque(consumo);

      AdicionaOsItensNovos(consumo, relatorioDeEstoque);

      ZerarOsConsumosTotais(consumo);

      return consumo;
    }

    /// <summary>
    /// Keeps only storage locations sharing the livestock location's business unit and having a
    /// permission row for the current user (Db.IdUsuario). Those ids and the record's reference
    /// date then drive a stock report restricted to the feed type.
    /// </summary>
    private DataTransfer.DTO.RelatorioDeEstoquePorItemELocalDTO ConsultaRelatorioDeEstoque(ConsumoDeRacoesDaPecuariaDTO consumo) {
      var locaisDePecuaria = Db.GetTable<LocalDePecuariaEntity>().Where(l => l.Id == consumo.IdLocalDePecuaria);
      var locaisDeArmazenagem = Db.GetTable<LocalDeArmazenagemEntity>();
      
      var resultado =
        locaisDePecuaria.
          Join(
            locaisDeArmazenagem,
            localDePecuaria => localDePecuaria.IdUnidadeDeNegocio,
            localDeArmazenagem => localDeArmazenagem.IdUnidadeDeNegocio,
            (localDePecuaria, localDeArmazenagem) =>
              new {
                localDePecuaria,
                localDeArmazenagem
              }).
          Join(
            Db.GetTable<PermissaoDeLocalDeArmazenagemEntity>(),
            h => new { IdLocalDeArmazenagem = h.localDeArmazenagem.Id, Db.IdUsuario },
            permissao => new { permissao.IdLocalDeArmazenagem, permissao.IdUsuario },
            (h, permissao) => h.localDeArmazenagem.Id
          );

      // If no storage location qualifies, the id list is empty and what the report returns depends
      // on RelatorioDeEstoquePorItemELocalReader.
      var filtro =
        new FiltroDoRelatorioDeEstoquePorItemELocalDTO() {
          DataReferencia = consumo.DataDeReferencia,
          IdsTipos = new List<int>() { TipoDeEstoqueVO.Racao.Id },
          IdsLocaisDeArmazenagem = resultado.ToList()
        };

      var relatorioDeEstoque = new RelatorioDeEstoquePorItemELocalReader().Consulta(filtro);
      // Report items are filtered again by type, so only feed entries reach the merge even if the
      // report returns other types.
      relatorioDeEstoque.Itens = relatorioDeEstoque.Itens.Where(d => d.IdTipo == TipoDeEstoqueVO.Racao.Id).ToList();

      return relatorioDeEstoque;
    }

    private static void AdicionaOsItensNovos(
        ConsumoDeRacoesDaPecuariaDTO consumo,
        DataTransfer.DTO.RelatorioDeEstoquePorItemELocalDTO relatorioDeEstoque) {

      // The key is item id plus storage-location id. ToDictionary throws if two saved lines share
      // the same pair.
      var consumoDosItensPorLocal =
        consumo.Itens.
          ToDictionary(i => new { i.IdItemDeEstoque, i.IdLocalDeArmazenagem });

      foreach (var itemDeEstoque in relatorioDeEstoque.Itens) {
        // Pairs already saved are skipped, so existing lines keep their per-head values.
        if (consumoDosItensPorLocal.ContainsKey(
              new {
                itemDeEstoque.IdItemDeEstoque,
                itemDeEstoque.IdLocalDeArmazenagem
              }))
          continue;

        var item = new ConsumoDeRacoesDaPecuariaDTO.Item() {
          IdItemDeEstoque = itemDeEstoque.IdItemDeEstoque,
          IdLocalDeArmazenagem = itemDeEstoque.IdLocalDeArmazenagem,
          NomeDoItemDeEstoque = itemDeEstoque.NomeDoItemDeEstoque,
          NomeDoLocalDeArmazenagem = itemDeEstoque.NomeDoLocalDeArmazenagem,
        };

        consumo.Itens.Add(item);
      }

      // Saved and added lines are re-sorted together by item name.
      consumo.Itens =
        consumo.Itens.
          OrderBy(i => i.NomeDoItemDeEstoque).
          ToList();

    }
    /// <summary>
    /// Each category total is per-head consumption times head count, rounded to a whole number with
    /// decimal.Round's default banker's rounding. For example, 2.5 × 3 = 7.5 rounds to 8, while 0.5
    /// × 5 = 2.5 rounds to 2.
    /// </summary>
    private static void ZerarOsConsumosTotais(ConsumoDeRacoesDaPecuariaDTO consumo) {

      foreach (var item in consumo.Itens) {
        item.ConsumoTotalBezerros = (int)decimal.Round(item.ConsumoPorBezerro * consumo.NumeroDeBezerros, 0);
        item.ConsumoTotalBezerras = (int)decimal.Round(item.ConsumoPorBezerra * consumo.NumeroDeBezerras, 0);
        item.ConsumoTotalNovilhos = (int)decimal.Round(item.ConsumoPorNovilho * consumo.NumeroDeNovilhos, 0);
        item.ConsumoTotalNovilhas = (int)decimal.Round(item.ConsumoPorNovilha * consumo.NumeroDeNovilhas, 0);
        item.ConsumoTotalBois = (int)decimal.Round(item.ConsumoPorBoi * consumo.NumeroDeBois, 0);
        item.ConsumoTotalVacas = (int)decimal.Round(item.ConsumoPorVaca * consumo.NumeroDeVacas, 0);
        item.ConsumoTotalTouros = (int)decimal.Round(item.ConsumoPorTouro * consumo.NumeroDeTouros, 0);
        // The overall total sums the already-rounded category totals, not the unrounded products.
        item.ConsumoTotal =
          item.ConsumoTotalBezerros
          + item.ConsumoTotalBezerras
          + item.ConsumoTotalNovilhos
          + item.ConsumoTotalNovilhas
          + item.ConsumoTotalBois
          + item.ConsumoTotalVacas
          + item.ConsumoTotalTouros
        ;
      }

    }

  }
}

/*
 * Builds the detailed maintenance-cost report from ManutencaoDeAtivoFixoDBView. QueryItens
 * projects each view row into a report item. recuperaItens narrows that deferred query with the
 * optional filters of the filter DTO and sorts it. Lista runs the query once with ToList, stores
 * the items in the report object and then calls Normaliza. The report is kept in a field and
 * reused by every call to Lista.
 */
using DataTransfer.DTO;
using DataAccess.Entity;
using System.Linq;
using DataAccess.DBView;

namespace DataAccess.Reader {
    public class CustosDeManutencaoAnaliticoReader : BasicReader {
        /// <summary>
        /// Every call to Lista on this reader replaces Itens on this same object and normalizes it
        /// again. A caller holding an earlier result will therefore see it change.
        /// </summary>
        public CustosDeManutencaoAnaliticoDTO relatorio = new CustosDeManutencaoAnaliticoDTO();
        /// <summary>
        /// This is a deferred projection, so nothing is read until the query is enumerated. The
        /// item's ValorTotal comes from the view's ValorLiquido column.
        /// </summary>
        IQueryable<CustosDeManutencaoAnaliticoDTO.Item> QueryItens {
            get {
                var query = from manutencao in Db.GetTable<ManutencaoDeAtivoFixoDBView>()
                            select new CustosDeManutencaoAnaliticoDTO.Item {
                                CategoriaDoBem = manutencao.Categoria,
                                CodigoDeFrotaDoBem = manutencao.CodigoDeFrota,
                                Data = manutencao.Data,
                                DescricaoDoBem = manutencao.Descricao,
                                DiscriminacaoDaDespesa = manutencao.Especificacoes,
                                Especialidade = manutencao.Especialidade,
                                IdAnoAgricola = manutencao.IdAnoAgricola,
                                IdCategoria = manutencao.IdCategoria,
                                IdFazenda = manutencao.IdFazenda,
                                IdFornecedor = manutencao.IdFornecedor,
                                IdItemDeImobilizado = manutencao.IdItemDeImobilizado,
                                IdUnidadeDeNegocio = manutencao.IdUnidadeDeNegocio,
                                LeituraHorimetro = manutencao.LeituraHorimetro,
                                NomeDaFazenda = manutencao.Fazenda,
                                NomeDaUnidadeDeNegocio = manutencao.UnidadeDeNegocio,
                                NomeDoAnoAgricola = manutencao.AnoFormatado,
                                NomeDoFornecedor = manutencao.NomeDoFornecedor,
                                NumeroDoDocumento = manutencao.NumeroDoDocumento,
                                Quantidade = manutencao.Quantidade,
                                TipoDeDocumento = manutencao.Documento,
                                TipoDeManutencao = manutencao.TipoDeManutencao,
                                Unidade = manutencao.AbreviaturaDaUnidadeDeMedida,
                                ValorTotal = manutencao.ValorLiquido
                            };
                return query;
            }
        }

        public CustosDeManutencaoAnaliticoDTO Lista(FiltroDeCustosDeManutencaoAnaliticoDTO filtro) {
            relatorio.Itens = recuperaItens(filtro).ToList();
            relatorio.Normaliza();
            return relatorio;
        }

        IQueryable<CustosDeManutencaoAnaliticoDTO.Item> recuperaItens(FiltroDeCustosDeManutencaoAnaliticoDTO filtro) {
            var itens = QueryItens;

            // A period bound applies only when IsFiltrarPeriodo is set and that bound is marked.
            // Both bounds are inclusive. For example, with only ConsiderarDataInicial set, items
            // from DataInicial onward are kept with no upper limit.
            if (filtro.IsFiltrarPeriodo && filtro.Periodo.ConsiderarDataInicial)
                itens = itens.Where(i => i.Data >= filtro.Periodo.DataInicial);
            if (filtro.IsFiltrarPeriodo && filtro.Periodo.ConsiderarDataFinal)
                itens = itens.Where(i => i.Data <= filtro.Periodo.DataFinal);
            // If an id-list filter is switched on but its list is null, the filter is skipped and
            // all rows pass. When the filter applies, rows with a null id are dropped before the
            // cast, so they never match.
            if (filtro.IsFiltrarAnosAgricolas && filtro.IdsAnosAgricolas != null)
                itens = itens.Where(i => i.IdAnoAgricola != null && filtro.IdsAnosAgricolas.Contains((int)i.IdAnoAgricola));
            if (filtro.IsFiltrarUnidadesDeNegocio && filtro.IdsUnidadesDeNegocio != null)
                itens = itens.Where(i => i.IdUnidadeDeNegocio != null && filtro.IdsUnidadesDeNegocio.Contains((int)i.IdUnidadeDeNegocio));
            if (filtro.IsFiltrarFazendas && filtro.IdsFazendas != null)
                itens = itens.Where(i => i.IdFazenda != null && filtro.IdsFazendas.Contains((int)i.IdFazenda));
            // IdCategoria is compared directly, with no null guard or cast.
            if (filtro.IsFiltrarCategorias && filtro.IdsCategorias != null)
                itens = itens.Where(i => filtro.IdsCategorias.Contains(i.IdCategoria));
            // Sorting comes after all filters, so the result is ordered by Data, ascending.
            itens = itens.OrderBy(i => i.Data);

            return itens;
        }
    }
}

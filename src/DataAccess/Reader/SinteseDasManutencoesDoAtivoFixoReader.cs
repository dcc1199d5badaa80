/*
 * Builds a summary of fixed-asset maintenance by joining maintenance rows to their asset items and
 * keeping only companies the repository lists as permitted. The rows are optionally narrowed by
 * period, agricultural years and business units, then grouped, with their net values summed. The
 * grouped rows become the items of a summary DTO, which is normalized before it is returned.
 */
using DataAccess.DBView;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class SinteseDasManutencoesDoAtivoFixoReader : BasicReader
    {
        /// <summary>
        /// Created with the reader, so each reader instance uses its own repository for the company
        /// permission lookup.
        /// </summary>
        private readonly DataAccess.Context.Repositorio repositorio = new DataAccess.Context.Repositorio();

        public SinteseDasManutencoesDoAtivoFixoDTO Consulta(FiltroSinteseDasManutencoesDoAtivoFixoDTO filtro)
        {
            // Loaded before the query so the list can feed the Contains filter; an empty list
            // makes every row fail that test.
            List<int> idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Each optional filter is written as !flag || condition, so a false flag leaves that
            // condition true and filters nothing. Both period bounds are inclusive, so a row dated
            // exactly DataFinal is kept. When filtering by business units, rows with no unit are
            // dropped.
            IQueryable<SinteseDasManutencoesDoAtivoFixoDTO.Item> consulta =
                (from manutencao in Db.GetTable<ManutencaoDeAtivoFixoDBView>()
                 join item in Db.GetTable<Entity.ItemDeImobilizadoEntity>() on manutencao.IdItemDeImobilizado equals item.Id
                 where
                   idsEmpresas.Contains(item.IdEmpresa)
                && (!filtro.IsFiltrarPeriodo || manutencao.Data >= filtro.Periodo.DataInicial)
                && (!filtro.IsFiltrarPeriodo || manutencao.Data <= filtro.Periodo.DataFinal)
                && (!filtro.IsFiltrarAnosAgricolas || filtro.IdsAnosAgricolas.Contains(manutencao.IdAnoAgricola))
                && (!filtro.IsFiltrarUnidadesDeNegocios || manutencao.IdUnidadeDeNegocio != null && filtro.IdsUnidadesDeNegocios.Contains(manutencao.IdUnidadeDeNegocio.Value))
                 group manutencao by new
                 {
                     // Rows share a group only when every listed field matches, so one asset can
                     // appear several times, once per distinct combination.
                     manutencao.IdItemDeImobilizado,
                     manutencao.IdCategoria,
                     manutencao.IdAnoAgricola,
                     manutencao.IdUnidadeDeNegocio,
                     manutencao.IdFazenda,
                     manutencao.Categoria,
                     manutencao.Descricao,
                     manutencao.CodigoDeFrota,
                     manutencao.AnoDeFabricacao,
                     manutencao.AnoFormatado,
                     manutencao.UnidadeDeNegocio,
                     manutencao.Fazenda
                 }
                                         into grupo
                 orderby grupo.Key.IdCategoria, grupo.Key.IdCategoria, grupo.Key.IdAnoAgricola, grupo.Key.IdUnidadeDeNegocio, grupo.Key.Categoria, grupo.Key.Descricao, grupo.Key.CodigoDeFrota, grupo.Key.AnoDeFabricacao, grupo.Key.AnoFormatado, grupo.Key.UnidadeDeNegocio, grupo.Key.Fazenda
                 select new SinteseDasManutencoesDoAtivoFixoDTO.Item
                 {
                     // These values are copied from the group key. Only ValorLiquido is
                     // aggregated: three rows of 100, 50 and 25 give 175.
                     IdItemDeImobilizado = grupo.Key.IdItemDeImobilizado,
                     IdCategoria = grupo.Key.IdCategoria,
                     IdAnoAgricola = grupo.Key.IdAnoAgricola,
                     IdUnidadeDeNegocio = grupo.Key.IdUnidadeDeNegocio,
                     IdFazenda = grupo.Key.IdFazenda,
                     NomeDaCategoria = grupo.Key.Categoria,
                     Descricao = grupo.Key.Descricao,
                     CodigoDeFrota = grupo.Key.CodigoDeFrota,
                     AnoDeFabricacao = grupo.Key.AnoDeFabricacao,
                     NomeDoAnoAgricola = grupo.Key.AnoFormatado,
                     NomeDaUnidadeDeNegocio = grupo.Key.UnidadeDeNegocio,
                     NomeDaFazenda = grupo.Key.Fazenda,

                     ValorLiquido = grupo.Sum(p => p.ValorLiquido),
                 });

            // ToList executes the deferred query here.
            SinteseDasManutencoesDoAtivoFixoDTO dto = new SinteseDasManutencoesDoAtivoFixoDTO
            {
                Itens = consulta.ToList()
            };

            // Normaliza runs after Itens is filled, so it works on the complete result.
            dto.Normaliza();

            return dto;
        }
    }
}

/*
 * Builds an internal, deferred query of fixed-asset maintenances that ManutencoesDeAtivoFixoReader
 * also reuses. The asset item is an inner join, so a maintenance whose item is missing is dropped.
 * The supplier is an outer join, so a maintenance with no supplier is kept with an empty name.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ManutencaoDeAtivoFixoReader
    {
        /// <summary>Each maintenance of a fixed asset with the asset, its company and the supplier (when there is one).</summary>
        internal IQueryable<ManutencaoDeAtivoFixoDTO> QueryManutencoes =>
            from manutencao in Db.GetTable<ManutencaoDeAtivoFixoEntity>()
            join item in Db.GetTable<ItemDeImobilizadoEntity>() on manutencao.IdItemDeImobilizado equals item.Id
            join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on manutencao.IdFornecedor equals fornecedor.Id into fornecedores
            from fornecedor in fornecedores.DefaultIfEmpty()
            select new ManutencaoDeAtivoFixoDTO
            {
                // IdEmpresa is the asset item's company; the maintenance row carries no company of
                // its own. DescricaoDoItem and CodigoDeFrota come from the item as well.
                Id = manutencao.Id,
                IdEmpresa = item.IdEmpresa,
                Tipo = manutencao.Tipo,
                IdItemDeImobilizado = manutencao.IdItemDeImobilizado,
                DescricaoDoItem = item.Descricao,
                CodigoDeFrota = item.CodigoDeFrota,
                DataReferencia = manutencao.DataReferencia,
                Notas = manutencao.Notas,
                HorimetroOdometro = manutencao.HorimetroOdometro,
                IdAnoAgricola = manutencao.IdAnoAgricola,
                IdFornecedor = manutencao.IdFornecedor,
                NomeDoFornecedor = fornecedor.Nome
            };
    }
}

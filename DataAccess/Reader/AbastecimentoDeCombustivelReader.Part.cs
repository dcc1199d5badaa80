/*
 * Holds two query builders for fuel refuelling records. Each property returns a new deferred LINQ
 * to SQL query on every access, and nothing runs until a caller enumerates it, usually after
 * adding its own filters.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AbastecimentoDeCombustivelReader
    {
        /// <summary>
        /// The list form names the storage place, fuel and equipment. The inner joins drop any
        /// refuelling whose storage place or stock item is missing.
        /// </summary>
        IQueryable<AbastecimentosDeCombustiveisDTO.Abastecimento> QueryAbastecimentosDTO =>
            from a in Db.GetTable<AbastecimentoDeCombustivelEntity>()
            join local in Db.GetTable<LocalDeArmazenagemEntity>() on a.IdLocalDeArmazenagem equals local.Id
            join item in Db.GetTable<ItemDeEstoqueEntity>() on a.IdItemDeEstoque equals item.Id
            join equipamento in Db.GetTable<ItemDeImobilizadoEntity>() on a.IdItemDeImobilizado equals (int?)equipamento.Id into es
            from equipamento in es.DefaultIfEmpty()
            select new AbastecimentosDeCombustiveisDTO.Abastecimento
            {
                Id = a.Id, DataReferencia = a.DataReferencia, IdLocalDeArmazenagem = a.IdLocalDeArmazenagem, NomeDoLocalDeArmazenagem = local.Nome,
                IdItemDeEstoque = a.IdItemDeEstoque, NomeDoCombustivel = item.Nome, IdItemDeImobilizado = a.IdItemDeImobilizado,
                DescricaoDoEquipamento = equipamento.Descricao, HorimetroOdometro = a.HorimetroOdometro, Quantidade = a.Quantidade
            };

        /// <summary>
        /// The edit form copies the entity's own fields, TimeStamp included, so a later save can
        /// pass the version back for the concurrency check.
        /// </summary>
        IQueryable<AbastecimentoDeCombustivelDTO> QueryAbastecimentoDTO =>
            from a in Db.GetTable<AbastecimentoDeCombustivelEntity>()
            select new AbastecimentoDeCombustivelDTO
            {
                Id = a.Id, IdAnoAgricola = a.IdAnoAgricola, IdLocalDeArmazenagem = a.IdLocalDeArmazenagem, IdItemDeEstoque = a.IdItemDeEstoque,
                IdItemDeImobilizado = a.IdItemDeImobilizado, IdOperacao = a.IdOperacao, IdOperador = a.IdOperador, IdFazenda = a.IdFazenda,
                DataReferencia = a.DataReferencia, Quantidade = a.Quantidade, HorimetroOdometro = a.HorimetroOdometro, TimeStamp = a.TimeStamp
            };
    }
}

/*
 * Reads and writes rain-gauge rows through the LINQ to SQL context `Db` inherited from
 * `RepositoryBase`. Listing and single lookup inner-join each gauge to its farm, so a gauge whose
 * `IdFazenda` matches no farm row is not returned. Saving treats `Id` 0 as an insert and anything
 * else as an update. It copies DTO fields onto the entity with `adapta`, submits, then writes the
 * database-assigned `Id` and `TimeStamp` back into the caller's DTO. Constraint failures whose
 * message names `_UK01` or `_FK01` are rethrown as readable messages.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System;
using System.Data.Linq;
using System.Linq;
using static DataTransfer.DTO.PluviometrosDTO;
using static DataTransfer.DTO.PluviometroDTO;
using Domain.entity;

namespace DataAccess.Repository
{
    public class PluviometroRepository : RepositoryBase
    {
        public PluviometrosDTO ListaPluviometros()
        {
            // Join order is farm name first and gauge id second, so gauges on the same farm stay
            // in a stable id order. The whole query runs once, at `ToList`.
            Table<PluviometroEntity> tabelaPluviometros = Db.GetTable<PluviometroEntity>();
            IQueryable<Fazenda> fazendas = Db.Fazendas as IQueryable<Fazenda>;

            IQueryable<Pluviometro> queryPluviometros =
                tabelaPluviometros.Join(fazendas, pluviometro => pluviometro.IdFazenda, fazenda => fazenda.Id, (pluviometro, fazenda) => new { pluviometro, fazenda })
                .OrderBy(h => h.fazenda.Nome).ThenBy(h => h.pluviometro.Id)
                .Select(h => new Pluviometro
                {
                     Ativo = h.pluviometro.Ativo,
                     Id = h.pluviometro.Id,
                     Nome = h.pluviometro.Nome,
                     NomeDaFazenda = h.fazenda.Nome
                });
            PluviometrosDTO listaPluviometros = new PluviometrosDTO();
            listaPluviometros.Pluviometros = queryPluviometros.ToList();
            return listaPluviometros;
        }

        public PluviometroDTO ConsultaPluviometro(int idPluviometro)
        {
            IQueryable<PluviometroEntity> tabelaPluviometros = Db.GetTable<PluviometroEntity>() as IQueryable<PluviometroEntity>;
            IQueryable<Fazenda> fazendas = Db.Fazendas as IQueryable<Fazenda>;

            // Returns null when no gauge has this id, and also when the gauge's farm row is
            // missing, because of the inner join. `TimeStamp` is included so the caller can send
            // it back on save.
            IQueryable<PluviometroDTO> queryPluviometro =
                tabelaPluviometros.Join(fazendas, pluviometro => pluviometro.IdFazenda, fazenda => fazenda.Id, (pluviometro, fazenda) => new { pluviometro, fazenda })
                .Where(h => h.pluviometro.Id == idPluviometro)
                .Select(h => new PluviometroDTO
                {
                    Ativo = h.pluviometro.Ativo,
                    Id = h.pluviometro.Id,
                    IdFazenda = h.pluviometro.IdFazenda,
                    Nome = h.pluviometro.Nome,
                    NomeDaFazenda = h.fazenda.Nome,
                    TimeStamp = h.pluviometro.TimeStamp
                });
            return queryPluviometro.FirstOrDefault();
        }

        public void SalvaPluviometro(PluviometroDTO pluviometro)
        {
            try
            {
                // Id 0 marks a new gauge; any other value must already exist.
                if (pluviometro.Id == 0)
                {
                    PluviometroEntity entity = new PluviometroEntity();
                    adapta(pluviometro, entity);
                    Db.GetTable<PluviometroEntity>().InsertOnSubmit(entity);
                    Db.SubmitChanges();
                    // `Id` and `TimeStamp` are only known after `SubmitChanges`, so they are
                    // copied back to the DTO here. The caller's object then reflects the stored
                    // row.
                    pluviometro.Id = entity.Id;
                    pluviometro.TimeStamp = entity.TimeStamp;
                }
                else
                {
                    IQueryable<PluviometroEntity> queryTabelaPluviometro = Db.GetTable<PluviometroEntity>().Cast<PluviometroEntity>() as IQueryable<PluviometroEntity>;
                    PluviometroEntity entity = queryTabelaPluviometro.Where(t => t.Id == pluviometro.Id).FirstOrDefault();
                    // This exception also passes through the catch below. Its text contains
                    // neither constraint name, so it is rethrown unchanged.
                    if (entity == null) throw new Exception(String.Format("Pluviometro {0} não cadastrado!", pluviometro.Id));
                    adapta(pluviometro, entity);
                    Db.SubmitChanges();
                    pluviometro.TimeStamp = entity.TimeStamp;
                }
            }
            catch (Exception exception)
            {
                // `ToUpper` makes the constraint-name match case-insensitive. For example, a
                // message mentioning "pluviometro_uk01" becomes the duplicate-gauge message.
                if (exception.Message.ToUpper().Contains("_UK01")) throw new Exception("Pluviometro já cadastrado!");
                if (exception.Message.ToUpper().Contains("_FK01")) throw new Exception("Fazenda não cadastrada!");
                throw;
            }
        }

        public void ExcluiPluviometro(int idPluviometro)
        {
            IQueryable<PluviometroEntity> queryTabelaPluviometro = Db.GetTable<PluviometroEntity>().Cast<PluviometroEntity>() as IQueryable<PluviometroEntity>;
            PluviometroEntity pluviometro = queryTabelaPluviometro.Where(t => t.Id == idPluviometro).FirstOrDefault();
            // Deleting an unknown id fails with a message instead of submitting a no-op.
            if (pluviometro == null) throw new Exception(String.Format("Pluviometro {0} não cadastrado!", idPluviometro));
            Db.GetTable<PluviometroEntity>().DeleteOnSubmit(pluviometro);
            Db.SubmitChanges();
        }

        /// <summary>
        /// Copies `Id` as well, so on an update the entity keeps the id it was loaded with. The
        /// timestamp pair is handed to the base-class `Copia` helper.
        /// </summary>
        private void adapta(PluviometroDTO dto, PluviometroEntity entity)
        {
            entity.Ativo = dto.Ativo;
            entity.Id = dto.Id;
            entity.IdFazenda = dto.IdFazenda;
            entity.Nome = dto.Nome;
            Copia(dto.TimeStamp, entity.TimeStamp);
        }
    }
}

/*
 * Reads maintenance types as business objects and queues inserts, updates and deletes of them on
 * Db, with the same pattern as the rule repository. Reads go through the QueryTipos projection,
 * Salva picks insert or update from a zero Id and adapta copies the fields. Nothing here submits,
 * so changes stay pending on Db.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using Domain.Frota;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class TipoDeManutencaoRepository : RepositoryBase, ITipoDeManutencaoRepository
    {
        public IQueryable<TipoDeManutencaoBO> QueryTipos
        {
            get
            {
                return Db.GetTable<TipoDeManutencaoEntity>()
                    .Select(tipo => new TipoDeManutencaoBO
                    {
                        Descricao = tipo.Descricao,
                        Id = tipo.Id,
                        IsAtivo = tipo.IsAtivo,
                        Observacoes = tipo.Observacoes,
                        TimeStamp = tipo.TimeStamp
                    });
            }
        }

        public TipoDeManutencaoBO Consulta(int idNatureza)
        {
            // Returns null when no type has that Id.
            return QueryTipos.FirstOrDefault(n => n.Id == idNatureza);
        }

        public System.Collections.Generic.List<TipoDeManutencaoBO> Lista()
        {
            // Includes inactive types as well as active ones, sorted by Descricao.
            return QueryTipos.OrderBy(n => n.Descricao).ToList();
        }

        public void Salva(TipoDeManutencaoBO tipo)
        {
            // An Id of 0 means a new type; any other Id must already exist or the method throws.
            if (tipo.Id == 0)
            {
                var entity = new TipoDeManutencaoEntity();
                adapta(tipo, entity);
                // Later changes to the entity's properties are reported to the business object's
                // EntityChanged handler.
                entity.PropertyChanged += tipo.EntityChanged;
                Db.GetTable<TipoDeManutencaoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<TipoDeManutencaoEntity>()
                                .Cast<TipoDeManutencaoEntity>()
                                .Where(n => n.Id == tipo.Id)
                                .FirstOrDefault();
                if (entity == null)
                    throw new Exception("Tipo de manutenção não encontrado!");
                adapta(tipo, entity);
                entity.PropertyChanged += tipo.EntityChanged;
            }
        }

        public void Exclui(int idNatureza)
        {
            var entity = Db.GetTable<TipoDeManutencaoEntity>()
                            .Cast<TipoDeManutencaoEntity>()
                            .Where(i => i.Id == idNatureza)
                            .FirstOrDefault();
            // A missing Id throws instead of being ignored. A found row is only marked for
            // deletion here.
            if (entity == null)
                throw new Exception("Tipo de manutenção não encontrado!");

            Db.GetTable<TipoDeManutencaoEntity>().DeleteOnSubmit(entity);
        }

        /// <summary>
        /// Copies only Descricao, IsAtivo, Observacoes and TimeStamp; Id is never written.
        /// </summary>
        private void adapta(TipoDeManutencaoBO bo, TipoDeManutencaoEntity entity)
        {
            entity.Descricao = bo.Descricao;
            entity.IsAtivo = bo.IsAtivo;
            entity.Observacoes = bo.Observacoes;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}

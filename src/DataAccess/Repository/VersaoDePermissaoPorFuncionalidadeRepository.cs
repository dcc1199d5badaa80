/*
 * Manages versions of per-feature permissions in a LINQ to SQL table. Versions are projected into
 * BOs for reading. New versions are queued for insertion, and deletes are queued after a lookup.
 * Nothing is written until the context's changes are submitted.
 */
using Domain.Administracao;
using Domain.interfaces;
using System;
using System.Data.Linq;
using System.Linq;
using DataAccess.Entity;

namespace DataAccess.Repository
{
    public class VersaoDePermissaoPorFuncionalidadeRepository: RepositoryBase, IVersaoDePermissaoPorFuncionalidadeRepository
    {
        IQueryable<VersaoDePermissaoPorFuncionalidadeBO> QueryVersoes
        {
            get
            {
                var query = from versao in Db.GetTable<VersaoDePermissaoPorFuncionalidadeEntity>()
                                  select new VersaoDePermissaoPorFuncionalidadeBO
                                  {
                                      Id = versao.Id,
                                      DataEHora = versao.DataEHora,
                                      IdUsuario = versao.IdUsuario,
                                      TimeStamp = versao.TimeStamp
                                  };
                return query;
            }
        }

        /// <summary>
        /// The latest version is the one with the highest Id, not the latest DataEHora. Returns
        /// null if the table is empty.
        /// </summary>
        public VersaoDePermissaoPorFuncionalidadeBO ConsultaUltimaVersao()
        {
            return QueryVersoes.OrderByDescending(v => v.Id).FirstOrDefault();
            
        }

        public VersaoDePermissaoPorFuncionalidadeBO ConsultaVersao(int idVersao)
        {
            return QueryVersoes.Where(v => v.Id == idVersao).FirstOrDefault();
        }

        /// <summary>
        /// Always queues an insert, whatever the BO's Id. The entity's PropertyChanged is routed to
        /// the BO's EntityChanged handler.
        /// </summary>
        public void IncluiVersao(VersaoDePermissaoPorFuncionalidadeBO versao)
        {
            var versaoEntity = new VersaoDePermissaoPorFuncionalidadeEntity();
            adapta(versao, versaoEntity);
            versaoEntity.PropertyChanged += versao.EntityChanged;
            Db.GetTable<VersaoDePermissaoPorFuncionalidadeEntity>().InsertOnSubmit(versaoEntity);

        }

        /// <summary>
        /// Throws when the id is missing, so a version cannot be deleted twice within the same
        /// unsubmitted context.
        /// </summary>
        public void ExcluiVersao(int idVersao)
        {
            var entidade = Db.GetTable<VersaoDePermissaoPorFuncionalidadeEntity>();
            var versao = entidade.Cast<VersaoDePermissaoPorFuncionalidadeEntity>().Where(v => v.Id == idVersao).FirstOrDefault();
            if (versao == null)
                throw new Exception("Versão não encontrada!");

            entidade.DeleteOnSubmit(versao);
        }

        /// <summary>
        /// Only the timestamp, DataEHora and IdUsuario are carried over. Id is left for the
        /// database to assign.
        /// </summary>
        private void adapta(VersaoDePermissaoPorFuncionalidadeBO bo, VersaoDePermissaoPorFuncionalidadeEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.DataEHora = bo.DataEHora;
            entity.IdUsuario = bo.IdUsuario;
        }
    }
}

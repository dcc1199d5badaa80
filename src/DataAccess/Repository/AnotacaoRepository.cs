/*
 * Loads, inserts, updates and deletes annotations through a LINQ to SQL table. Reads project rows
 * into AnotacaoBO objects through QueryAnotacoes, while SalvaAnotacao and ExcluiAnotacao only
 * queue changes on the DataContext, which reach the database when it submits; adapta copies every
 * field from the business object onto the entity.
 */
using Domain.BugManager;
using System; using System.Collections; using System.Collections.Generic; using System.Linq; using System.Text; using System.Linq.Expressions;
using System.Data.Linq;
using Domain.ContabilidadeGerencial;
using DataAccess.Entity;
using Domain.entity;
using Domain.interfaces;
using Domain.Anotacoes;

namespace DataAccess.Repository
{
    public class AnotacaoRepository : RepositoryBase, IAnotacaoRepository
    {

        #region Cache

        /// <summary>
        /// Deferred projection of each row into a new AnotacaoBO; it runs against the database each
        /// time it is enumerated, so reads see only submitted data.
        /// </summary>
        public IQueryable<AnotacaoBO> QueryAnotacoes
        {
            get
            {
                Table<AnotacaoEntity> table = Db.GetTable<AnotacaoEntity>();

                return from anotacao in table
                       select new AnotacaoBO
                       {
                           DataDeAlteracao = anotacao.DataDeAlteracao,
                           DataDeCriacao = anotacao.DataDeCriacao,
                           Id = anotacao.Id,
                           IdMotivo = anotacao.IdMotivo,
                           IdObjeto = anotacao.IdObjeto,
                           IdUsuario = anotacao.IdUsuario,
                           IdVinculo = anotacao.IdVinculo,
                           Texto = anotacao.Texto,
                           TimeStamp = anotacao.TimeStamp
                           };
            }
        }
        #endregion Cache

        public AnotacaoBO ConsultaAnotacao(int idAnotacao)
        {
            // Returns null when no annotation has the id.
            return QueryAnotacoes.FirstOrDefault(a => a.Id == idAnotacao);
        }

        /// <summary>
        /// Salva uma anotação
        /// </summary>
        /// <param name="anotacao"></param>
        public void SalvaAnotacao(AnotacaoBO anotacao)
        {
            // Id 0 means a new annotation to insert; any other id must already exist or the update
            // path throws.
            if (anotacao.Id == 0)
            {
                AnotacaoEntity anotacaoEntity = new AnotacaoEntity();
                adapta(anotacao, anotacaoEntity);
                // Subscribing the business object's EntityChanged to the entity's PropertyChanged
                // passes the entity's later property changes on to the business object.
                anotacaoEntity.PropertyChanged += anotacao.EntityChanged;
                Db.GetTable<AnotacaoEntity>().InsertOnSubmit(anotacaoEntity);
            }
            else //Atualiza o anotacao
            {
                // The loaded entity is tracked by the DataContext, so the fields set by adapta
                // become an update on the next submit.
                AnotacaoEntity anotacaoEntity = (from a in Db.GetTable<AnotacaoEntity>().Cast<AnotacaoEntity>()
                                                 where a.Id == anotacao.Id
                                                 select a).FirstOrDefault();

                if (anotacaoEntity == null) throw new Exception("Anotação não encontrada!");
                adapta(anotacao, anotacaoEntity);
                anotacaoEntity.PropertyChanged += anotacao.EntityChanged;
            }
        }

        /// <summary>
        /// Exclui um anotacao
        /// </summary>
        /// <param name="idAnotacao"></param>
        public void ExcluiAnotacao(int idAnotacao)
        {
            AnotacaoEntity anotacaoEntity = (from a in Db.GetTable<AnotacaoEntity>().Cast<AnotacaoEntity>()
                                             where a.Id == idAnotacao
                                             select a).FirstOrDefault();

            if (anotacaoEntity == null) throw new Exception("Anotação não encontrada!");
            // DeleteOnSubmit only queues the removal until the DataContext submits; a missing id
            // has already thrown above.
            Db.GetTable<AnotacaoEntity>().DeleteOnSubmit(anotacaoEntity);
        }

        /// <summary>
        /// Método que passa os dados da bussines object para a entity
        /// </summary>
        /// <param name="bo"></param>
        /// <param name="entity"></param>
        private void adapta(AnotacaoBO bo, AnotacaoEntity entity)
        {
            entity.DataDeAlteracao = bo.DataDeAlteracao;
            entity.DataDeCriacao = bo.DataDeCriacao;
            // Id is written as well: for updates it matches the loaded row's id, for inserts it is
            // the 0 checked in SalvaAnotacao.
            entity.Id = bo.Id;
            entity.IdMotivo = bo.IdMotivo;
            entity.IdObjeto = bo.IdObjeto;
            entity.IdUsuario = bo.IdUsuario;
            entity.IdVinculo = bo.IdVinculo;
            entity.Texto = bo.Texto;            
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}

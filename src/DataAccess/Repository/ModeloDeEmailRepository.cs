/*
 * Maps e-mail template rows to ModeloDeEmailBO objects, looked up either by Id or by type and
 * company. Salva writes a BO back by inserting or updating a ModeloDeEmailEntity on
 * RepositoryBase's Db. The write is only queued until the caller submits changes on that context.
 */
using System;
using System.Linq;
using Domain.interfaces;
using System.Linq.Expressions;
using DataAccess.entity;
using Domain.Administracao;
using Domain.entity;

namespace DataAccess.Repository
{
    public class ModeloDeEmailRepository : RepositoryBase, IModeloDeEmailRepository
    {
        #region IModeloDeEmailRepository Members

        /// <summary>
        /// Returns a composable query, so the filters in both Consulta overloads are added before
        /// it runs.
        /// </summary>
        public IQueryable<ModeloDeEmailBO> QueryModelos
        {
            get 
            {
                return from modelo in Db.GetTable<ModeloDeEmailEntity>()
                       select new ModeloDeEmailBO()
                       {
                           Assunto = modelo.Assunto,
                           Id = modelo.Id,
                           IdConta = modelo.IdConta,
                           IdEmpresa = modelo.IdEmpresa,
                           Texto = modelo.Texto,
                           TimeStamp = modelo.TimeStamp,
                           Tipo = modelo.Tipo
                       };
            }
        }

        public ModeloDeEmailBO Consulta(int idModelo)
        {
            // Returns null when no template has this Id.
            return this.QueryModelos.FirstOrDefault(m => m.Id == idModelo);
        }

        public ModeloDeEmailBO Consulta(string tipo, int idEmpresa)
        {
            // No ordering is applied, so if several templates share this type and company, this
            // code does not fix which one is returned. Returns null when none matches.
            return this.QueryModelos.FirstOrDefault(m => m.Tipo == tipo && m.IdEmpresa == idEmpresa);
        }

        public void Salva(ModeloDeEmailBO modelo)
        {
            var Db_Modelos = this.Db.GetTable<ModeloDeEmailEntity>();

            // An Id of 0 means a new template. A nonzero Id with no matching row throws.
            if (modelo.Id == 0)
            {
                var modeloEntity = new ModeloDeEmailEntity();
                adapta(modelo, modeloEntity);
                // The handler is subscribed after adapta, so only changes made to the entity later
                // reach the BO's handler.
                modeloEntity.PropertyChanged += modelo.EntityChanged;
                Db_Modelos.InsertOnSubmit(modeloEntity);
            }
            else
            {
                var Entity = Db_Modelos.Cast<ModeloDeEmailEntity>().Where(m => m.Id == modelo.Id).FirstOrDefault();
                if (Entity == null) throw new Exception("Modelo não encontrado!");
                adapta(modelo, Entity);
                Entity.PropertyChanged += modelo.EntityChanged;
            }
        }

        private void adapta(ModeloDeEmailBO modelo, ModeloDeEmailEntity entity)
        {
            entity.Assunto = modelo.Assunto;
            entity.IdConta = modelo.IdConta;
            entity.IdEmpresa = modelo.IdEmpresa;
            entity.Texto = modelo.Texto;
            entity.Tipo = modelo.Tipo;
            // Id isn't copied here. TimeStamp goes through the base Copia helper instead of a
            // plain assignment.
            Copia(modelo.TimeStamp, entity.TimeStamp);
        }

        #endregion
    }
}

/*
 * Maps supplier equivalence rows to business objects and back. Reads go through the
 * QueryEquivalencias projection, filtered by supplier and class and optionally indexed by Valor.
 * Writes copy fields onto an entity and queue it on Db, either as a new row or as an update to an
 * existing one. Nothing here submits the queued changes, so the caller must do that on the same
 * Db.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using Domain;
using DataTransfer.DTO;
using Domain.Compras;
using DataAccess.Entity;
using System.Linq.Expressions;

namespace DataAccess.Repository
{
    public class EquivalenciaFornecedorRepository : RepositoryBase, IEquivalenciaFornecedorRepository
    {

        /// <summary>
        /// Deferred projection: a Where composed on it stays part of the query until the result is
        /// enumerated.
        /// </summary>
        public IQueryable<EquivalenciaFornecedorBO> QueryEquivalencias
        {
            get
            {
                return from equivalencia in Db.GetTable<EquivalenciaFornecedorEntity>()
                       select new EquivalenciaFornecedorBO
                       {
                           Classe = equivalencia.Classe,
                           Id = equivalencia.Id,
                           IdEquivalente = equivalencia.IdEquivalente,
                           IdFornecedor = equivalencia.IdFornecedor,
                           TimeStamp = equivalencia.TimeStamp,
                           Valor = equivalencia.Valor
                       };
            }
        }

        public List<EquivalenciaFornecedorBO> ListaEquivalencias(int idFornecedor, string classe)
        {
            var equivalencias = QueryEquivalencias.Where(equivalencia => equivalencia.IdFornecedor == idFornecedor &&
                equivalencia.Classe == classe);
            // ToList runs the query; when nothing matches the supplier and class, the list is
            // empty.
            return equivalencias.ToList();
        }

        public Dictionary<string, EquivalenciaFornecedorBO> ListaEquivalenciasAsDictionary(int idFornecedor, string classe)
        {
            List<EquivalenciaFornecedorBO> equivalencias = ListaEquivalencias(idFornecedor, classe);
            Dictionary<string, EquivalenciaFornecedorBO> lstRetorno = new Dictionary<string,EquivalenciaFornecedorBO>();
            // The first row wins on a duplicate Valor. For example, two rows with Valor "X" keep
            // only the one enumerated first, and the query fixes no order. A null Valor makes
            // ContainsKey throw.
            foreach (EquivalenciaFornecedorBO equivalencia in equivalencias)
            {
                if (lstRetorno.ContainsKey(equivalencia.Valor))
                {
                }
                else
                    lstRetorno.Add(equivalencia.Valor, equivalencia);
            }
            return lstRetorno;
        }

        /// <summary>
        /// This always inserts. The DTO path copies no Id or TimeStamp, so it never updates an
        /// existing row.
        /// </summary>
        public void SalvaItem(EquivalenciasFornecedorDTO.Item item) {
            EquivalenciaFornecedorEntity entity = new EquivalenciaFornecedorEntity();
            adapta(item, entity);
            Db.GetTable<EquivalenciaFornecedorEntity>().InsertOnSubmit(entity);
        
        }

        public void SalvaEquivalencia(EquivalenciaFornecedorBO equivalencia)
        {
            var tbl = Db.GetTable<EquivalenciaFornecedorEntity>();
            // Id 0 marks an unsaved equivalence; any other Id is looked up and updated in place.
            if (equivalencia.Id == 0)
            {
                EquivalenciaFornecedorEntity entity = new EquivalenciaFornecedorEntity();
                adapta(equivalencia, entity);
                // Subscribing lets the business object react to later property changes on the
                // entity its values were copied to.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(equivalencia.EntityChanged);
                tbl.InsertOnSubmit(entity);
            }
            else
            {
                EquivalenciaFornecedorEntity entity
                    = tbl.Cast<EquivalenciaFornecedorEntity>().Where(e => e.Id == equivalencia.Id).FirstOrDefault();
                // An Id with no matching row is ignored silently, whereas
                // UnidadeDeMedidaRepository throws in the same case.
                if (entity == null)
                    return;

                adapta(equivalencia, entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(equivalencia.EntityChanged);
            }
        }

        void adapta(EquivalenciasFornecedorDTO.Item dto, EquivalenciaFornecedorEntity entity) {
            entity.Classe = dto.Classe;
            entity.IdEquivalente = dto.IdEquivalente;
            entity.IdFornecedor = dto.IdFornecedor;
            entity.Valor = dto.Valor;
        }
        void adapta(EquivalenciaFornecedorBO bo, EquivalenciaFornecedorEntity entity)
        {
            entity.Classe = bo.Classe;
            entity.IdEquivalente = bo.IdEquivalente;
            entity.IdFornecedor = bo.IdFornecedor;
            entity.Valor = bo.Valor;
            // Only this overload carries TimeStamp across. Neither overload copies Id, so the
            // entity keeps its own key.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}

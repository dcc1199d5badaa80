using DataTransfer.DTO;
using Domain.interfaces;
using Domain.Type;
using System;
using System.Collections.Generic;
using System.Linq;

using entities = Domain.entity;

namespace DataAccess.Repository
{
    public class GrauDeContaContabilRepository : RepositoryBase, IGrauDeContaContabilRepository
    {
        #region PROPRIEDADES

        /// <summary>
        /// Propiedade que retorna uma Query base para retorno do objeto.
        /// </summary>
        private IQueryable<GrauDeContaContabilDTO> QueryGrausDTO
        {
            get
            {
                // The query is deferred, so the projection runs in the database each time a caller
                // enumerates it.
                var query = from grau in this.Db.GetTable<entities.GrauDeContaContabil>()
                            select new GrauDeContaContabilDTO()
                            {
                                Id          = grau.Id,
                                Timestamp   = grau.TimeStamp,
                                Grau        = grau.Grau,
                                Digitos     = grau.Digitos
                            };

                return query;
            }
        }

        #endregion

        #region CONSULTA

        /// <summary>
        /// Irá retornar uma Lista de Grau de Conta Contabil ordenada pelo Grau.
        /// </summary>
        public List<GrauDeContaContabilDTO> ListaGraus()
        {
            return this.QueryGrausDTO.OrderBy(g => g.Grau).ToList();
        }


        /// <summary>
        /// Irá retornar um Grau de Conta Contabil com base nos parametros recebidos.
        /// </summary>
        public GrauDeContaContabilDTO ConsultaGrau(int idGrau)
        {
            // Returns null when no row has this id.
            return this.QueryGrausDTO.FirstOrDefault(g => g.Id == idGrau);
        }


        /// <summary>
        /// Irá retornar o maior Grau Contábil Cadastrado
        /// </summary>
        public int ConsultaMaiorGrau()
        {
            try
            {
                return this.Db.GetTable<entities.GrauDeContaContabil>().Max(g => g.Grau);
            }
            catch
            {               
                // Max on an empty table fails, so 1 is returned when no grade exists yet. The bare
                // catch also turns any other query failure into 1.
                return 1;
            }
        }

        #endregion
        #region EXCLUI

        /// <summary>
        /// Irá realizar a exclusão do registro no Banco de Dados
        /// </summary>
        public void ExcluiGrau(int idGrau)
        {
            entities.GrauDeContaContabil entity = this.Db.GetTable<entities.GrauDeContaContabil>().Cast<entities.GrauDeContaContabil>().
                                                    Where(g => g.Id == idGrau).FirstOrDefault();

            // An unknown id raises an error instead of silently doing nothing.
            if (entity == null) throw new Exception(String.Format("Grau {0} não encontrad!", idGrau));

            // DeleteOnSubmit only marks the row for deletion; it is removed only when the
            // context's changes are submitted.
            this.Db.GetTable<entities.GrauDeContaContabil>().DeleteOnSubmit(entity);
        }

        #endregion
    }
}

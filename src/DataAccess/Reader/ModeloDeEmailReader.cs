/*
 * Reads e-mail templates from the template table as DTOs. It can list them all or find the one for
 * a given type and company.
 */
using DataAccess.entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Reader
{
    public class ModeloDeEmailReader : BasicReader
    {
        /// <summary>
        /// Public and still composable, so callers can add filters that run in the query before
        /// anything is materialized.
        /// </summary>
        public IQueryable<ModeloDeEmailDTO> QueryModelos
        {
            get
            {
                return Db.GetTable<ModeloDeEmailEntity>().Select(modelo => new ModeloDeEmailDTO
                {
                    Assunto = modelo.Assunto,
                    Id = modelo.Id,
                    IdConta = modelo.IdConta,
                    IdEmpresa = modelo.IdEmpresa,
                    Texto = modelo.Texto,
                    TimeStamp = modelo.TimeStamp,
                    Tipo = modelo.Tipo
                });
            }
        }

        public List<ModeloDeEmailDTO> ListaModelos()
        {
            return QueryModelos.ToList();
        }

        public ModeloDeEmailDTO ConsultaModelo(string tipo, int idEmpresa)
        {
            // Returns null when no template matches both type and company. Without an ordering,
            // the choice among several matches is not fixed.
            return QueryModelos.FirstOrDefault(m => m.Tipo == tipo && m.IdEmpresa == idEmpresa);
        }

    }
}

/*
 * Reads and saves monthly feed factory cost records by farm and year, mapping stored rows to
 * business objects. Reads go through one projected query that callers can filter further before it
 * runs. Saving reconciles the stored rows of one farm and year with a supplied set: new items are
 * inserted, known months are updated, and months missing from the set are deleted. These changes
 * are only queued on the data context; nothing here submits them.
 */
using DataAccess.Entity;
using Domain.interfaces;
using Domain.Racoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Repository
{
    public class CustoFabrilRacoesRepository : RepositoryBase, ICustoFabrilRacoesRepository
    {
        /// <summary>
        /// Stays an IQueryable, so later Where and OrderBy calls run in the same query instead of
        /// over loaded objects.
        /// </summary>
        public IQueryable<CustoFabrilRacoesBO> QueryCustos
        {
            get
            {
                var tabela = Db.GetTable<CustoFabrilRacoesEntity>();

                return tabela
                    .Select(custo => new CustoFabrilRacoesBO
                    {
                        Ano = custo.Ano,
                        Id = custo.Id,
                        IdGranja = custo.IdGranja,
                        Mes = custo.Mes,
                        TimeStamp = custo.TimeStamp,
                        Valor = custo.Valor
                    });
            }
        }

        public List<CustoFabrilRacoesBO> ListaCustosFabris()
        {
            var lista = QueryCustos.Select(custo => custo);
            return lista.ToList();
        }

        public List<CustoFabrilRacoesBO> ListaCustosFabrisDaGranjaEAno(int idGranja, int ano)
        {
            var lista = QueryCustos
                .Where(custo => custo.IdGranja == idGranja && custo.Ano == ano)
                .OrderBy(custo => custo.Mes);
            return lista.ToList();
        }

        public void SalvaCustosFabris(int idGranja, int ano, IEnumerable<CustoFabrilRacoesBO> custosFabris)
        {
            var tabela = Db.GetTable<CustoFabrilRacoesEntity>();
            // Keyed by month, so duplicate months for the same farm and year make ToDictionary
            // throw.
            var custosFabrisEntity = tabela
                .Cast<CustoFabrilRacoesEntity>()
                .Where(c => c.IdGranja == idGranja
                    && c.Ano == ano)
                .ToDictionary(c => c.Mes);

            void Copia(CustoFabrilRacoesBO bo, CustoFabrilRacoesEntity entity)
            {
                this.Copia(bo.TimeStamp, entity.TimeStamp);
                entity.Ano = bo.Ano;
                entity.IdGranja = bo.IdGranja;
                entity.Mes = bo.Mes;
                entity.Valor = bo.Valor;
            }

            foreach (var custo in custosFabris)
            {
                // An Id of zero marks a record not yet stored.
                if (custo.Id == 0)
                {
                    var entity = new CustoFabrilRacoesEntity();
                    Copia(custo, entity);
                    // Subscribes the business object's EntityChanged to the entity's property
                    // changes.
                    entity.PropertyChanged += custo.EntityChanged;
                    tabela.InsertOnSubmit(entity);
                }
                else
                {
                    // Existing items are matched by month, not by Id.
                    if (custosFabrisEntity.ContainsKey(custo.Mes) == false)
                        throw new Exception(string.Format("Custo fabril de {0}/{1} não encontrado!", custo.Mes, custo.Ano));

                    CustoFabrilRacoesEntity entity = custosFabrisEntity[custo.Mes];
                    // Removing the month marks it as kept; whatever stays in the dictionary was
                    // absent from the input.
                    custosFabrisEntity.Remove(entity.Mes);
                    Copia(custo, entity);
                    entity.PropertyChanged += custo.EntityChanged;
                }
            }

            // For example, stored months 1 to 12 and input months 1 to 10 leave 11 and 12 queued
            // for deletion.
            if (custosFabrisEntity.Any())
                tabela.DeleteAllOnSubmit(custosFabrisEntity.Values);
        }
    }
}

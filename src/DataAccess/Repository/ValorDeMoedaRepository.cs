/*
 * Reads and writes currency quotes through a LINQ to SQL table, projecting each entity row into a
 * ValorDeMoedaBO. Lookups can run against the database directly, or against an in-memory pool
 * keyed by date. CriaPool must be called before either pool method, or they throw. Saves and
 * deletes are only queued on the table and take effect when the context's changes are submitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using Domain.Financeiro;
using DataAccess.Entity;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace DataAccess.Repository
{
    public class ValorDeMoedaRepository : RepositoryBase, IValorDeMoedaRepository
    {

        /// <summary>
        /// The projection is deferred, so each caller's filters and ordering are translated into
        /// the database query.
        /// </summary>
        public IQueryable<ValorDeMoedaBO> QueryValores
        {
            get
            {
                var queryValores = (from valorDeMoeda in Db.GetTable<ValorDeMoedaEntity>()
                                   select new ValorDeMoedaBO
                                   {
                                       Data = valorDeMoeda.Data,
                                       Id = valorDeMoeda.Id,
                                       IdMoeda = valorDeMoeda.IdMoeda,
                                       TimeStamp = valorDeMoeda.TimeStamp,
                                       ValorCompra = valorDeMoeda.ValorCompra,
                                       ValorVenda = valorDeMoeda.ValorVenda,
                                   });
                return queryValores;
            }
        }

        /// <summary>
        /// Keyed by the exact DateTime of each quote, so lookups only match when the time of day is
        /// equal too. Stays null until CriaPool runs.
        /// </summary>
        private Dictionary<DateTime, ValorDeMoedaBO> pool;

        public void CriaPool(int idMoeda, DateTime dataInicial, DateTime dataFinal)
        {
            var valoresDoPeriodo = ListaValores(idMoeda, dataInicial, dataFinal);
            // ToDictionary throws if two quotes in the period share the same Data value.
            pool = valoresDoPeriodo.ToDictionary(v => v.Data);
        }

        public ValorDeMoedaBO ConsultaValor(int id)
        {
            var valor = QueryValores.FirstOrDefault(v => v.Id == id);
            return valor;
        }

        public ValorDeMoedaBO ConsultaUltimoValor(int idMoeda)
        {
            // The newest quote by Data is the first after a descending sort; null if the currency
            // has no quotes.
            var valorDescendente = from valorDeMoeda in QueryValores
                                    where valorDeMoeda.IdMoeda == idMoeda
                                    orderby valorDeMoeda.Data descending
                                    select valorDeMoeda;

            return valorDescendente.FirstOrDefault();
        }

        /// <summary>
        /// Returns the latest quote dated on or before the given date. Example: with quotes on the
        /// 5th and 8th, asking for the 7th returns the 5th. Returns null if every quote is later.
        /// </summary>
        public ValorDeMoedaBO ConsultaValor(int idMoeda, DateTime data)
        {
            var filtro = from v in QueryValores
                            where v.IdMoeda == idMoeda && v.Data <= data
                            orderby v.Data descending
                            select v;
            var valor = filtro.FirstOrDefault();
            return valor;
        }

    

        /// <summary>
        /// Both ends of the range are inclusive, and results come back in ascending date order.
        /// </summary>
        public List<ValorDeMoedaBO> ListaValores(int idMoeda, DateTime dataInicial, DateTime dataFinal)
        {
            var filtro = from v in QueryValores
                                        where v.IdMoeda == idMoeda && v.Data >= dataInicial && v.Data <= dataFinal
                                        orderby v.Data
                                        select v;
            return filtro.ToList();
        }

        public void SalvaValor(ValorDeMoedaBO valorDeMoeda)
        {
            // An Id of 0 marks a new quote, which is queued for insertion; any other Id must
            // already exist or an exception is thrown.
            if (valorDeMoeda.Id == 0)
            {
                var valorDeMoedaEntity = new ValorDeMoedaEntity();
                adapta(valorDeMoeda, valorDeMoedaEntity);
                // Subscribes the BO's EntityChanged handler to the entity's PropertyChanged event.
                valorDeMoedaEntity.PropertyChanged += valorDeMoeda.EntityChanged;
                Db.GetTable<ValorDeMoedaEntity>().InsertOnSubmit(valorDeMoedaEntity);
            }
            else
            {
                var valorEntity = Db.GetTable<ValorDeMoedaEntity>().Cast<ValorDeMoedaEntity>().Where(v => v.Id == valorDeMoeda.Id).FirstOrDefault();
                if (valorEntity == null)
                    throw new Exception($"Cotação {valorDeMoeda.Id} não encontrada!");
                adapta(valorDeMoeda, valorEntity);
                valorEntity.PropertyChanged += valorDeMoeda.EntityChanged;
            } 
        }

        public void ExcluiValor(int id)
        { 
            var valorEntity = Db.GetTable<ValorDeMoedaEntity>().Cast<ValorDeMoedaEntity>().Where(v => v.Id == id).FirstOrDefault();
            if (valorEntity == null)
                throw new Exception($"Cotação {id} não encontrada!");
            Db.GetTable<ValorDeMoedaEntity>().DeleteOnSubmit(valorEntity);
        }

        /// <summary>
        /// Copies the editable fields onto the entity. Id is left alone, so an insert gets its key
        /// from the database.
        /// </summary>
        private void adapta(ValorDeMoedaBO bo, ValorDeMoedaEntity entity)
        {
            entity.Data = bo.Data;
            entity.IdMoeda = bo.IdMoeda;
            entity.ValorCompra = bo.ValorCompra;
            entity.ValorVenda = bo.ValorVenda;
            Copia(bo.TimeStamp, entity.TimeStamp);

        }    

        public ValorDeMoedaBO ConsultaValorUsandoPool(DateTime data, int diasDeTolerancia)
        {
            if (pool == null)
                throw new Exception("Pool de cotações não inicializado!");

            // Tries the date itself and then each earlier day. With diasDeTolerancia 3 and the
            // 10th, it checks the 10th, 9th and 8th, then returns null. A tolerance of 0 or less
            // returns null at once.
            for (int i = 0; i < diasDeTolerancia; i++)
            {
                DateTime data2 = data.AddDays(-i);
                if (pool.ContainsKey(data2))
                    return pool[data2];
            }
            return null;
        }

        public ValorDeMoedaBO ConsultaValorMaisRecenteUsandoPool()
        {
            if (pool == null)
                throw new Exception("Pool de cotações não inicializado!");

            // Max throws on an empty pool, which happens when CriaPool found no quotes in its
            // period.
            var ultimaData = pool.Keys.Max();
            return pool[ultimaData];
        }
    }
}

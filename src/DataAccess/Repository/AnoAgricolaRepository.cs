/*
 * Reads and writes agricultural years for one database, serving most lookups from an
 * AnoAgricolaCache held by CacheProvider under the connection's database name. The cache is built
 * from the QueryAnosAgricolas projection on the first use of Cache, and LimpaCache drops it so the
 * next access reloads it. SalvaAno and ExcluiAno queue inserts, updates and deletes on the LINQ to
 * SQL table and change the cache at once, before any submit. ConsultaOuCriaAno builds an unsaved
 * year from a date and the configured starting month when no cached year covers that date.
 */
using Domain.BugManager;
using System; using System.Collections; using System.Collections.Generic; using System.Linq; using System.Text; using System.Linq.Expressions;
using System.Data.Linq;
using Domain.ContabilidadeGerencial;
using DataAccess.Entity;
using Domain.entity;
using Domain.interfaces;
using DataAccess.Cache;

namespace DataAccess.Repository
{
    public class AnoAgricolaRepository : RepositoryBase, IAnoAgricolaRepository
    {

        #region Cache

        /// <summary>
        /// Deferred projection of each row into a new AnoAgricolaBO; nothing runs until it is
        /// enumerated, and each get builds a fresh query.
        /// </summary>
        public IQueryable<AnoAgricolaBO> QueryAnosAgricolas
        {
            get
            {
                Table<AnoAgricolaEntity> table = Db.GetTable<AnoAgricolaEntity>();

                return from ano in table
                       select new AnoAgricolaBO
                       {
                           Id = ano.Id,
                           AnoInicial = ano.AnoInicial,
                           AnoFinal = ano.AnoFinal,
                           AnoFormatado = ano.AnoFormatado,
                           Ativo = ano.Ativo,
                           DataInicial = ano.DataInicial,
                           DataFinal = ano.DataFinal,
                           TimeStamp = ano.TimeStamp
                       };
            }
        }

        /// <summary>
        /// Recupera objeto do tipo AnoAgricolaCache que está no cache
        /// </summary>
        public AnoAgricolaCache Cache
        {
            get
            {
                // The context is looked up by database name, so repositories on different
                // databases keep separate year caches.
                var cacheContext = CacheProvider.RecuperaCache( this.Db.Connection.Database );

                // On first access the ?? branch loads all years through QueryAnosAgricolas and
                // stores them in the context; later calls reuse that cache until LimpaCache clears
                // it.
                return cacheContext.AnosAgricolas ?? (cacheContext.AnosAgricolas = new AnoAgricolaCache( this.QueryAnosAgricolas ));
            }
        }
        #endregion Cache

        public int MesInicialDosAnosAgricolas
        {
            get
            {
                // A new repository reads the parameter on every get, so each created year uses the
                // current value.
                ParametroDeSistemaRepository paramRepository = new ParametroDeSistemaRepository();
                return paramRepository.ValorDeParametroAsInt("MES_INICIAL_DO_ANO_AGRICOLA");
            }
        }
        public List<AnoAgricolaBO> ListaAnos()
        {
            return Cache.Anos.ToList();
        }

        public List<AnoAgricolaBO> ListaAnos(IEnumerable<int> idsAnosAgricolas)
        {
            // Ids with no cached year are simply absent from the result; a null sequence throws
            // once any cached year is tested.
            return Cache.Anos.Where(a => idsAnosAgricolas.Contains(a.Id)).ToList();
        }

        public AnoAgricolaBO ConsultaAno(int idAnoAgricola)
        {
            // Returns null instead of throwing when the id is not cached.
            return Cache.AnosPorId.ContainsKey(idAnoAgricola) ? Cache.AnosPorId[idAnoAgricola] : null;
        }

        public AnoAgricolaBO ConsultaAno(DateTime data)
        {
            // Both bounds are inclusive; if periods overlap, the first match in cache order wins,
            // and null means no cached year covers the date.
            return Cache.Anos.FirstOrDefault(a => a.DataInicial <= data && a.DataFinal >= data);
        }


        public AnoAgricolaBO ConsultaAnoSemUsarCache(int idAnoAgricola)
        {
            // Queries the database directly, so it sees rows missing from the cache but not
            // inserts still waiting for submit.
            return QueryAnosAgricolas.FirstOrDefault(a => a.Id == idAnoAgricola);                    
        }

        /// <summary>
        /// Consulta o ano agrícola atual
        /// </summary>
        /// <returns></returns>
        public AnoAgricolaBO ConsultaAnoAtual()
        {
            ParametroDeSistemaRepository paramRepository = new ParametroDeSistemaRepository();
            int idAnoAgricola = paramRepository.ValorDeParametroAsInt("ID_ANO_AGRICOLA_ATUAL");

            var anoAgricola = ConsultaAno(idAnoAgricola);

            if (anoAgricola != null) return anoAgricola;
            else
            {
                // If the configured id has no cached year, the first active year in cache order is
                // used, and the method throws when no year is active.
                var anosAtivos = Cache.Anos.Where(a => a.Ativo).ToList();
                if (!anosAtivos.Any()) throw new Exception("Nenhum ano ativo foi encontrado!");
                return anosAtivos.First();
            }            
        }

        /// <summary>
        /// Consulta um ano pelo ano inicial
        /// </summary>
        /// <param name="anoInicial"></param>
        /// <returns></returns>
        public AnoAgricolaBO ConsultaAnoInicial(int anoInicial)
        {
            // All candidates share the same AnoInicial, so the ordering picks the smallest
            // AnoFinal: with 2022/2023 and 2022/2024 cached it returns 2022/2023.
            return Cache.Anos.Where(ano => ano.AnoInicial == anoInicial)
                            .OrderBy(ano => ano.AnoInicial)
                            .ThenBy(ano => ano.AnoFinal)
                            .FirstOrDefault();
        }

        /// <summary>
        /// Consulta o ano agrícola pela data. Caso ele não exista, o ano é criado corretamente com base 
        /// na data
        /// </summary>
        /// <returns></returns>
        public AnoAgricolaBO ConsultaOuCriaAno(DateTime data)
        {
            // Dates in 1900 or earlier, such as DateTime.MinValue, are treated as empty and yield
            // null.
            if (data.Year <= 1900) return null; // Data nula, nao consultamos nada

            var ano = ConsultaAno(data); // Consulta o ano usando o cache

            if (ano == null) //Se o ano não foi encontrado, ele é criado corretamente
            {
                ano = new AnoAgricolaBO();
                int mesInicial = this.MesInicialDosAnosAgricolas;
                // Months before the starting month belong to the year begun the previous calendar
                // year. With starting month 7, 2023-03-15 gives anoInicial 2022 and dataFinal
                // 2022-07-01 plus one year minus one day, 2023-06-30, so AnoFinal is 2023.
                int anoInicial = data.Month < mesInicial ? data.Year - 1 : data.Year;
                // A starting month outside 1 to 12 makes the DateTime constructor throw
                // ArgumentOutOfRangeException.
                DateTime dataFinal = new DateTime( anoInicial, mesInicial, 1 ).AddYears( 1 ).AddDays( -1 );
                ano.AnoInicial = anoInicial;
                ano.AnoFinal = dataFinal.Year;
                ano.Ativo = true;
                ano.AnoFormatado = anoInicial.ToString("0000");
                ano.DataInicial = new DateTime( anoInicial, mesInicial, 1 );
                ano.DataFinal = dataFinal;
            }
            // A created year is neither stored nor cached here; it is only persisted if passed to
            // SalvaAno.
            return ano;
        }
        
        /// <summary>
        /// Salva um ano
        /// </summary>
        /// <param name="ano"></param>
        public void SalvaAno(AnoAgricolaBO ano)
        {
            // Id 0 marks a year not yet stored; any other id must already exist in the table or
            // the method throws.
            if (ano.Id == 0) //Cria o anoo
            {
                AnoAgricolaEntity anoEntity = new AnoAgricolaEntity();
                adapta(ano, anoEntity);
                anoEntity.PropertyChanged += ano.EntityChanged;
                // InsertOnSubmit only queues the row for the next submit, while the cache is
                // updated right away.
                Db.GetTable<AnoAgricolaEntity>().InsertOnSubmit(anoEntity);
                Cache.Atualiza(ano);
            }
            else //Atualiza o ano
            {
                // The loaded entity is tracked by the DataContext, so the values written by adapta
                // become an update on the next submit.
                AnoAgricolaEntity anoEntity = (from i in Db.GetTable<AnoAgricolaEntity>().Cast<AnoAgricolaEntity>()
                                               where i.Id == ano.Id
                                               select i).FirstOrDefault();

                if (anoEntity == null) throw new Exception(string.Format("Ano {0} não encontrado!", ano.Id));
                adapta(ano, anoEntity);
                anoEntity.PropertyChanged += ano.EntityChanged;
                Cache.Atualiza(ano);
            }
        }

        /// <summary>
        /// Exclui um ano
        /// </summary>
        /// <param name="idAnoAgricola"></param>
        public void ExcluiAno(int idAnoAgricola)
        {
            AnoAgricolaEntity anoEntity = (from i in Db.GetTable<AnoAgricolaEntity>().Cast<AnoAgricolaEntity>()
                                           where i.Id == idAnoAgricola
                                           select i).FirstOrDefault();
            if (anoEntity == null) throw new Exception(string.Format("Ano {0} não encontrado!", idAnoAgricola));
            Db.GetTable<AnoAgricolaEntity>().DeleteOnSubmit(anoEntity);
            // The delete is only queued for the next submit; the cached year is removed
            // immediately.
            Cache.Exclui(idAnoAgricola);
        }



        public void LimpaCache()
        {
            // Clearing the slot makes the next Cache access rebuild the cache from the database.
            CacheProvider.RecuperaCache( this.Db.Connection.Database ).AnosAgricolas = null;
        }

        /// <summary>
        /// Método genérico que passa os dados da bussines oject para a entity
        /// </summary>
        /// <param name="bo"></param>
        /// <param name="entity"></param>
        private void adapta(AnoAgricolaBO bo, AnoAgricolaEntity entity)
        {
            entity.Id = bo.Id;
            entity.AnoInicial = bo.AnoInicial;
            entity.AnoFinal = bo.AnoFinal;
            entity.AnoFormatado = bo.AnoFormatado;
            entity.Ativo = bo.Ativo;
            entity.DataInicial = bo.DataInicial;
            entity.DataFinal = bo.DataFinal;            
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}

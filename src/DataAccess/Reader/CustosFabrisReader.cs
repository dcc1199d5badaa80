/*
 * Reads monthly factory cost rows and returns one farm's costs for one year, ordered by month.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public class CustosFabrisReader : BasicReader
    {
        /// <summary>
        /// Stays an IQueryable so callers can add filters and ordering before anything runs against
        /// the database.
        /// </summary>
        public IQueryable<CustosFabrisRacoesDTO.Custo> QueryCustos
        {
            get
            {
                return Db.GetTable<CustoFabrilRacoesEntity>().Select(custo => new CustosFabrisRacoesDTO.Custo
                {
                    Ano = custo.Ano,
                    IdGranja = custo.IdGranja,
                    Mes = custo.Mes,
                    Valor = custo.Valor
                });
            }
        }

        public CustosFabrisRacoesDTO ListaCustos(int idGranja, int ano)
        {
            // Nothing executes until ToList, so the filter and the month ordering go into one
            // query. No matching rows give an empty Custos list, not null.
            var query = QueryCustos.OrderBy(custo => custo.Mes).Where(custo => custo.IdGranja == idGranja && custo.Ano == ano);
            return new CustosFabrisRacoesDTO { Custos = query.ToList() };
        }
    }
}

/*
 * Lists each Fazenda that has at least one Lavoura matching the given IdAnoAgricola and IdCultura,
 * joining lavouras to fazendas and returning one Id/Nome FazendaProxy per farm.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.Proxy;
using Domain.entity;

namespace DataAccess.Reader
{
    public class FazendasReader : BasicReader
    {
        public List<FazendaProxy> ListaFazendasDoAnoAgricolaECultura(int idAnoAgricola, int idCultura)
        {
            var lavouras = Db.GetTable<Lavoura>();
            var fazendas = Db.GetTable<Fazenda>();

            var query = from lavoura in lavouras
                        join fazenda in fazendas on lavoura.IdFazenda equals fazenda.Id
                        where lavoura.IdAnoAgricola == idAnoAgricola && lavoura.IdCultura == idCultura
                        group fazenda by new { fazenda.Id, fazenda.Nome } into grupo
                        select new FazendaProxy { Id = grupo.Key.Id, Nome = grupo.Key.Nome };

            return query.ToList();
        }
    }
}

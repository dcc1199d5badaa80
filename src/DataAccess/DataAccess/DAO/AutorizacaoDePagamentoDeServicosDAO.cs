/*
 * Finds one payment authorization by Id using the db context supplied by the base DAO class. It
 * returns null when no row has that Id.
 */
using System.Linq;
using DataAccess.Entity;

namespace DataAccess.DAO
{
    public class AutorizacaoDePagamentoDeServicosDAO : DAO<AutorizacaoDePagamentoDeServicosEntity>
    {
        public AutorizacaoDePagamentoDeServicosEntity Consulta(int idAutorizacao)
        {
            var consultaDaAutorizacao = from autorizacao in db.GetTable<AutorizacaoDePagamentoDeServicosEntity>().Cast<AutorizacaoDePagamentoDeServicosEntity>()
                                        where autorizacao.Id == idAutorizacao
                                        select autorizacao;

            return consultaDaAutorizacao.FirstOrDefault();
        }
    }
}

/*
 * Turns any caller-built query over ExcecaoFrotasEntity rows into a sorted list of
 * ExcecaoFrotasProxy objects, running it at once.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.Proxy;

namespace DataAccess.Repository
{
    public partial class LeituraFrotasRepository
    {
        /// <summary>
        /// The caller's filter is kept as is; ordering by IdLeitura, then Numero, then Id groups
        /// each leitura's exceptions by number, with Id fixing ties. An empty query returns an
        /// empty list.
        /// </summary>
        private List<ExcecaoFrotasProxy> montaExcecoesProxy(IQueryable<ExcecaoFrotasEntity> queryBase)
        {
            return (from excecao in queryBase
                    orderby excecao.IdLeitura, excecao.Numero, excecao.Id
                    select new ExcecaoFrotasProxy
                    {
                        Id = excecao.Id,
                        IdLeitura = excecao.IdLeitura,
                        Numero = excecao.Numero,
                        Objeto = excecao.Objeto,
                        IdObjeto = excecao.IdObjeto,
                        Descricao = excecao.Descricao
                    }).ToList();
        }
    }
}

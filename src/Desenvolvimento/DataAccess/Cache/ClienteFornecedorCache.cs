/*
 * Builds a list and an Id index of client/supplier business objects once in the constructor, with
 * a version taken from the highest timestamp. The class itself offers no update methods.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Financeiro;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class ClienteFornecedorCache : CacheBase
    {
        public List<ClienteFornecedorBO> ClientesFornecedores { get; }
        public Dictionary<int, ClienteFornecedorBO> ClientesFornecedoresPorId { get; }

        public ClienteFornecedorCache(IEnumerable<ClienteFornecedorBO> clientesFornecedores)
        {
            ClientesFornecedores = clientesFornecedores.ToList();
            ClientesFornecedoresPorId = clientesFornecedores.ToDictionary(a => a.Id, a => a);
            calculaVersao();
        }

        protected sealed override void calculaVersao()
        {
            // For timestamps converting to 5, 9 and 7 the version becomes 9; an empty list gives
            // 0.
            CacheInfo.Versao = ClientesFornecedores.Any()
                ? ClientesFornecedores.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First()
                : 0;
        }
    }

}

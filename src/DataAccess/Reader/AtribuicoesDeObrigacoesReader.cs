/*
 * Collects recurring obligation assignments, normalizes them and returns a DTO instance that this
 * reader reuses.
 */
using System.Linq;
using System.Linq.Expressions;

using DataAccess.entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AtribuicoesDeObrigacoesReader : BasicReader
    {
        /// <summary>
        /// Each call reuses this object, so a later call replaces Itens in the object an earlier
        /// caller received.
        /// </summary>
        private readonly AtribuicoesDeObrigacoesDTO atribuicoes = new AtribuicoesDeObrigacoesDTO();

        public AtribuicoesDeObrigacoesDTO ListaAtribuicoesDeObrigacoesRecorrentes()
        {
            atribuicoes.Itens = QueryItens.Where(i => i.IsObrigacaoRecorrente).ToList();
            atribuicoes.Normaliza();
            return atribuicoes;
        }
    }
}

/*
 * Declares a BasicReader subclass whose only member is a Repositorio instance.
 */
using DataAccess.Context;

namespace DataAccess.Reader
{
    public class RelatorioDeMovimentacaoDeEstoqueReader : BasicReader
    {
        private readonly Repositorio repositorio            = new Repositorio();
    }
}

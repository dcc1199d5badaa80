/*
 * Declares an empty BasicReader subclass that adds no members of its own.
 */
using DataAccess.entity;
using DataAccess.Reader;

namespace DataAccess.Reader
{
    public class ItensDePedidosDeRacaoAProgramarReader : BasicReader
    {
    }
}

/*
 * Declares an empty reader that has only what BasicReader provides.
 */
namespace DataAccess.Reader
{
    public class ComprasAVincularAContratosDeVendasReader : BasicReader
    {
    }
}

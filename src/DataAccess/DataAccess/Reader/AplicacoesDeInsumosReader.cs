/*
 * Declares an empty reader type that derives from BasicReader.
 */
namespace DataAccess.Reader
{
    public class AplicacoesDeInsumosReader : BasicReader
    {
    }
}

/*
 * Reader class with no members beyond those of BasicReader.
 */
namespace DataAccess.Reader
{
    public class PermissoesDeAcessoAUnidadesDeNegociosReader : BasicReader
    {
    }
}

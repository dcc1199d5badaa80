/*
 * Declares an empty class implementing IBoletoBancarioRepository, which also has no members.
 */
namespace DataAccess.Repository
{
    public class BoletoBancarioRepository : IBoletoBancarioRepository
    {
    }
}

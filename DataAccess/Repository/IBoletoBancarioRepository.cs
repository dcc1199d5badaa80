/*
 * A contract with no members, implemented empty by BoletoBancarioRepository.
 */
namespace DataAccess.Repository
{
    public interface IBoletoBancarioRepository
    {
    }
}

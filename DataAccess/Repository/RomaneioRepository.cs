/*
 * Declares the repository class for its interface; its body holds no members.
 */
namespace DataAccess.Repository
{
    public class RomaneioRepository : IRomaneioRepository
    {
    }
}

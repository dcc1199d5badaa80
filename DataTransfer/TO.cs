/*
 * Empty class TO; it holds no data or behavior of its own.
 */
namespace DataTransfer
{
    public class TO
    {
    }
}

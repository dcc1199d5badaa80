/*
 * Class declared with no members, so its instances carry no data.
 */
namespace DataTransfer
{
    public class Ordenacoes
    {
    }
}

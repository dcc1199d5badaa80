/*
 * A tag held as an id and a name, nothing more.
 */
namespace DataTransfer.Proxy
{
    public class TagProxy
    {
        public string Nome { get; set; }
        public int Id { get; set; }
    }
}

/*
 * A farm as listed, by id and name.
 */
namespace DataTransfer.Proxy
{
    public class FazendaProxy
    {
        public int Id { get; set; }
        public string Nome { get; set; }
    }
}

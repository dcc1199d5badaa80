/*
 * Reception-cost table row: a name, an active flag and its stock item id.
 */
namespace DataTransfer.Proxy
{
    public class TabelaDeCustosDeRecepcaoProxy
    {
        public bool Ativa { get; set; }
        public int Id { get; set; }
        public int IdItemDeEstoque { get; set; }
        public string Nome { get; set; }
    }
}

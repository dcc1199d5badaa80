/*
 * A bank's code and name. This is a plain data class that does not derive from BasicBO.
 */
namespace Domain.Financeiro
{
    public class BancoBO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
    }
}

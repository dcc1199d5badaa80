/*
 * A cash-flow filter by name, with its user and change date.
 */
namespace DataTransfer.Proxy
{
    public class FiltroDeFluxoDeCaixaProxy
    {
        public System.DateTime DataAlteracao { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
        public string NomeDoUsuario { get; set; }
    }
}

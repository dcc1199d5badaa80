/*
 * Plain data holder with no behavior: client and obligation keys, a start month and year, a day,
 * an e-mail and a nullable user key.
 */
namespace Domain.Obrigacoes
{
    public class AtribuicaoDeObrigacaoBO : BasicBO
    {
        public int AnoInicial { get; set; }
        public int Dia { get; set; }
        public string Email { get; set; }
        public int? IdUsuario { get; set; }
        public int MesInicial { get; set; }
        public int IdCliente { get; set; }
        public int IdObrigacao { get; set; }
    }
}

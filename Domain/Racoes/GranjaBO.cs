/*
 * Granja record under a business unit with an optional storage location; it does not derive from
 * BasicBO.
 */
namespace Domain.Racoes
{
    public class GranjaBO
    {
        public bool Situacao { get; set; }
        public string Nome { get; set; }
        public int IdUnidadeDeNegocio { get; set; }
        public int? IdLocalDeArmazenagem { get; set; }
        public byte[] TimeStamp { get; set; }
        public int Id { get; set; }
    }
}

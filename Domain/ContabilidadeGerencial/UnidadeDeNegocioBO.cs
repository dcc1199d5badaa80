/*
 * Holds one business unit: its name, an active flag and an optional key of its parent unit.
 */
namespace Domain.ContabilidadeGerencial
{
    public class UnidadeDeNegocioBO : Domain.BasicBO
    {
        public bool Ativa { get; set; }
        public int Id { get; set; }
        public int? IdUnidadeMae { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

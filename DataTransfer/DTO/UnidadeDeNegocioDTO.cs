/*
 * A business unit that may sit under a parent unit, where IdUnidadeMae is null for a top-level
 * unit. It has a name, a caption and an active flag.
 */
namespace DataTransfer.DTO
{
    public class UnidadeDeNegocioDTO
    {
        public bool Ativa { get; set; }
        public string Caption { get; set; }
        public int Id { get; set; }
        public int? IdUnidadeMae { get; set; }
        public string Nome { get; set; }
        public string NomeDaUnidadeMae { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

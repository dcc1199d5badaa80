/*
 * Carries one animal's own data: up to three codes plus an old code, category, breed id and name,
 * origin and a TimeStamp. Unlike AnimaisDTO.Animal, it has no dates, weight or value.
 */
namespace DataTransfer.DTO
{
    public class AnimalDTO
    {
        public string Categoria { get; set; }
        public string Codigo { get; set; }
        public string Codigo2 { get; set; }
        public string Codigo3 { get; set; }
        public string CodigoAntigo { get; set; }
        public int Id { get; set; }
        public int IdRaca { get; set; }
        public string NomeDaRaca { get; set; }
        public string Procedencia { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

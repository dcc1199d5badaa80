/*
 * Breed record with key and name, returned when AnimalBO.Raca is read.
 */
namespace Domain.Pecuaria
{
    public class RacaAnimalBO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}

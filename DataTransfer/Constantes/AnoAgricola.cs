/*
 * Holds one agricultural year's id, name and whether it is active.
 */
namespace DataTransfer.Constantes
{
    public class AnoAgricola
    {
        public bool Ativo { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
    }
}

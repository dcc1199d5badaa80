/*
 * One rain gauge row in a list, with its Id, name, farm name and active flag.
 */
namespace DataTransfer.DTO
{
    public class Pluviometro
    {
        public string NomeDaFazenda { get; set; }
        public string Nome { get; set; }
        public int Id { get; set; }
        public bool Ativo { get; set; }
    }
}

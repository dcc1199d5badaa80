/*
 * A plain id-and-name pair; the parameterless constructor leaves Id at zero and Nome null.
 */
namespace Constants.VO
{
    public class GenericoVO
    {
        public GenericoVO()
        {
        }

        public GenericoVO(int id, string nome)
        {
            Id = id;
            Nome = nome;
        }

        public int Id { get; set; }
        public string Nome { get; set; }
    }
}

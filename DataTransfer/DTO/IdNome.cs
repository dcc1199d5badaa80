/*
 * A generic id and name pair whose types the caller chooses. It can be built empty, leaving both
 * at their type defaults, or with both values at once.
 */
namespace DataTransfer.DTO
{
    public class IdNome<T1, T2>
    {
        public IdNome()
        {
        }

        public IdNome(T1 id, T2 nome)
        {
            Id = id;
            Nome = nome;
        }

        public T1 Id { get; set; }
        public T2 Nome { get; set; }
    }
}

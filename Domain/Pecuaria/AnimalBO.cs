/*
 * Animal record with several codes, a category, an origin and a breed key; the breed object itself
 * is fetched through a repository.
 */
namespace Domain.Pecuaria
{
    public class AnimalBO : BasicBO
    {
        public string Categoria { get; set; }
        public string Codigo { get; set; }
        public string Codigo2 { get; set; }
        public string Codigo3 { get; set; }
        public string CodigoAntigo { get; set; }
        /// <summary>
        /// Each read of Raca builds a new RacaAnimalRepository and queries it by this key, and
        /// nothing is cached.
        /// </summary>
        public int IdRaca { get; set; }
        /// <summary>The breed, read on demand.</summary>
        [Newtonsoft.Json.JsonIgnore] public RacaAnimalBO Raca => new global::DataAccess.Repository.RacaAnimalRepository().Consulta(IdRaca);
        public string Procedencia { get; set; }
    }
}

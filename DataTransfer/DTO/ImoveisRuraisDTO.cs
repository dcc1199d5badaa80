/*
 * Lists rural properties with their identifying numbers, municipality and a posting flag.
 * Normaliza puts the list in a fixed order and trims the names.
 */
namespace DataTransfer.DTO
{
    public class ImoveisRuraisDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ImoveisRuraisDTO.Item> Itens { get; set; }

        /// <summary>Orders the properties by name and trims their names.</summary>
        public void Normaliza()
        {
            // A null Itens becomes an empty list, and ties on Nome are broken by Id. Sorting runs
            // before trimming, so names are compared as stored, leading spaces included. ToList
            // assigns a new list, but that list holds the same Item objects.
            Itens = System.Linq.Enumerable.ToList(System.Linq.Enumerable.ThenBy(System.Linq.Enumerable.OrderBy(Itens ?? new System.Collections.Generic.List<Item>(), i => i.Nome), i => i.Id));
            // The null-conditional operator keeps a null name null instead of throwing.
            Itens.ForEach(i => i.Nome = i.Nome?.Trim());
        }

        public class Item
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string Matricula { get; set; }
            public string Nirf { get; set; }
            public string Caepf { get; set; }
            public int? IdInscricaoEstadual { get; set; }
            public int IdMunicipio { get; set; }
            public string NomeDoMunicipio { get; set; }
            public bool IsHabilitadoParaLancamentos { get; set; }
        }
    }
}

/*
 * Groups equivalence entries under a domain, and each entry maps an original value of a variable
 * to an equivalent value within its own domain.
 */
namespace DataTransfer.DTO
{
    public class EquivalenciasDTO
    {
        /// <summary>
        /// The list is created empty with the object, so entries can be added without a null check.
        /// </summary>
        public System.Collections.Generic.List<Equivalencia> Equivalencias { get; set; } = new System.Collections.Generic.List<Equivalencia>();
        public string Dominio { get; set; }

        public class Equivalencia
        {
            public string Dominio { get; set; }
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            public string ValorEquivalente { get; set; }
            public string ValorOriginal { get; set; }
            public string Variavel { get; set; }
        }
    }
}

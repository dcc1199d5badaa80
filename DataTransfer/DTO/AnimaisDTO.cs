/*
 * Lists animals with their codes, breed, category, origin, dates, weight and value; Normaliza
 * gives a non-null list in a fixed order.
 */
using System.Linq;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class AnimaisDTO
    {

        /// <summary>
        /// One animal row. Weighing and exit dates are nullable; the entry date is always present.
        /// </summary>
        public class Animal
        {
            public string Codigo { get; set; }
            public string Codigo2 { get; set; }
            public string Codigo3 { get; set; }
            public string CodigoAntigo { get; set; }
            public System.DateTime DataDaEntrada { get; set; }
            public System.DateTime? DataDaPesagem { get; set; }
            public System.DateTime? DataDaSaida { get; set; }
            public int Id { get; set; }
            public int IdLocal { get; set; }
            public int IdRaca { get; set; }
            public string NomeDaCategoria { get; set; }
            public string NomeDaRaca { get; set; }
            public decimal Peso { get; set; }
            public string Procedencia { get; set; }
            public decimal Valor { get; set; }
        }
        /// <summary>
        /// Normaliza replaces this with a sorted list. Null codes come first, string order follows
        /// the current culture, and ties on Codigo fall back to Id.
        /// </summary>
        public List<Animal> Animais { get; set; }
        /// <summary>Never null; the animals by code.</summary>
        public void Normaliza() => Animais = (Animais ?? new List<Animal>()).OrderBy(a => a.Codigo).ThenBy(a => a.Id).ToList();
    }
}

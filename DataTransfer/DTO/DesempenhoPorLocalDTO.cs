/*
 * Holds each animal with its stays in places, each stay having entry and exit dates and weights.
 * Normaliza sorts the animals and their stays and fills in missing lists. It needs every item's
 * Animal to be set, since the sort reads Animal.Codigo.
 */
using System.Linq;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class DesempenhoPorLocalDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.DesempenhoPorLocalDTO.Item> Itens { get; set; }

        public class Animal
        {
            public string Categoria { get; set; }
            public string Codigo { get; set; }
            public int Id { get; set; }
            public string NomeDaRaca { get; set; }
            public string Procedencia { get; set; }
        }

        public class Estadia
        {
            public System.DateTime DataDaEntrada { get; set; }
            public System.DateTime? DataDaSaida { get; set; }
            public int IdLocal { get; set; }
            public string NomeDoLocal { get; set; }
            public decimal PesoDeEntrada { get; set; }
            public decimal? PesoDeSaida { get; set; }
        }

        public class Item
        {
            public DataTransfer.DTO.DesempenhoPorLocalDTO.Animal Animal { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.DesempenhoPorLocalDTO.Estadia> Estadias { get; set; }
        }
        /// <summary>Animals in code order, each one's stays in the order they began; no null lists.</summary>
        public void Normaliza()
        {
            // Animals that share a code are ordered by Id, so the result does not depend on the
            // input order.
            Itens = (Itens ?? new List<Item>()).OrderBy(i => i.Animal.Codigo).ThenBy(i => i.Animal.Id).ToList();
            // Stays with the same entry date keep their input order.
            Itens.ForEach(i => i.Estadias = (i.Estadias ?? new List<Estadia>()).OrderBy(e => e.DataDaEntrada).ToList());
        }
    }
}

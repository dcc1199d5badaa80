/*
 * Lists EFD exports by company and state registration, each with its finality code, the period it
 * covers and when it was made; Normaliza turns a null list into an empty one and sorts it by date
 * made, then Id.
 */
using System;
using System.Linq;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class ExportacoesEFDDTO
    {
        public class Item
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public int IdInscricaoEstadual { get; set; }
            public string NumeroDaInscricaoEstadual { get; set; }
            public DateTime DataDeRealizacao { get; set; }
            public string CodigoFinalidade { get; set; }
            public DateTime DataInicial { get; set; }
            public DateTime DataFinal { get; set; }
        }

        /// <summary>
        /// Normaliza assigns a new sorted list here rather than sorting in place, so references
        /// held to the old list stay unsorted.
        /// </summary>
        public List<Item> Itens { get; set; }
        /// <summary>Never null; the exports in the order they were made.</summary>
        public void Normaliza() => Itens = (Itens ?? new List<Item>()).OrderBy(i => i.DataDeRealizacao).ThenBy(i => i.Id).ToList();
    }
}

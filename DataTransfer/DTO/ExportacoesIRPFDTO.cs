/*
 * Lists IRPF exports for display, each with its company, accounting system, period, entry count
 * and total value. Normaliza turns a null list into an empty one and sorts it by date made, then
 * Id, so ties keep a fixed order.
 */
using System.Linq;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class ExportacoesIRPFDTO
    {

        public class Item
        {
            public System.DateTime DataDeRealizacao { get; set; }
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomeDoSistemaDeContabilidade { get; set; }
            public int NumeroDeLancamentos { get; set; }
            public DataTransfer.DTO.PeriodoDTO Periodo { get; set; }
            public decimal ValorTotal { get; set; }
        }
        /// <summary>
        /// Normaliza replaces this list with a new sorted one rather than sorting it in place.
        /// </summary>
        public List<Item> Itens { get; set; }
        /// <summary>Never null; the exports in the order they were made.</summary>
        public void Normaliza() => Itens = (Itens ?? new List<Item>()).OrderBy(i => i.DataDeRealizacao).ThenBy(i => i.Id).ToList();
    }
}

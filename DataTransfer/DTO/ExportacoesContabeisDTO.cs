/*
 * Lists accounting exports for display, each with its company, accounting system, period, number
 * of entries and total value, and Normaliza puts the list in shape before it is read.
 */
using System.Linq;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class ExportacoesContabeisDTO
    {

        public class Item
        {
            public System.DateTime DataDeRealizacao { get; set; }
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomeDoSistemaDeContabilidade { get; set; }
            public int NumeroDeLancamentos { get; set; }
            public DataTransfer.DTO.BasicPeriodoDTO Periodo { get; set; }
            public decimal ValorTotal { get; set; }
        }
        public List<Item> Itens { get; set; }
        /// <summary>Leaves the list ready to show: never null, the exports in the order they were made, names without surrounding blanks.</summary>
        public void Normaliza()
        {
            // ThenBy on Id breaks ties between exports made at the same moment, so exports with
            // ids 7 and 3 and equal dates come out as 3 then 7.
            Itens = (Itens ?? new List<Item>()).OrderBy(i => i.DataDeRealizacao).ThenBy(i => i.Id).ToList();
            // The ?. operator leaves a null name null instead of throwing.
            Itens.ForEach(i => { i.NomeDaEmpresa = i.NomeDaEmpresa?.Trim(); i.NomeDoSistemaDeContabilidade = i.NomeDoSistemaDeContabilidade?.Trim(); });
        }
    }
}

/*
 * Holds a list of accounting entry headers, and Normaliza prepares that list by sorting the
 * entries and trimming their histories.
 */
using System.Linq;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class LancamentosContabeisDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.LancamentosContabeisDTO.Lancamento> Lancamentos { get; set; }

        public class Lancamento
        {
            public System.DateTime DataReferencia { get; set; }
            public string Historico { get; set; }
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public int IdOrigem { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NumeroDocumento { get; set; }
            public string Origem { get; set; }
            public decimal Valor { get; set; }
        }
        /// <summary>Never null; the entries by date, then by number, each history without surrounding blanks.</summary>
        public void Normaliza()
        {
            // A null list becomes an empty one. Entries on the same date are ordered by Id, so
            // entries 7 and 3 on one day come out as 3 then 7. ToList builds a new list, so any
            // reference to the old list keeps the old order.
            Lancamentos = (Lancamentos ?? new List<Lancamento>()).OrderBy(l => l.DataReferencia).ThenBy(l => l.Id).ToList();
            // Changes each entry in place; a null history stays null.
            Lancamentos.ForEach(l => l.Historico = l.Historico?.Trim());
        }
    }
}

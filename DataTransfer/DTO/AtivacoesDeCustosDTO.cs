using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>The costs of each company's crops per agricultural year and month, with what of them was activated (moved into
    /// the crop's asset) and what is left to activate.</summary>
    public class AtivacoesDeCustosDTO
    {
        public List<Item> Itens { get; set; }
        public decimal TotalDeCustos { get; set; }
        public decimal TotalAtivado { get; set; }
        public decimal TotalAAtivar { get; set; }

        /// <summary>Works out what each month has left to activate and the report's totals.</summary>
        public void Normaliza()
        {
            Itens = Itens ?? new List<Item>();
            Itens.ForEach(i => i.ValorAAtivar = i.Custo - i.ValorAtivado);
            TotalDeCustos = Itens.Sum(i => i.Custo);
            TotalAtivado = Itens.Sum(i => i.ValorAtivado);
            TotalAAtivar = Itens.Sum(i => i.ValorAAtivar);
        }

        public class Item
        {
            /// <summary>The activation of the month (0 while none was made).</summary>
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdAnoAgricola { get; set; }
            public string NomeDoAnoAgricola { get; set; }
            public int IdCultura { get; set; }
            public string NomeDaCultura { get; set; }
            public int Ano { get; set; }
            public int Mes { get; set; }
            public decimal Custo { get; set; }
            public decimal ValorAtivado { get; set; }
            public decimal ValorAAtivar { get; set; }
        }
    }
}

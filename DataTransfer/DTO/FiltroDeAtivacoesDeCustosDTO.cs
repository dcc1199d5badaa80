using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>The fiscal year (the one whose balance closes in Ano) and, optionally, the companies and the crop to show.</summary>
    public class FiltroDeAtivacoesDeCustosDTO
    {
        public int Ano { get; set; }
        public List<int> IdsEmpresas { get; set; }
        public int? IdCultura { get; set; }
    }
}

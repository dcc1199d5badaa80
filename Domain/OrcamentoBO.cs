/*
 * Holds a budget header with its period, number, version and scope. It also carries the ids of the
 * companies, business units and cost centers it covers, and its Verba lines, each with twelve
 * monthly amounts. All four lists start empty rather than null, so callers can add to them at
 * once.
 */
namespace Domain
{
    public class OrcamentoBO : Domain.BasicBO
    {
        public string Abrangencia { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int Id { get; set; }
        public int Numero { get; set; }
        public byte[] TimeStamp { get; set; }
        public string Titulo { get; set; }
        public int Versao { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocio { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsCentrosDeCustos { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<Verba> Verbas { get; set; } = new System.Collections.Generic.List<Verba>();

        public class Verba : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdConta { get; set; }
            public int IdOrcamento { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor01 { get; set; }
            public decimal Valor02 { get; set; }
            public decimal Valor03 { get; set; }
            public decimal Valor04 { get; set; }
            public decimal Valor05 { get; set; }
            public decimal Valor06 { get; set; }
            public decimal Valor07 { get; set; }
            public decimal Valor08 { get; set; }
            public decimal Valor09 { get; set; }
            public decimal Valor10 { get; set; }
            public decimal Valor11 { get; set; }
            public decimal Valor12 { get; set; }
            /// <summary>
            /// Recomputed on every read as the plain sum of the twelve monthly values and never
            /// stored: 100 in each month gives 1200, and a negative month lowers the total. Decimal
            /// addition throws OverflowException if the sum leaves the decimal range.
            /// </summary>
            public decimal ValorTotal => Valor01 + Valor02 + Valor03 + Valor04 + Valor05 + Valor06 + Valor07 + Valor08 + Valor09 + Valor10 + Valor11 + Valor12;
        }
    }
}

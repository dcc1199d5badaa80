/*
 * Holds a budget header with its company, business unit and cost centre scope and its Verba lines,
 * each with twelve monthly values. Lines with IdConta 0 are group lines whose DescricaoDaConta
 * names the Grupo of their accounts. CriaColunas builds one labelled column per month from
 * DataInicial, and CalculaOrcamento fills each group line with the sums of its accounts.
 */
using System.Linq;

namespace DataTransfer.DTO
{
    public class OrcamentoDTO
    {
        public string Abrangencia { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int Id { get; set; }
        public System.Collections.Generic.List<int> IdsCentrosDeCustos { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocio { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string NomesDasUnidadesDeNegocio { get; set; }
        public string NomesDosCentrosDeCustos { get; set; }
        public int Numero { get; set; }
        public string Titulo { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.OrcamentoDTO.Verba> Verbas { get; set; }
        public int Versao { get; set; }
        /// <summary>
        /// For example, Numero 12 and Versao 3 give "12.3".
        /// </summary>
        public string NumeroEVersao => $"{Numero}.{Versao}";
        /// <summary>Os meses do orçamento, a partir da data inicial, rotulados MM/yyyy.</summary>
        public System.Collections.Generic.List<Coluna> Colunas { get; set; }
        /// <summary>Os meses do período do orçamento, contando o inicial e o final (no máximo 12).</summary>
        public int NumeroDeMeses => System.Math.Max(1, System.Math.Min(12, (DataFinal.Year - DataInicial.Year) * 12 + DataFinal.Month - DataInicial.Month + 1));

        /// <summary>
        /// NumeroDeMeses counts whole months inclusively and limits the result to the range 1 to
        /// 12. For example, starting in month 11 and ending in month 2 of the next year gives 12 +
        /// 2 - 11 + 1 = 4, and an end before the start gives 1. This method does not call it and
        /// uses whatever count it is given.
        /// </summary>
        public void CriaColunas(int numeroDeMeses)
        {
            // Starting in month 11 with a count of 3 gives columns for months 11 and 12 and then
            // month 1 of the next year. The "/" in the format is the current culture's date
            // separator. A count of 0 gives an empty list, and a negative count makes
            // Enumerable.Range throw.
            Colunas = System.Linq.Enumerable.Range(0, numeroDeMeses).Select(i => DataInicial.AddMonths(i))
                .Select(d => new Coluna { Ano = d.Year, Mes = d.Month, Cabecalho = d.ToString("MM/yyyy") }).ToList();
        }

        /// <summary>Soma, mês a mês, as verbas das contas de cada grupo na linha do grupo (a que não tem conta).</summary>
        public void CalculaOrcamento()
        {
            // Each group line has its twelve values replaced by the sums of the lines with a
            // non-zero IdConta whose Grupo equals its DescricaoDaConta. ValorTotal is computed on
            // read, so it follows the new values without another step.
            foreach (var grupo in Verbas.Where(v => v.IdConta == 0))
            {
                var contas = Verbas.Where(v => v.IdConta != 0 && v.Grupo == grupo.DescricaoDaConta).ToList();
                for (var mes = 1; mes <= 12; mes++)
                    grupo[mes] = contas.Sum(c => c[mes]);
            }
        }

        public class Coluna
        {
            public int Ano { get; set; }
            public int Mes { get; set; }
            public string Cabecalho { get; set; }
        }

        public class Verba
        {
            public string DescricaoDaConta { get; set; }
            public int Id { get; set; }
            public int IdOrcamento { get; set; }
            public byte[] TimeStamp { get; set; }
            public string Grupo { get; set; }
            public int IdConta { get; set; }
            public bool IsContaAtiva { get; set; }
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
            public decimal ValorTotal => Valor01 + Valor02 + Valor03 + Valor04 + Valor05 + Valor06 + Valor07 + Valor08 + Valor09 + Valor10 + Valor11 + Valor12;

            /// <summary>O valor do mês (1 a 12) do orçamento.</summary>
            public decimal this[int mes]
            {
                // Maps month 1 to Valor01 through month 12 to Valor12 by reflection; any other
                // month finds no property, and the call throws.
                get { return (decimal)typeof(Verba).GetProperty("Valor" + mes.ToString("00")).GetValue(this); }
                set { typeof(Verba).GetProperty("Valor" + mes.ToString("00")).SetValue(this, value); }
            }
        }
    }
}

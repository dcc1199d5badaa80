/*
 * Holds one Parametro per withheld tax in six properties. It offers two lookups across them, both
 * built on a private sequence that drops null properties.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>How each withheld tax is provisioned: its account, the day it falls due and the supplier it is owed to.</summary>
    public class ParametrosDasRetencoesDeImpostosDTO
    {
        public Parametro ParametroIR { get; set; }
        public Parametro ParametroPIS { get; set; }
        public Parametro ParametroCOFINS { get; set; }
        public Parametro ParametroCSLL { get; set; }
        public Parametro ParametroISS { get; set; }
        public Parametro ParametroINSS { get; set; }

        /// <summary>
        /// Rebuilt on every access, so it reflects later changes to the six properties. The order
        /// is IR, PIS, COFINS, CSLL, ISS, INSS.
        /// </summary>
        private IEnumerable<Parametro> parametros => new[] { ParametroIR, ParametroPIS, ParametroCOFINS, ParametroCSLL, ParametroISS, ParametroINSS }.Where(p => p != null);

        public List<int> IdsFornecedores()
        {
            // Zero is dropped and duplicates collapse. For example, IR and PIS both on supplier 12
            // give [12].
            return parametros.Select(p => p.IdFornecedor).Where(id => id != 0).Distinct().ToList();
        }

        public Parametro ParametroDoImposto(string nomeDoImposto)
        {
            // Matches NomeDoImposto by exact, case-sensitive text, not by which property holds the
            // Parametro. Returns null when nothing matches.
            return parametros.FirstOrDefault(p => p.NomeDoImposto == nomeDoImposto);
        }

        public class Parametro
        {
            public string NomeDoImposto { get; set; }
            public int IdConta { get; set; }
            public int CodigoReduzidoDaConta { get; set; }
            public int DiaDeVencimento { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
        }
    }
}

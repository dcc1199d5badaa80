/*
 * Builds a budget-versus-actual report in which each Verba line holds twelve monthly budgeted and
 * realized values. Lines with IdConta 0 are group lines, and account lines belong to the group
 * whose DescricaoDaConta equals their Grupo. Calcula fills the group lines with the month-by-month
 * sums of their accounts and then every line's yearly totals. RemoveVerbasZeradas drops accounts
 * with no values and then groups left empty. Both methods work on Verbas in place, so it must be
 * filled first.
 */
using System.Linq;

namespace DataTransfer.DTO
{
    public class OrcadoRealizadoDTO
    {
        public string Abrangencia { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string NomesDasUnidadesDeNegocio { get; set; }
        public string NomesDosCentrosDeCustos { get; set; }
        public string NumeroVersaoETitulo { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.OrcadoRealizadoDTO.Coluna> Colunas { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.OrcadoRealizadoDTO.Verba> Verbas { get; set; }

        /// <summary>
        /// Sums, month by month, the budgeted and realized values of each group's accounts into the group's line (the one with
        /// no account), and the twelve months of every line into its totals.
        /// </summary>
        public void Calcula()
        {
            // Account lines are matched to a group by exact text equality, and only lines with a
            // non-zero IdConta are added, so a group with no matching accounts gets zeros and
            // group lines are never summed into other groups.
            foreach (var grupo in Verbas.Where(v => v.IdConta == 0))
            {
                var contas = Verbas.Where(v => v.IdConta != 0 && v.Grupo == grupo.DescricaoDaConta).ToList();
                // Each of the 24 values of the group is overwritten, not added to. For example,
                // accounts holding 100 and 250 in ValorOrcado03 set the group's ValorOrcado03 to
                // 350.
                for (var mes = 1; mes <= 12; mes++)
                    foreach (var tipo in Verba.Tipos)
                        grupo[tipo, mes] = contas.Sum(c => c[tipo, mes]);
            }
            // This loop must follow the group sums so that a group's totals come from its newly
            // summed months; it covers account lines and group lines alike.
            foreach (var verba in Verbas)
            {
                verba.ValorOrcadoTotal = Enumerable.Range(1, 12).Sum(m => verba["ValorOrcado", m]);
                verba.ValorRealizadoTotal = Enumerable.Range(1, 12).Sum(m => verba["ValorRealizado", m]);
            }
        }

        /// <summary>Drops the accounts with nothing budgeted nor realized in any month, then the groups left without accounts.</summary>
        public void RemoveVerbasZeradas()
        {
            // Removes account lines whose 24 monthly values are all zero. The stored totals are
            // not read, so this works whether or not Calcula ran.
            Verbas.RemoveAll(v => v.IdConta != 0 && Verba.Tipos.All(t => Enumerable.Range(1, 12).All(m => v[t, m] == 0)));
            // This must run after the first pass: a group stays only while some remaining account
            // line names it, so a group whose accounts were all removed goes too.
            Verbas.RemoveAll(g => g.IdConta == 0 && !Verbas.Any(v => v.IdConta != 0 && v.Grupo == g.DescricaoDaConta));
        }

        public class Coluna
        {
            public int Ano { get; set; }
            public int Mes { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.OrcadoRealizadoDTO.Subcoluna> Subcolunas { get; set; }
        }

        public class Subcoluna
        {
            public string Cabecalho { get; set; }
        }

        public class Verba
        {
            /// <summary>
            /// These are the only two prefixes the indexer accepts; Calcula and RemoveVerbasZeradas
            /// loop over both.
            /// </summary>
            public static readonly string[] Tipos = { "ValorOrcado", "ValorRealizado" };

            public string DescricaoDaConta { get; set; }
            public string Grupo { get; set; }
            public int IdConta { get; set; }
            public bool IsContaAtiva { get; set; }
            public decimal ValorOrcado01 { get; set; }
            public decimal ValorOrcado02 { get; set; }
            public decimal ValorOrcado03 { get; set; }
            public decimal ValorOrcado04 { get; set; }
            public decimal ValorOrcado05 { get; set; }
            public decimal ValorOrcado06 { get; set; }
            public decimal ValorOrcado07 { get; set; }
            public decimal ValorOrcado08 { get; set; }
            public decimal ValorOrcado09 { get; set; }
            public decimal ValorOrcado10 { get; set; }
            public decimal ValorOrcado11 { get; set; }
            public decimal ValorOrcado12 { get; set; }
            public decimal ValorOrcadoTotal { get; set; }
            public decimal ValorRealizadoTotal { get; set; }
            public decimal ValorRealizado01 { get; set; }
            public decimal ValorRealizado02 { get; set; }
            public decimal ValorRealizado03 { get; set; }
            public decimal ValorRealizado04 { get; set; }
            public decimal ValorRealizado05 { get; set; }
            public decimal ValorRealizado06 { get; set; }
            public decimal ValorRealizado07 { get; set; }
            public decimal ValorRealizado08 { get; set; }
            public decimal ValorRealizado09 { get; set; }
            public decimal ValorRealizado10 { get; set; }
            public decimal ValorRealizado11 { get; set; }
            public decimal ValorRealizado12 { get; set; }

            /// <summary>The month's (1 to 12) budgeted ("ValorOrcado") or realized ("ValorRealizado") value.</summary>
            public decimal this[string tipo, int mes]
            {
                // Builds the property name from the prefix and the two-digit month, so
                // ("ValorRealizado", 7) reads ValorRealizado07. Any other prefix or a month
                // outside 1 to 12 finds no property, and the call throws.
                get { return (decimal)typeof(Verba).GetProperty(tipo + mes.ToString("00")).GetValue(this); }
                set { typeof(Verba).GetProperty(tipo + mes.ToString("00")).SetValue(this, value); }
            }
        }
    }
}

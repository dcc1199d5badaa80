/*
 * Compares budgeted and realised amounts for a crop year, with one column per month and a tree of
 * allowances. Each allowance has an opening balance, twelve budgeted values and twelve realised
 * values. Calcula rolls the realised months up from the leaves to the parents and totals them.
 * RemoveVerbasZeradas prunes the empty allowances. Budgeted totals are taken as given and never
 * recomputed here.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class BudgetOrcadoRealizadoDTO
    {
        public string AnoFormatado { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.BudgetOrcadoRealizadoDTO.Coluna> Colunas { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string NomesDasUnidadesDeNegocio { get; set; }
        public string NumeroVersaoETitulo { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.BudgetOrcadoRealizadoDTO.Verba> Verbas { get; set; }
        /// <summary>The allowances of the accounts without subaccounts: the ones the appropriations are realised on.</summary>
        public IEnumerable<Verba> VerbasAnaliticas => todas(Verbas).Where(v => v.VerbasSubordinadas == null || v.VerbasSubordinadas.Count == 0);

        /// <summary>Sums each synthetic allowance's realised months from its subaccounts', and every allowance's realised months into its total.</summary>
        public void Calcula()
        {
            void calcula(Verba v)
            {
                if (v.VerbasSubordinadas != null && v.VerbasSubordinadas.Count > 0)
                {
                    v.VerbasSubordinadas.ForEach(calcula);
                    // Each parent gets a new array of twelve month-by-month sums, so each child's
                    // ValorRealizado needs at least twelve entries. Example: children with 5 and 7
                    // in month 0 give the parent 12.
                    v.ValorRealizado = Enumerable.Range(0, 12).Select(i => v.VerbasSubordinadas.Sum(s => s.ValorRealizado[i])).ToArray();
                }
                // Leaves keep their own array, which must not be null. The total sums all of its
                // entries.
                v.ValorRealizadoTotal = v.ValorRealizado.Sum();
            }
            Verbas.ForEach(calcula);
        }

        /// <summary>Drops, at every level, the allowances with nothing budgeted, realised or opening.</summary>
        public void RemoveVerbasZeradas()
        {
            void remove(List<Verba> verbas)
            {
                // An allowance is removed only when its opening balance and every budgeted and
                // realised month are zero; the totals are not checked. A removed parent takes its
                // whole subtree with it. ValorOrcado and ValorRealizado must not be null.
                verbas?.RemoveAll(v => v.ValorSaldoInicial == 0 && v.ValorOrcado.All(x => x == 0) && v.ValorRealizado.All(x => x == 0));
                // Runs after the removal, so only the allowances that stay are visited. The null
                // check lets the recursion end at the leaves.
                verbas?.ForEach(v => remove(v.VerbasSubordinadas));
            }
            remove(Verbas);
        }

        /// <summary>
        /// Depth-first walk like the one in BudgetDTO, except that a null subaccount list counts as
        /// empty.
        /// </summary>
        static IEnumerable<Verba> todas(IEnumerable<Verba> verbas) => verbas.SelectMany(v => new[] { v }.Concat(todas(v.VerbasSubordinadas ?? new List<Verba>())));

        public class Coluna
        {
            public int Ano { get; set; }
            public int Mes { get; set; }
        }

        public class Verba
        {
            public string DescricaoDaConta { get; set; }
            public int Grau { get; set; }
            public int IdConta { get; set; }
            public bool IsContaAtiva { get; set; }
            public string Natureza { get; set; }
            public string Ordem { get; set; }
            public decimal[] ValorOrcado { get; set; }
            public decimal ValorOrcadoTotal { get; set; }
            public decimal[] ValorRealizado { get; set; }
            public decimal ValorRealizadoTotal { get; set; }
            public decimal ValorSaldoInicial { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.BudgetOrcadoRealizadoDTO.Verba> VerbasSubordinadas { get; set; }
        }
    }
}

/*
 * Holds a budget for a crop year as twelve monthly columns and a tree of allowances that mirrors a
 * chart of budget accounts. CriaColunas and CarregaContas build this shape. Values go on the leaf
 * allowances, reached through VerbasAnaliticas. CalculaBudget then rolls them up to the parents
 * and totals each allowance. Valores gives an allowance's opening value at index 0 and its months
 * at indexes 1 to 12.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class BudgetDTO
    {
        public string AnoFormatado { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public System.Collections.Generic.IEnumerable<int> IdsEmpresas { get; set; }
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocio { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string NomesDasUnidadesDeNegocio { get; set; }
        public int Numero { get; set; }
        public string Titulo { get; set; }
        public int Versao { get; set; }
        /// <summary>
        /// Example: Numero 7 and Versao 2 give "7.2".
        /// </summary>
        public string NumeroEVersao => $"{Numero}.{Versao}";
        /// <summary>The twelve months of the crop year, from its first month.</summary>
        public List<Coluna> Colunas { get; set; }
        /// <summary>One allowance per top account, each with those of its subaccounts.</summary>
        public List<Verba> Verbas { get; set; }
        /// <summary>The allowances of the accounts without subaccounts: the ones values are entered on.</summary>
        public IEnumerable<Verba> VerbasAnaliticas => todas(Verbas).Where(v => v.VerbasSubordinadas.Count == 0);

        /// <summary>
        /// Each column is one month after the previous one, starting from DataInicial. A start in
        /// month 7 gives months 7 to 12 of that year, then months 1 to 6 of the next.
        /// </summary>
        public void CriaColunas(AnoAgricolaDTO anoAgricola) =>
            Colunas = Enumerable.Range(0, 12).Select(i => anoAgricola.DataInicial.AddMonths(i)).Select(d => new Coluna { Ano = d.Year, Mes = d.Month }).ToList();

        public void CarregaContas(HierarquiaDeContasDoBudgetDTO contas)
        {
            // Local recursive function that builds one allowance per account and, from the child
            // accounts, the subtree below it. A null child list gives an empty VerbasSubordinadas,
            // which makes the allowance a leaf. Each allowance copies this budget's Id now, so an
            // Id set later does not reach it.
            Verba verba(HierarquiaDeContasDoBudgetDTO.Conta conta) => new Verba
            {
                IdBudget = Id, IdConta = conta.Id, DescricaoDaConta = conta.Nome, Grau = conta.Grau, Natureza = conta.Natureza, Ordem = conta.Ordem,
                VerbasSubordinadas = (conta.Contas ?? new List<HierarquiaDeContasDoBudgetDTO.Conta>()).Select(verba).ToList()
            };
            // Replaces any allowances built earlier. contas.Contas must not be null.
            Verbas = contas.Contas.Select(verba).ToList();
        }

        /// <summary>Sums each synthetic allowance from its subaccounts', and every allowance's months into its total.</summary>
        public void CalculaBudget()
        {
            // Children are computed first, so their Valores, rolled up where needed, are ready
            // before the parent sums them.
            void calcula(Verba v)
            {
                if (v.VerbasSubordinadas.Count > 0)
                {
                    v.VerbasSubordinadas.ForEach(calcula);
                    // Index 0 is ValorInicial and indexes 1 to 12 are the months, as in Valores.
                    // Example: two children with Valor01 of 10 and 15 give the parent 25.
                    var valores = Enumerable.Range(0, 13).Select(i => v.VerbasSubordinadas.Sum(s => s.Valores[i])).ToArray();
                    v.ValorInicial = valores[0];
                    v.Valor01 = valores[1]; v.Valor02 = valores[2]; v.Valor03 = valores[3]; v.Valor04 = valores[4]; v.Valor05 = valores[5]; v.Valor06 = valores[6];
                    v.Valor07 = valores[7]; v.Valor08 = valores[8]; v.Valor09 = valores[9]; v.Valor10 = valores[10]; v.Valor11 = valores[11]; v.Valor12 = valores[12];
                }
                // Skip(1) leaves ValorInicial out, so an allowance with ValorInicial 100 and 10 in
                // every month has ValorTotal 120. This line runs for leaves too.
                v.ValorTotal = v.Valores.Skip(1).Sum();
            }
            // Each VerbasSubordinadas must be non-null here, as CarregaContas makes it.
            Verbas.ForEach(calcula);
        }

        /// <summary>
        /// Depth-first walk that yields each parent before its subaccounts. A null
        /// VerbasSubordinadas would throw here.
        /// </summary>
        static IEnumerable<Verba> todas(IEnumerable<Verba> verbas) => verbas.SelectMany(v => new[] { v }.Concat(todas(v.VerbasSubordinadas)));

        public class Coluna
        {
            public int Ano { get; set; }
            public int Mes { get; set; }
        }

        public class Verba
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            public int IdBudget { get; set; }
            public int IdConta { get; set; }
            public string DescricaoDaConta { get; set; }
            /// <summary>The chart of budget accounts (ContaDoBudget) has no inactive state: every account of it takes allowances.</summary>
            public bool IsContaAtiva { get; set; } = true;
            public int Grau { get; set; }
            public string Natureza { get; set; }
            public string Ordem { get; set; }
            /// <summary>The balance the account starts the crop year with.</summary>
            public decimal ValorInicial { get; set; }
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
            /// <summary>The twelve months' allowances.</summary>
            public decimal ValorTotal { get; set; }
            public List<Verba> VerbasSubordinadas { get; set; }
            /// <summary>
            /// Built anew on each read, so writing into the array does not change the allowance.
            /// </summary>
            internal decimal[] Valores => new[] { ValorInicial, Valor01, Valor02, Valor03, Valor04, Valor05, Valor06, Valor07, Valor08, Valor09, Valor10, Valor11, Valor12 };
        }
    }
}

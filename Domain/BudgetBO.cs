/*
 * A budget for an agricultural year, numbered and versioned, scoped to lists of companies and
 * business units, holding one amount per analytic account with twelve monthly values and an
 * initial value. The constructor's handler copies a new Id onto every amount, whose IdBudget
 * setter notifies in turn.
 */
namespace Domain
{
    public class BudgetBO : BasicBO
    {
        /// <summary>
        /// Start empty; nothing in this class reads them.
        /// </summary>
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocio { get; set; } = new System.Collections.Generic.List<int>();
        /// <summary>The amounts of the budget, one for each analytic account (the synthetic ones are their sums).</summary>
        public System.Collections.Generic.List<Verba> VerbasAnaliticas { get; set; } = new System.Collections.Generic.List<Verba>();

        public BudgetBO()
        {
            // the key given on insert goes to the amounts, whose entities take it through BOChanged
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id") VerbasAnaliticas.ForEach(v => v.IdBudget = Id); };
        }
        public int IdAnoAgricola { get; set; }
        public int Numero { get; set; }
        public string Titulo { get; set; }
        public int Versao { get; set; }

        /// <summary>
        /// One analytic account's amount: IdConta names the account and IdBudget the owning budget.
        /// </summary>
        public class Verba : BasicBO
        {
            private int idBudget;
            public int IdBudget { get => idBudget; set { idBudget = value; Notifica("IdBudget"); } }
            /// <summary>
            /// Sums the twelve monthly values on each read and leaves ValorInicial out: twelve
            /// months of 100 give 1200 whatever ValorInicial holds.
            /// </summary>
            public decimal ValorTotal => Valor01 + Valor02 + Valor03 + Valor04 + Valor05 + Valor06 + Valor07 + Valor08 + Valor09 + Valor10 + Valor11 + Valor12;
            public int IdConta { get; set; }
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
            public decimal ValorInicial { get; set; }
        }
    }
}

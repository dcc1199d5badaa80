/*
 * Builds a receivables summary with one row per account class, ordered by each class's starting
 * day count, followed by a final Total row. Each class row takes its day range, id and name from
 * the class, and carregaValores fills its amounts using the filter's company settings. The Total
 * row sums the forecast, title and combined amounts over the class rows. The private Item type
 * derives an outstanding balance from principal, received amounts, discounts, additions and
 * exchange variation.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DAO;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ResumoDeContasAReceberReader : BasicReader
    {
        public ResumoDeContasAReceberDTO ListaResumo(FiltroDoResumoDeContasAReceberDTO filtro)
        {
            var resumo = new ResumoDeContasAReceberDTO();
            // Classes are sorted by DiasInicial, so rows follow ascending day ranges.
            var classesDeContas = ClasseDeContaAReceberDAO.GetAll()
                .OrderBy(c => c.DiasInicial)
                .ToList();
            resumo.Itens = new List<ResumoDeContasAReceberDTO.Item>();
            foreach (var classe in classesDeContas)
            {
                var item = new ResumoDeContasAReceberDTO.Item()
                {
                    DiasInicial = classe.DiasInicial,
                    DiasFinal = classe.DiasFinal,
                    IdClasse = classe.Id,
                    NomeDaClasse = classe.Nome
                };
                carregaValores(filtro.IsFiltrarEmpresas, filtro.IdsEmpresas, item, classe);
                resumo.Itens.Add(item);
            }

            // The Total row is built after the loop from the class rows only, so it never counts
            // itself, and it has no day range or class id. Example: class rows with Titulos of 100
            // and 250 give a Total Titulos of 350. With no classes the list holds only a Total row
            // of zeros.
            var totalDosItens = new ResumoDeContasAReceberDTO.Item()
            {
                NomeDaClasse = "Total",
                Previsoes = resumo.Itens.Sum(c => c.Previsoes),
                Titulos = resumo.Itens.Sum(c => c.Titulos),
                PrevisoesETitulos = resumo.Itens.Sum(c => c.PrevisoesETitulos),
            };
            resumo.Itens.Add(totalDosItens);
            return resumo;
        }

        private class Item
        {
            public string Tipo { get; set; }

            /// <summary>
            /// Setters are public but getters private, so these values can be written from outside
            /// yet only read back through SaldoAReceber.
            /// </summary>
            public decimal ValorPrincipal { private get; set; }

            public decimal ValorDosJurosAReceber { private get; set; }

            public decimal ValorDaMultaAReceber { private get; set; }

            public decimal ValorDeOutrosAcrescimosAReceber { private get; set; }

            public decimal ValorDosDescontosAAplicar { private get; set; }

            public decimal ValorDaVariacaoCambial { private get; set; }

            public decimal ValorPrincipalRecebido { private get; set; }

            public decimal ValorDaVariacaoCambialRecebida { private get; set; }

            private decimal ValorPrincipalAReceber => ValorPrincipal - ValorPrincipalRecebido;

            private decimal ValorDaVariacaoCambialAReceber => ValorDaVariacaoCambial - ValorDaVariacaoCambialRecebida;

            /// <summary>
            /// Balance is unreceived principal minus discounts, plus fine, interest and other
            /// additions, plus unreceived exchange variation; example: principal 1000, received
            /// 400, discount 50, interest 20 gives 570.
            /// </summary>
            public decimal SaldoAReceber => ValorPrincipalAReceber - ValorDosDescontosAAplicar
                                            + ValorDaMultaAReceber + ValorDosJurosAReceber
                                            + ValorDeOutrosAcrescimosAReceber
                                            + ValorDaVariacaoCambialAReceber;
        }
    }
}

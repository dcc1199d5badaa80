/*
 * Builds a closing summary of financial movements in two views: the filtered period, and the
 * budget counted from the start of the agricultural year. ConsultaFechamento stores the filter in
 * a field and resolves the budget start date first, because every helper reads those fields;
 * calling a helper before that would hit a null filter. The permitted company and current-account
 * ids are loaded lazily once per reader instance and shared by all queries. Each movement query
 * keeps only permitted companies and accounts, narrowed further by the filter, and skips transfers
 * unless the filter includes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Repository;
using DataTransfer;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class FechamentoDasApropriacoesDoBudgetReader : BasicReader
    {
        /// <summary>
        /// Used here only to find the agricultural year that contains the reference date.
        /// </summary>
        private readonly Repositorio repositorio = new Repositorio();

        private DateTime dataInicialDoBudget;

        private FiltroDeApropriacoesDoBudgetDTO filtro;

        /// <summary>
        /// Null means not loaded yet; once loaded, the list (even an empty one) is reused for the
        /// life of this reader.
        /// </summary>
        private List<int> idsEmpresasPermitidas;

        private List<int> idsContasCorrentesPermitidas;

        public List<int> IdsEmpresasPermitidas
        {
            get
            {
                if (idsEmpresasPermitidas != null) return idsEmpresasPermitidas;

                idsEmpresasPermitidas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas();

                return idsEmpresasPermitidas;
            }
        }

        public List<int> IdsContasCorrentesPermitidas
        {
            get
            {
                if (idsContasCorrentesPermitidas != null) return idsContasCorrentesPermitidas;

                idsContasCorrentesPermitidas = new ContaCorrenteRepository().ListaIdsDasContasCorrentesPermitidas();

                return idsContasCorrentesPermitidas;
            }
        }

        /// <summary>
        /// Missing ENTRADA or SAIDA groups count as 0, so a period with no movements gives zero
        /// entries and exits rather than failing. Throws if no agricultural year matches the
        /// reference date.
        /// </summary>
        public FechamentoDasApropriacoesDoBudgetDTO ConsultaFechamento(FiltroDeApropriacoesDoBudgetDTO filtro)
        {
            this.filtro = filtro;
            dataInicialDoBudget = recuperaDataInicialDoBudget();

            // Keyed by Natureza; the grouped query yields one row per nature, so the keys cannot
            // repeat.
            var itensMovimentacoesFinanceiras =
                recuperaEntradasESaidasDaMovimentacaoFinanceira().ToDictionary(m => m.Natureza);
            var itensBudget =
                recuperaEntradasESaidasDoBudget().ToDictionary(m => m.Natureza);

            // The period's opening balance is computed only when the filter uses a start date;
            // otherwise a null date yields 0. The budget opening balance adds the financial
            // balance before the agricultural year start to the budget's own opening balance.
            var fechamento = new FechamentoDasApropriacoesDoBudgetDTO
            {
                MovimentacaoFinanceira = new FechamentoDasApropriacoesDoBudgetDTO.Item
                {
                    SaldoInicial =
                        recuperaSaldoInicialFinanceiro(filtro.Periodo.ConsiderarDataInicial
                                ? filtro.Periodo.DataInicial
                                : (DateTime?) null),
                    Entradas = itensMovimentacoesFinanceiras.ContainsKey("ENTRADA")
                        ? itensMovimentacoesFinanceiras["ENTRADA"].Valor
                        : 0,
                    Saidas = itensMovimentacoesFinanceiras.ContainsKey("SAIDA")
                        ? itensMovimentacoesFinanceiras["SAIDA"].Valor
                        : 0
                },
                Budget = new FechamentoDasApropriacoesDoBudgetDTO.Item
                {
                    SaldoInicial = recuperaSaldoInicialFinanceiro(dataInicialDoBudget) +
                                   recuperaSaldoInicialDoBudget(),
                    Entradas = itensBudget.ContainsKey("ENTRADA") ? itensBudget["ENTRADA"].Valor : 0,
                    Saidas = itensBudget.ContainsKey("SAIDA") ? itensBudget["SAIDA"].Valor : 0
                }
            };

            return fechamento;
        }

        private DateTime recuperaDataInicialDoBudget()
        {
            // With a start date of 15/03, the agricultural year containing 15/03 is looked up;
            // without one, today's date is used.
            DateTime dataDeReferenciaOuHoje = filtro.Periodo.ConsiderarDataInicial
                ? filtro.Periodo.DataInicial
                : DateTime.Today;
            var anoAgricola = repositorio.AnosAgricolas.ConsultaAno(dataDeReferenciaOuHoje);
            if (anoAgricola == null)
                throw new Exception(string.Format("Ano agrícola correspondente a {0:dd/MM/yyyy} não encontrado!",
                    dataDeReferenciaOuHoje));
            
            return anoAgricola.DataInicial;
        }

        private decimal recuperaSaldoInicialFinanceiro(DateTime? dataDeReferencia)
        {
            // No reference date means no earlier history to sum, so the query is skipped.
            if (!dataDeReferencia.HasValue) return 0;

            // When filtering, only ids both requested and permitted survive: requested {1,2,5}
            // with permitted {2,5,7} gives {2,5}; otherwise every permitted id is used.
            var idsEmpresas = filtro.IsFiltrarEmpresas
                ? filtro.IdsEmpresas.Intersect(IdsEmpresasPermitidas).ToList()
                : IdsEmpresasPermitidas;
            var idsContasCorrentes = filtro.IsFiltrarContasCorrentes
                ? filtro.IdsContasCorrentes.Intersect(IdsContasCorrentesPermitidas).ToList()
                : IdsContasCorrentesPermitidas;

            // Sums signed values strictly before the reference date: ENTRADA adds its value, any
            // other nature subtracts it.
            var query = from mc in Db.GetTable<Entity.MovimentacaoFinanceiraEntity>()
                join cc in Db.GetTable<Entity.ContaCorrenteEntity>() on mc.IdContaCorrente equals cc.Id
                where idsEmpresas.Contains(cc.IdEmpresa) &&
                      idsContasCorrentes.Contains(mc.IdContaCorrente) && mc.Data < dataDeReferencia &&
                      (filtro.IsConsiderarTransferencias || mc.IdTransferencia == null)
                select mc.Natureza == "ENTRADA" ? mc.Valor : -mc.Valor;

            // Any exception raised while running the sum yields a balance of 0.
            try
            {
                return query.Sum();
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns a deferred query of totals per nature with unsigned sums; each date bound
        /// applies only when IsFiltrarData and its own Considerar flag are set, and both bounds are
        /// inclusive.
        /// </summary>
        private IQueryable<Movimentacao> recuperaEntradasESaidasDaMovimentacaoFinanceira()
        {
            var idsEmpresas = filtro.IsFiltrarEmpresas
                ? filtro.IdsEmpresas.Intersect(IdsEmpresasPermitidas).ToList()
                : IdsEmpresasPermitidas;
            var idsContasCorrentes = filtro.IsFiltrarContasCorrentes
                ? filtro.IdsContasCorrentes.Intersect(IdsContasCorrentesPermitidas).ToList()
                : IdsContasCorrentesPermitidas;

            var query =
                from mc in Db.GetTable<Entity.MovimentacaoFinanceiraEntity>()
                join cc in Db.GetTable<Entity.ContaCorrenteEntity>() on mc.IdContaCorrente equals cc.Id
                where idsEmpresas.Contains(cc.IdEmpresa) &&
                      idsContasCorrentes.Contains(mc.IdContaCorrente) &&
                      (!filtro.IsFiltrarData || !filtro.Periodo.ConsiderarDataInicial ||
                       mc.Data >= filtro.Periodo.DataInicial) &&
                      (!filtro.IsFiltrarData || !filtro.Periodo.ConsiderarDataFinal ||
                       mc.Data <= filtro.Periodo.DataFinal) &&
                      (filtro.IsConsiderarTransferencias || mc.IdTransferencia == null)
                group mc by mc.Natureza
                into grupo
                select new Movimentacao
                {
                    Natureza = grupo.Key,
                    Valor = grupo.Sum(m => m.Valor)
                };
            return query;
        }

        /// <summary>
        /// One row per nature with the total of its values.
        /// </summary>
        public class Movimentacao
        {
            public string Natureza { get; set; }

            public decimal Valor { get; set; }
        }
    }
}

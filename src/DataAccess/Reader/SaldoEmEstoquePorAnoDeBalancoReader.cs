/*
 * Builds stock balances per balance year for a company and crop. Movement rows are fetched and
 * materialized, then a running balance is built for each location and item in balance-year order
 * and written back into each row. The cutoff month that defines the balance year is read once from
 * a system parameter and cached.
 */
using DataAccess.Context;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class SaldoEmEstoquePorAnoDeBalancoReader : BasicReader
    {
        readonly Repositorio repositorio = new Repositorio();

        private int? mesDeReferencia;
        public int MesDeReferencia
        {
            get
            {
                if (mesDeReferencia.HasValue)
                    return mesDeReferencia.Value;

                mesDeReferencia = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("MES_INICIAL_DO_ANO_AGRICOLA");
                // The cutoff is the month before the agricultural year starts, and a start month
                // of 1 or less wraps to 12, so a start month of 3 gives 2.
                mesDeReferencia = mesDeReferencia.Value <= 1 ? 12 : mesDeReferencia - 1;

                return mesDeReferencia.Value;
            }
        }

        public List<SaldoEmEstoquePorAnoDeBalancoDTO> ListaSaldos(int idEmpresa, int idCultura)
        {
            var saldos = recuperaMovimentacoes(idEmpresa, idCultura).ToList();
            // Balances are written in place onto the materialized rows, so the list must exist
            // before this call.
            calculaSaldos(saldos);

            return saldos;
        }

        void calculaSaldos(List<SaldoEmEstoquePorAnoDeBalancoDTO> saldos)
        {
            var saldosPorChave = saldos.ToLookup(s => new { s.IdLocal, s.IdItem });
            foreach (var saldosDaChave in saldosPorChave)
            {
                var saldosOrdenadosPorAno = saldosDaChave.OrderBy(s => s.AnoDeBalanco);

                // The running balance restarts at zero for each location and item pair.
                decimal saldo = 0;
                foreach (var registroDeSaldo in saldosOrdenadosPorAno)
                {
                    // Each year's balance carries over the previous one: a prior balance of 10
                    // with 5 in and 3 out gives 12.
                    registroDeSaldo.Saldo = saldo + registroDeSaldo.Entradas - registroDeSaldo.Saidas;
                    saldo = registroDeSaldo.Saldo;
                }
            }
        }
    }
}

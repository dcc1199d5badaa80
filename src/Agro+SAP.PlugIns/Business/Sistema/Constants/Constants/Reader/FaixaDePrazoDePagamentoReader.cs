/*
 * Reads payment-term bands and their installments, projecting each table onto DTOs. Lista loads
 * every band ordered by limit value and attaches installments from a single query grouped by band
 * id; ConsultaFaixa loads one band and then its installments.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class FaixaDePrazoDePagamentoReader : BasicReader
    {
        private IQueryable<FaixaDePrazoDePagamentoDTO> QueryFaixas
        {
            get
            {
                var query = from faixa in Db.GetTable<FaixaDePrazoDePagamentoEntity>()
                            select new FaixaDePrazoDePagamentoDTO
                            {
                                Id = faixa.Id,
                                TimeStamp = faixa.TimeStamp,
                                ValorLimite = faixa.ValorLimite
                            };
                return query;
            }
        }

        private IQueryable<FaixaDePrazoDePagamentoDTO.Prazo> QueryPrazos
        {
            get
            {
                var query = from prazo in Db.GetTable<PrazoDePagamentoEntity>()
                            select new FaixaDePrazoDePagamentoDTO.Prazo
                            {
                                DiasDePrazo = prazo.DiasDePrazo,
                                Id = prazo.Id,
                                IdFaixa = prazo.IdFaixa,
                                NumeroDaParcela = prazo.NumeroDaParcela,
                                Percentagem = prazo.Percentagem
                            };
                return query;
            }
        }

        /// <summary>
        /// Uses two queries whatever the band count; a band with no installments gets an empty
        /// list, since the lookup returns an empty group for a missing key.
        /// </summary>
        public List<FaixaDePrazoDePagamentoDTO> Lista()
        {
            var faixas = QueryFaixas.OrderBy(f => f.ValorLimite).ToList();
            var prazosPorFaixa = QueryPrazos.ToLookup(p => p.IdFaixa);

            foreach (var faixa in faixas)
            {
                // Installments within each band are ordered by installment number.
                faixa.Prazos = prazosPorFaixa[faixa.Id].OrderBy(p => p.NumeroDaParcela).ToList();
            }

            return faixas;
        }

        public FaixaDePrazoDePagamentoDTO ConsultaFaixa(int idFaixa)
        {
            var faixa = QueryFaixas.FirstOrDefault(f => f.Id == idFaixa);
            // An unknown id returns null without querying installments.
            if (faixa == null) return null;

            // Unlike Lista, these installments are not sorted by NumeroDaParcela.
            faixa.Prazos = QueryPrazos.Where(p => p.IdFaixa == faixa.Id).ToList();

            return faixa;
        }
    }
}

/*
 * Reads bank slip records for receivables by filtering the shared QueryBoletos query. The filters
 * are receivable ids, an account number with a set of slip numbers, or a single slip number and
 * receivable pair. ListaBoletosAtuais first limits the slips to those listed in the
 * UltimoBoletoDBView view.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class BoletoBancarioReader : BasicReader
    {
        /// <summary>
        /// Results are grouped by receivable id and, within each receivable, ordered by document
        /// date.
        /// </summary>
        public List<BoletoBancarioDTO> ListaBoletos(List<int> idsContasAReceber)
        {
            var query =
                QueryBoletos
                .Where(boleto => idsContasAReceber.Contains(boleto.IdContaAReceber))
                .OrderBy(boleto => boleto.IdContaAReceber)
                .ThenBy(boleto => boleto.DataDoDocumento);

            return query.ToList();
        }

        public List<BoletoBancarioDTO> ListaBoletos(string numeroDaContaCorrente, List<string> nossosNumeros)
        {
            var query =
                QueryBoletos
                .Where(boleto =>
                    nossosNumeros.Contains(boleto.NossoNumero)
                    && boleto.NumeroDaContaCorrente == numeroDaContaCorrente);

            return query.ToList();
        }

        /// <summary>
        /// Joins the view's IdBoleto to the slip Id, so only slips listed in the view for the given
        /// receivables come back, in the same order as ListaBoletos.
        /// </summary>
        public List<BoletoBancarioDTO> ListaBoletosAtuais(List<int> idsContasAReceber)
        {
            var tableBoletos = Db.GetTable<UltimoBoletoDBView>();

            var query =
                from boletoAtual in tableBoletos
                join boleto in QueryBoletos on boletoAtual.IdBoleto equals boleto.Id
                where idsContasAReceber.Contains(boletoAtual.IdContaAReceber)
                orderby boleto.IdContaAReceber, boleto.DataDoDocumento
                select boleto;

            return query.ToList();
        }

        /// <summary>
        /// Returns null when no slip matches both values. If several match, which one comes first
        /// is not fixed, because the query has no ordering.
        /// </summary>
        public BoletoBancarioDTO ConsultaBoleto(string nossoNumero, int idContaAReceber)
        {
            var query =
                from b in QueryBoletos
                where b.NossoNumero == nossoNumero && b.IdContaAReceber == idContaAReceber
                select b;

            return query.FirstOrDefault();
        }
    }
}

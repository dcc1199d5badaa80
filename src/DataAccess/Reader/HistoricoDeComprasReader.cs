/*
 * Builds a purchase-history report: recuperaItens gets the filter and the permitted company ids
 * from EmpresaRepository, and its result is materialized into a new DTO on each call.
 */
using System.Linq;
using DataAccess.Repository;
using DataTransfer.DTO;
using Infra.Constants;

namespace DataAccess.Reader
{
    public partial class HistoricoDeComprasReader : BasicReader
    {
        #region Metodos

        public HistoricoDeComprasDTO MontaHistorico(FiltroDoHistoricoDeComprasDTO filtro)
        {
            var relatorio = new HistoricoDeComprasDTO();
            var idsEmpresasPermitidas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            relatorio.Itens = recuperaItens(filtro, idsEmpresasPermitidas).ToList();

            return relatorio;
        }

        #endregion

    }
}

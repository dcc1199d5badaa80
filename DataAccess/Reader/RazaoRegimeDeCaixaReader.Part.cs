/*
 * Fills a cash-basis ledger with the movements of one account from a cash view. The movements are
 * filtered by company, business unit, cost center and optional dates, and the result replaces
 * razao.Detalhes.
 */
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class RazaoRegimeDeCaixaReader
    {
        /// <summary>As movimentações de caixa da conta (saídas a débito, entradas a crédito) nas empresas, unidades e centros do filtro, em ordem de data.</summary>
        private void carregaDetalhes(RazaoRegimeDeCaixaDTO razao, FiltroDoRazaoRegimeDeCaixaDTO filtro)
        {
            // An empty unit list or cost-center list turns that filter off. Each date bound is
            // inclusive and is used only when its Considerar flag is set. Ordering by
            // IdMovimentacao breaks ties within a date.
            var query =
                from l in Db.GetTable<LancamentoCaixaDBView>()
                where l.IdContaContabil == filtro.IdContaContabil
                   && filtro.IdsEmpresas.Contains(l.IdEmpresa)
                   && (!filtro.IdsUnidadesDeNegocios.Any() || filtro.IdsUnidadesDeNegocios.Contains(l.IdUnidadeDeNegocio.Value))
                   && (!filtro.IdsCentrosDeCustos.Any() || filtro.IdsCentrosDeCustos.Contains(l.IdCentroDeCusto.Value))
                   && (!filtro.ConsiderarDataInicial || l.DataReferencia >= filtro.DataInicial)
                   && (!filtro.ConsiderarDataFinal || l.DataReferencia <= filtro.DataFinal)
                orderby l.DataReferencia, l.IdMovimentacao
                select new RazaoRegimeDeCaixaDTO.Detalhe
                {
                    Data = l.DataReferencia,
                    Historico = l.Historico,
                    NomeFavorecido = l.NomeFavorecido,
                    Origem = l.Origem,
                    ContraPartida = l.CodigoReduzidoDaContraPartida + " - " + l.NomeDaContraPartida,
                    ValorDebito = l.ValorSaida,
                    ValorCredito = l.ValorEntrada
                };
            // The assignment replaces any earlier Detalhes list instead of adding to it.
            razao.Detalhes = query.ToList();
        }
    }
}

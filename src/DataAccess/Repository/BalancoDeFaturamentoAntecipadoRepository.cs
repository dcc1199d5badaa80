/*
 * Builds the advance-billing balance report from a database view. It selects detail rows for the
 * chosen companies, keeps or drops each row depending on whether its credits equal its debits, and
 * hands the list to the DTO's CarregaDetalhes. The context is obtained once from WorkingUnit.GetDb
 * when the repository is created.
 */
using DataAccess.Context;
using DataAccess.DBView;
using DataTransfer.DTO;
using System;
using System.Linq;

namespace DataAccess.Repository
{
    public class BalancoDeFaturamentoAntecipadoRepository
    {
        readonly AppDataContext db = WorkingUnit.GetDb();

        public BalancoDeFaturamentoAntecipadoDTO Consulta(BalancoDeFaturamentoAntecipadoDTO.Filtro filtro)
         {
            // The two flags together decide which rows are returned. Example: credits 100 and
            // debits 80 are included only when ConsiderarComSaldo is set; if both flags are false,
            // no rows come back. IdsEmpresas.Contains becomes an SQL IN list.
            var queryDetalhes = from b in db.GetTable<BalancoDeFaturamentoAntecipadoDBView>()
                                where filtro.IdsEmpresas.Contains(b.IdEmpresa) &&
                                        ((filtro.ConsiderarComSaldo && b.ValorCreditos != b.ValorDebitos) ||
                                         (filtro.ConsiderarSemSaldo && b.ValorCreditos == b.ValorDebitos))
                                orderby b.NomeDaEmpresa, b.NomeDoCliente
                                select new BalancoDeFaturamentoAntecipadoDTO.Detalhe
                                {
                                    IdCliente = b.IdCliente,
                                    IdEmpresa = b.IdEmpresa,
                                    NomeDaEmpresa = b.NomeDaEmpresa,
                                    NomeDoCliente = b.NomeDoCliente,
                                    NomeFantasiaDoCliente = b.NomeFantasiaDoCliente,
                                    ValorCreditos = b.ValorCreditos,
                                    ValorDebitos = b.ValorDebitos,
                                };

            var balanco = new BalancoDeFaturamentoAntecipadoDTO();
            // The query runs against the database at ToList.
            balanco.CarregaDetalhes(queryDetalhes.ToList());
            return balanco;
        }
    }
}

/*
 * Appends the lines of a client/supplier ledger to the class's razao object. It first works out
 * which companies to read. It then queries the partidas of the chosen clients or suppliers under
 * the filter's optional period, account and prevision rules, and adds them in date order.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class RazaoDeClienteFornecedorReader
    {
        /// <summary>As partidas dos clientes/fornecedores no período (mesmos filtros do saldo inicial), uma linha cada, por data e lançamento, a débito ou a crédito.</summary>
        private void carregaItens(FiltroDoRazaoDeClienteFornecedorDTO filtro)
        {
            var idsEmpresasPermitidas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            // The selected companies are intersected with the permitted ones, so a selected id the
            // user may not see is dropped. With company filtering off, or with an empty selection,
            // every permitted company is used. For example, a selection of 1 and 4 with companies
            // 1, 2 and 3 permitted gives only 1.
            var idsEmpresas = filtro.IsFiltrarEmpresas && filtro.IdsEmpresas.Any() ? filtro.IdsEmpresas.Intersect(idsEmpresasPermitidas).ToList() : idsEmpresasPermitidas.ToList();
            // Each optional filter is bypassed by its Is flag. A period bound applies only when
            // both IsFiltrarPeriodo and the matching Considerar flag are set, and both bounds are
            // inclusive. IdsClientesFornecedores is always applied.
            var itens = from partida in Db.GetTable<PartidaContabil>()
                        join lancamento in Db.GetTable<LancamentoContabilEntity>() on partida.IdLancamento equals lancamento.Id
                        where idsEmpresas.Contains(partida.IdEmpresa) && filtro.IdsClientesFornecedores.Contains(partida.IdClienteFornecedor)
                              && (!filtro.IsFiltrarPeriodo || !filtro.Periodo.ConsiderarDataInicial || partida.DataReferencia >= filtro.Periodo.DataInicial)
                              && (!filtro.IsFiltrarPeriodo || !filtro.Periodo.ConsiderarDataFinal || partida.DataReferencia <= filtro.Periodo.DataFinal)
                              && (!filtro.IsFiltrarContasContabeis || filtro.IdsContasContabeis.Contains(partida.IdContaContabil))
                              && (filtro.IsIncluirPrevisoes || !partida.IsPrevisao)
                        orderby partida.DataReferencia, partida.IdLancamento, partida.Id
                        select new RazaoDeClienteFornecedorDTO.Item
                        {
                            // A partida fills exactly one column. CREDITO fills ValorCredito, any
                            // other Natureza fills ValorDebito, and the other column stays null
                            // rather than 0.
                            IdLancamento = partida.IdLancamento, DataReferencia = partida.DataReferencia, NumeroDocumento = lancamento.NumeroDocumento,
                            Descricao = partida.Historico ?? lancamento.Historico, IdEmpresa = partida.IdEmpresa, IdClienteFornecedor = partida.IdClienteFornecedor,
                            IdContaContabil = partida.IdContaContabil,
                            ValorCredito = partida.Natureza == TipoPartidaContabil.CREDITO ? partida.Valor : (decimal?)null,
                            ValorDebito = partida.Natureza == TipoPartidaContabil.CREDITO ? (decimal?)null : partida.Valor
                        };
            // AddRange keeps what razao.Itens already holds and places these lines after it.
            razao.Itens.AddRange(itens.ToList());
        }
    }
}

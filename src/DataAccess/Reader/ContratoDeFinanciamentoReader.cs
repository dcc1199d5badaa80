/*
 * Builds the detail view of a financing contract from several reads. QueryParcelas,
 * QueryLiberacoes, QueryContasAPagar and QueryAnexos each return a deferred query that maps rows
 * into DTOs and has not yet been filtered to a contract. The two Consulta overloads first find the
 * contract through QueryContratos. They then narrow each of these queries to that contract's Id
 * and run it, and attach the results together with the newest transaction-log entry. Because the
 * queries stay composable until ToList, the contract filter and ordering are added before the
 * database is hit.
 */
using System.Data.Linq;
using System.Linq;
using Constants.VO;
using DataAccess.DBView;
using DataAccess.Entity.Auxiliar;
using DataTransfer.DO;
using DataTransfer.DTO;
using DataAccess.Entity;
using static DataTransfer.DTO.ContratoDeFinanciamentoDTO;
using DataTransfer.Enum;
using Helper;
using Helper.Fields;
using Infra.Extensions;
using MySql.Data.MySqlClient;
using ParcelaDTO = DataTransfer.DTO.ContratoDeFinanciamentoDTO.ParcelaDTO;

namespace DataAccess.Reader
{
    public partial class ContratoDeFinanciamentoReader : BasicReader
    {
        /// <summary>
        /// Deferred query of every installment row mapped to ParcelaDTO; callers filter by
        /// IdContrato and order by Sequencia themselves.
        /// </summary>
        public IQueryable<ParcelaDTO> QueryParcelas
        {
            get
            {
                var query = Db.GetTable<ParcelaDeFinanciamentoEntity>()
                    .Select(parcela => new ParcelaDTO
                    {
                        DataDeVencimento = parcela.DataDeVencimento,
                        DiasTranscorridos = parcela.DiasTranscorridos,
                        Id = parcela.Id,
                        IdContrato = parcela.IdContrato,
                        PercentagemDeJuros = parcela.PercentagemDeJuros,
                        Sequencia = parcela.Sequencia,
                        ValorDaAmortizacao = parcela.ValorDaAmortizacao,
                        ValorDaPrestacao = parcela.ValorDaPrestacao,
                        ValorDoSaldoDevedor = parcela.ValorDoSaldoDevedor,
                        ValorDosJuros = parcela.ValorDosJuros,
                        ValorDosJurosAPagar = parcela.ValorDosJurosAPagar
                    });

                return query;
            }
        }

        public IQueryable<LiberacaoDTO> QueryLiberacoes
        {
            get
            {
                // The inner join drops any movement whose IdContaCorrente has no matching account
                // row, so such a release never appears in the list.
                var query = from movimento in Db.GetTable<MovimentacaoFinanceiraEntity>()
                            join contaCorrente in Db.GetTable<ContaCorrenteEntity>() on movimento.IdContaCorrente equals contaCorrente.Id
                            where movimento.IdOperacao == OperacaoFinanceiraVO.LiberacaoDeFinanciamento.Id
                                  && movimento.IdContratoDeFinanciamento != null
                            select new LiberacaoDTO
                            {
                                Data = movimento.Data,
                                IdContrato = movimento.IdContratoDeFinanciamento.Value,
                                IdMovimentacaoFinanceira = movimento.Id,
                                NomeDaContaCorrente = contaCorrente.Nome,
                                Valor = movimento.Valor
                            };

                return query;
            }
        }

        /// <summary>
        /// Reads the payable installments from a database view rather than a table, so the paid and
        /// total amounts arrive already computed per row.
        /// </summary>
        public IQueryable<ContaAPagarDTO> QueryContasAPagar
        {
            get
            {
                var query = Db.GetTable<ParcelaDeContratoDeFinanciamentoDBView>()
                    .Select(contaAPagar => new ContaAPagarDTO
                    {
                        DataDoUltimoPagamento = contaAPagar.DataDoUltimoPagamento,
                        DataVencimento = contaAPagar.DataVencimento,
                        IdContaAPagar = contaAPagar.IdContaAPagar,
                        IdContrato = contaAPagar.IdContrato,
                        ValorPrincipal = contaAPagar.ValorPrincipal,
                        ValorAcrescimosEDescontos = contaAPagar.ValorAcrescimosEDescontos,
                        ValorTotal = contaAPagar.ValorTotal,
                        ValorPrincipalPago = contaAPagar.ValorPrincipalPago,
                        ValorTotalPago = contaAPagar.ValorTotalPago
                    });

                return query;
            }
        }

        public IQueryable<AnexoDTO> QueryAnexos
        {
            get
            {
                // Only files whose Origem is the fixed text "Contrato de Financiamento" and that
                // carry an IdOrigem count as contract attachments; IdOrigem holds the contract Id
                // that Consulta matches against.
                var query = from arquivo in Db.GetTable<ArquivoEntity>()
                            join usuario in Db.GetTable<UsuarioEntity>() on arquivo.IdUsuario equals usuario.Id
                            where arquivo.Origem == "Contrato de Financiamento" && arquivo.IdOrigem != null
                            orderby arquivo.ArquivadoEm, arquivo.Id
                            select new AnexoDTO
                            {
                                ArquivadoEm = arquivo.ArquivadoEm,
                                NomeDoUsuario = usuario.Nome,
                                Extensao = arquivo.Extensao,
                                Id = arquivo.Id,
                                IdOrigem = arquivo.IdOrigem,
                                Nome = arquivo.Nome,
                                Tamanho = arquivo.Tamanho
                            };

                return query;
            }
        }

        /// <summary>
        /// Returns null when no contract has this Id; otherwise the same DTO comes back with all of
        /// its child lists filled.
        /// </summary>
        public ContratoDeFinanciamentoDTO Consulta(int idContrato)
        {
            var contrato = QueryContratos.FirstOrDefault(c => c.Id == idContrato);

            if (contrato == null)
                return null;
            
            // Installments come in Sequencia order, releases by Data, and payables by
            // DataVencimento, so each list reads chronologically.
            contrato.Parcelas = QueryParcelas.Where(p => p.IdContrato == idContrato).OrderBy(p => p.Sequencia).ToList();
            contrato.Liberacoes = QueryLiberacoes.Where(p => p.IdContrato == idContrato).OrderBy(p => p.Data).ToList();
            contrato.ContasAPagar = QueryContasAPagar
                .Where(p => p.IdContrato == idContrato)
                .OrderBy(p => p.DataVencimento).ToList();
            // Of the entries logged for this contract, the one with the highest Id is taken as the
            // last update.
            var log = new TransacaoRealizadaReader().Lista("CONTRATO DE FINANCIAMENTO", contrato.Id).OrderByDescending(t => t.Id).FirstOrDefault();
            // When nothing has been logged, log is null and LogUltimaAtualizacao is still created,
            // with both fields left null.
            contrato.LogUltimaAtualizacao = new LogDTO { DataEHora = log?.DataEHora, NomeDoUsuario = log?.NomeDoUsuario };
            // No ordering is added here, so the attachments keep the order set inside QueryAnexos.
            contrato.Anexos = QueryAnexos.Where(a => a.IdOrigem == idContrato).ToList();
            return contrato;
        }

        /// <summary>
        /// Works like the Id overload but finds the contract by NumeroDoContrato; if several share
        /// a number, FirstOrDefault keeps whichever one the query returns first.
        /// </summary>
        public ContratoDeFinanciamentoDTO Consulta(string numeroDoContrato)
        {
            var contrato = QueryContratos.FirstOrDefault(c => c.NumeroDoContrato == numeroDoContrato);

            if (contrato == null)
                return null;

            // From here on, the Id of the contract just found is used, so the child lists match by
            // Id exactly as in the other overload.
            contrato.Parcelas = QueryParcelas.Where(p => p.IdContrato == contrato.Id).OrderBy(p => p.Sequencia).ToList();
            contrato.Liberacoes = QueryLiberacoes.Where(p => p.IdContrato == contrato.Id).OrderBy(p => p.Data).ToList();
            contrato.ContasAPagar = QueryContasAPagar
                .Where(p => p.IdContrato == contrato.Id)
                .OrderBy(p => p.DataVencimento).ToList();
            var log = new TransacaoRealizadaReader().Lista("CONTRATO DE FINANCIAMENTO", contrato.Id).OrderByDescending(t => t.Id).FirstOrDefault();
            contrato.LogUltimaAtualizacao = new LogDTO { DataEHora = log?.DataEHora, NomeDoUsuario = log?.NomeDoUsuario };
            contrato.Anexos = QueryAnexos.Where(a => a.IdOrigem == contrato.Id).ToList();
            return contrato;
        }
    }
}

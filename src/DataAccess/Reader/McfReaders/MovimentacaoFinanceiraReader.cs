/*
 * Reads financial movements, either by id or as candidates to match a set of bank entries on the
 * same current account. For a single movement it also loads the accounting entry behind it. When
 * that movement is a customer advance, it follows a credit of that entry to the grain sales
 * contract and copies the contract number onto the DTO.
 */
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.Vendas;

namespace DataAccess.Reader
{
    public partial class MovimentacaoFinanceiraReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Candidates are movements of the given account due within three days before the earliest
        /// and after the latest entry date; entries dated the 10th and the 15th give a window from
        /// the 7th to the 18th. The list must not be empty, since Min and Max on an empty sequence
        /// throw.
        /// </summary>
        public List<MovimentacaoFinanceiraDTO> ListaMovimentacoesCorrespondentes(int idContaCorrente, List<LancamentoBancarioDTO> lancamentosBancarios)
        {
            var dataInicial      = lancamentosBancarios.Min(l => l.Data).AddDays(-3);
            var dataFinal        = lancamentosBancarios.Max(l => l.Data).AddDays(+3);

            var queryMovimentacoes = from movimentacao in this.QueryMovimentacoes
                                     where movimentacao.IdContaCorrente == idContaCorrente &&
                                           movimentacao.DataVencimento  >= dataInicial       &&
                                           movimentacao.DataVencimento  <= dataFinal
                                     select movimentacao;
            return queryMovimentacoes.ToList();
        }

        public MovimentacaoFinanceiraDTO ConsultaMovimentacao(int idMovimentacao)
        {
            var movimentacao = this.QueryMovimentacoes.FirstOrDefault(m => m.Id == idMovimentacao);

            if (movimentacao == null)
                return null;

            // Supplier advances are looked up under "Adiantamento" by the advance id, which is
            // dereferenced with Value whenever the flag is set; every other movement is looked up
            // under "MovimentacaoFinanceira" by its own id.
            movimentacao.LancamentoContabil = movimentacao.IsAdiantamentoAFornecedor ? new LancamentoContabilReader().Consulta("Adiantamento"        , movimentacao.IdAdiantamentoAFornecedor.Value) : new LancamentoContabilReader().Consulta("MovimentacaoFinanceira", movimentacao.Id);
            if(movimentacao.IsAdiantamentoDeCliente && movimentacao.LancamentoContabil != null)
            {
                // Takes the first credit that is tied to a grain sales contract and has a non-null
                // link; if none exists the contract id stays null and no contract is read.
                movimentacao.IdContratoDeVendaDeGraos = movimentacao.LancamentoContabil.Creditos.FirstOrDefault(c => c.TipoDeVinculo == "Contrato de venda de grãos" && c.IdVinculo != null)?.IdVinculo;
                if(movimentacao.IdContratoDeVendaDeGraos != null)
                {
                    ContratoDeVendaDeGraosBO contratoDeVendaDeGraosBO = repositorio.ContratosDeVendaDeGraos.Consulta(movimentacao.IdContratoDeVendaDeGraos.Value);
                    // If the contract cannot be found, the number stays null instead of throwing.
                    movimentacao.NumeroDoContratoDeVendaDeGraos = 
                        contratoDeVendaDeGraosBO?.Numero;
                }
            }

            return movimentacao;
        }
    }
}

/*
 * Writes PagamentoDeTitulo rows built from DTOs, and deletes or inserts rows for
 * SubstituicaoDeBaixasDTO.Baixa items. Each write method calls SubmitChanges itself, so its
 * changes, and any others already queued on Db, are written at once. One adapta overload turns a
 * batch DTO into one entity per payment, sharing the batch's header fields. The other maps a
 * single Baixa onto a new entity.
 */
using Domain.entity;
using DataTransfer.DTO;
using Domain.dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class PagamentoDeTitulosRepository : RepositoryBase
    {
        public int ConsultaIdDoUltimoPagamento()
        {
            try
            {
                // Max over an empty table cannot produce an int and throws; the catch turns that,
                // and any other failure, into 0.
                return Db.GetTable<PagamentoDeTitulo>().Select(pagamento => pagamento.Id).Max();
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public void Salva(PagamentoDeTitulosDTO lote)
        {
            try
            {
                var entities = new List<PagamentoDeTitulo>();
                // adapta adds one entity per entry of lote.Pagamentos in the same order, which the
                // index loop below relies on to copy Ids back.
                adapta(lote, entities);
                Db.GetTable<PagamentoDeTitulo>().InsertAllOnSubmit(entities);
                // Ids are read from the entities only after this submit, because they exist only
                // once the rows are inserted.
                Db.SubmitChanges();
                for (var i = 0; i < lote.Pagamentos.Count; i++)
                {
                    lote.Pagamentos[i].Id = entities[i].Id;
                }
            }
            catch (Exception e)
            {
                // Foreign key violations are recognised by constraint name in the upper-cased
                // message and replaced by a readable message; anything else is rethrown unchanged.
                if (e.Message.ToUpper().Contains("PAGAMENTODETITULO_FK01")) throw new Exception("Conta a pagar não inexistente!");
                if (e.Message.ToUpper().Contains("PAGAMENTODETITULO_FK02")) throw new Exception("Conta corrente não cadastrada!");
                if (e.Message.ToUpper().Contains("PAGAMENTODETITULO_FK03")) throw new Exception("Movimentação financeira inexistente!");
                throw;
            }
        }

        public void SalvaSubstituicoesDeBaixasExclusao(IEnumerable<SubstituicaoDeBaixasDTO.Baixa> baixasAExcluir)
        {
            var idsPagamentos = baixasAExcluir.Select(b => b.Id).ToList();
            // Ids with no matching row are simply ignored; no error is raised.
            var pagamentos = Db.GetTable<PagamentoDeTitulo>().Where(p => idsPagamentos.Contains(p.Id)).ToList();
            Db.GetTable<PagamentoDeTitulo>().DeleteAllOnSubmit(pagamentos);
            Db.SubmitChanges();
        }

        public void SalvaSubstituicoesDeBaixasInclusao(IEnumerable<SubstituicaoDeBaixasDTO.Baixa> baixasAIncluir)
        {
            foreach (var baixa in baixasAIncluir)
            {
                var entity = new PagamentoDeTitulo();
                adapta(baixa, entity);
                Db.GetTable<PagamentoDeTitulo>().InsertOnSubmit(entity);
            }

            // All inclusions are written by a single SubmitChanges after the loop.
            Db.SubmitChanges();
        }

        private void adapta(PagamentoDeTitulosDTO dto, List<PagamentoDeTitulo> entities)
        {
            foreach (var p in dto.Pagamentos)
            {
                var entity = new PagamentoDeTitulo();
                entities.Add(entity);

                entity.IdContaAPagar = p.IdContaAPagar;
                // Date, account, payment form and document numbers come from the batch header, so
                // every payment in the lote shares them.
                entity.DataPagamento = dto.DataDePagamento;
                entity.IdContaCorrente = dto.IdContaSacada;

                entity.FormaPagamento = dto.FormaDePagamento;
                entity.NumeroCheque = dto.NumeroDoCheque;
                entity.NumeroComprovante = dto.NumeroDoComprovante;

                entity.IdMovimentacaoFinanceira = p.IdMovimentacaoFinanceira;

                entity.ValorPrincipal = p.ValorPrincipal;
                entity.ValorDosJuros = p.ValorDosJuros;
                entity.ValorDaMulta = p.ValorDaMulta;
                entity.ValorDeOutrosAcrescimos = p.ValorDeOutrosAcrescimos;
                entity.ValorDaVariacaoCambial = p.ValorDaVariacaoCambial;
                entity.ValorDosDescontos = p.ValorDosDescontos;
                // ValorPago takes ValorParaPagamento; IdAdiantamento is not set by this mapping.
                entity.ValorPago = p.ValorParaPagamento;
                entity.ValorBaixaProvisaoJuros = p.ValorBaixaProvisaoJuros;

                entity.IdNotificacao = p.IdNotificacao;
            }
        }

        private void adapta(SubstituicaoDeBaixasDTO.Baixa dto, PagamentoDeTitulo entity)
        {
            entity.IdContaAPagar = dto.IdContaAPagar;
            entity.DataPagamento = dto.DataPagamento;
            entity.IdContaCorrente = dto.IdContaCorrente;
            // Substitution rows always get the form "Outra" and only two amounts, ValorPrincipal
            // and ValorPago, both equal to the Baixa's ValorPago; the other amounts keep the
            // entity's defaults.
            entity.FormaPagamento = "Outra";
            entity.IdMovimentacaoFinanceira = dto.IdMovimentacaoFinanceira;
            entity.ValorPrincipal = dto.ValorPago;
            entity.ValorPago = dto.ValorPago;
        }
    }
}

/*
 * Inserts a batch of payment notifications in one submit, then writes each new row's Id and
 * TimeStamp back onto the DTO it came from. Errors naming either foreign-key constraint become
 * readable messages.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using Infra.Type;
using System;
using System.Collections.Generic;

namespace DataAccess.Repository
{
    public class NotificacaoDePagamentoRepository : RepositoryBase
    {
        public void Inclui(IEnumerable<NotificacaoDePagamentoDTO> notificacoes)
        {
            try
            {
                var table = Db.GetTable<NotificacaoDePagamentoEntity>();

                // Each DTO is paired with its entity so that, after the submit, the entity's Id
                // and TimeStamp can be copied back onto the matching DTO.
                var entidades = new List<Par>();
                foreach (var notificacao in notificacoes)
                {
                    var entity = new NotificacaoDePagamentoEntity();
                    adapta(notificacao, entity);
                    table.InsertOnSubmit(entity);
                    entidades.Add(new Par(notificacao, entity));
                }
                Db.SubmitChanges();

                foreach (var entidade in entidades)
                {
                    (entidade.Objeto1 as NotificacaoDePagamentoDTO).Id = (entidade.Objeto2 as NotificacaoDePagamentoEntity).Id;
                    (entidade.Objeto1 as NotificacaoDePagamentoDTO).TimeStamp = (entidade.Objeto2 as NotificacaoDePagamentoEntity).TimeStamp;
                }
            }
            catch(Exception e)
            {
                // The constraint name is searched for in the upper-cased message. FK01 gives an
                // unknown-company message and FK02 an unknown-supplier one, and any other error is
                // rethrown unchanged.
                if (e.Message.ToUpper().Contains("NOTIFICACAODEPAGAMENTO_FK01")) throw new Exception("Empresa não cadastrada!");
                if (e.Message.ToUpper().Contains("NOTIFICACAODEPAGAMENTO_FK02")) throw new Exception("Fornecedor não cadastrado!");
                throw;
            }
        }

        private void adapta(NotificacaoDePagamentoDTO dto, NotificacaoDePagamentoEntity entity)
        {
            entity.DataDoEnvio = dto.DataDoEnvio;
            entity.DataDoPagamento = dto.DataDoPagamento;
            entity.Email = dto.Email;
            entity.FormaDePagamento = dto.FormaDePagamento;
            // Id is copied here too, so a DTO that arrives with a nonzero Id passes that value to
            // the new entity.
            entity.Id = dto.Id;
            entity.IdEmpresa = dto.IdEmpresa;
            entity.IdFornecedor = dto.IdFornecedor;
            entity.IdModeloDoRecibo = dto.IdModeloDoRecibo;
            entity.Texto = dto.Texto;
            entity.ValorTotal = dto.ValorTotal;
            Copia(dto.TimeStamp, entity.TimeStamp);
        }
    }
}

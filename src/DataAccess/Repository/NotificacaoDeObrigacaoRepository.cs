/*
 * Reads and writes obligation notification rows through the Db context inherited from
 * RepositoryBase. The three list methods build a query filtered on the send day and pass it to
 * montaNotificacoes, which turns it into DTOs. The client and user variants split the range by
 * whether IdUsuario is null. Salva and Inclui copy DTO fields onto entities with adapta and end
 * with a single SubmitChanges each.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using DataAccess.Entity;
using System;
using System.Linq;

namespace DataAccess.Repository
{
    public partial class NotificacaoDeObrigacaoRepository : RepositoryBase
    {
        /// <summary>
        /// Only the day part of DataEnvio is compared, and both ends are inclusive, so a
        /// notification sent late on dataFinal's day still matches. If dataInicial carries a time
        /// of day, its whole day is excluded, because midnight sorts before that time.
        /// </summary>
        public List<NotificacaoDeObrigacaoDTO> ListaNotificacoes(DateTime dataInicial, DateTime dataFinal)
        {
            var query = Db.GetTable<NotificacaoDeObrigacaoEntity>()
                .Where(notificacao => notificacao.DataEnvio.Date >= dataInicial && notificacao.DataEnvio.Date <= dataFinal);
            return montaNotificacoes(query);
        }

        /// <summary>
        /// With ListaNotificacoesDeUsuarios this splits one date range into two disjoint sets; this
        /// one keeps the rows that have no IdUsuario.
        /// </summary>
        public List<NotificacaoDeObrigacaoDTO> ListaNotificacoesDeClientes(DateTime dataInicial, DateTime dataFinal)
        {
            var query = Db.GetTable<NotificacaoDeObrigacaoEntity>()
                .Where(notificacao => notificacao.DataEnvio.Date >= dataInicial 
                    && notificacao.DataEnvio.Date <= dataFinal 
                    && notificacao.IdUsuario == null);
            return montaNotificacoes(query);
        }

        public List<NotificacaoDeObrigacaoDTO> ListaNotificacoesDeUsuarios(DateTime dataInicial, DateTime dataFinal)
        {
            var query = Db.GetTable<NotificacaoDeObrigacaoEntity>()
                .Where(notificacao => notificacao.DataEnvio.Date >= dataInicial 
                    && notificacao.DataEnvio.Date <= dataFinal 
                    && notificacao.IdUsuario != null);
            return montaNotificacoes(query);
        }

        public void Salva(NotificacaoDeObrigacaoDTO notificacao)
        {
            // An Id of 0 marks a new row to insert. Any other Id must match an existing row, or
            // the call throws before anything is submitted.
            if (notificacao.Id == 0)
            {
                var entity = new NotificacaoDeObrigacaoEntity();
                adapta(notificacao, entity);
                Db.GetTable<NotificacaoDeObrigacaoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<NotificacaoDeObrigacaoEntity>()
                    .Cast<NotificacaoDeObrigacaoEntity>()
                    .Where(n => n.Id == notificacao.Id)
                    .FirstOrDefault();
                if (entity == null) throw new Exception("Notificação inexistente!");
                adapta(notificacao, entity);
            }
            Db.SubmitChanges();
        }

        /// <summary>
        /// Every insert is queued first and then written by one SubmitChanges; the DTOs' Id values
        /// are never checked here.
        /// </summary>
        public void Inclui(IEnumerable<NotificacaoDeObrigacaoDTO> notificacoes)
        {
            foreach(var notificacao in notificacoes)
            {
                var entity = new NotificacaoDeObrigacaoEntity();
                adapta(notificacao, entity);
                Db.GetTable<NotificacaoDeObrigacaoEntity>().InsertOnSubmit(entity);
            }
            Db.SubmitChanges();
        }

        /// <summary>
        /// Id is not copied, so an updated entity keeps its own key.
        /// </summary>
        private void adapta(NotificacaoDeObrigacaoDTO dto, NotificacaoDeObrigacaoEntity entity)
        {
            entity.DataEnvio = dto.DataEnvio;
            entity.DataVencimento = dto.DataVencimento;
            entity.Destinatarios = dto.Destinatarios;
            entity.IdCliente = dto.IdCliente;
            entity.IdObrigacao = dto.IdObrigacao;
            entity.IdUsuario = dto.IdUsuario;
            entity.NumeroDoAviso = dto.NumeroDoAviso;
        }
    }
}

/*
 * Materialises any filtered query of NotificacaoDeObrigacaoEntity rows into
 * NotificacaoDeObrigacaoDTO objects.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class NotificacaoDeObrigacaoRepository
    {
        /// <summary>
        /// ToList runs the query immediately; ordering by DataEnvio then Id gives notices sharing a
        /// send date a fixed order. An empty query gives an empty list.
        /// </summary>
        private List<NotificacaoDeObrigacaoDTO> montaNotificacoes(IQueryable<NotificacaoDeObrigacaoEntity> query)
        {
            return (from n in query
                    orderby n.DataEnvio, n.Id
                    select new NotificacaoDeObrigacaoDTO
                    {
                        Id = n.Id,
                        DataEnvio = n.DataEnvio,
                        DataVencimento = n.DataVencimento,
                        Destinatarios = n.Destinatarios,
                        IdCliente = n.IdCliente,
                        IdObrigacao = n.IdObrigacao,
                        IdUsuario = n.IdUsuario,
                        NumeroDoAviso = n.NumeroDoAviso,
                    }).ToList();
        }
    }
}

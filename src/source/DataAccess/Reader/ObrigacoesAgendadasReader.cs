/*
 * Read-only queries over scheduled obligations: each method narrows a shared base query with Where
 * clauses and, for lists, orders by DataAgendada with Id as tiebreaker before ToList. The proxy
 * lists serve selections by period, user or ids, and the DTO lists and single lookup serve
 * notifications.
 */
using DataTransfer.DTO;
using DataTransfer.Proxy;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using Infra.TypeExtension;
using Constants;

namespace DataAccess.Reader
{
    public partial class ObrigacoesAgendadasReader : BasicReader
    {
        #region Métodos Públicos

        public List<ObrigacaoAgendadaProxy> ListaObrigacoesAgendadas(DateTime dataInicial,
                                                                     DateTime dataFinal,
                                                                     int? idUsuario)
        {
            var query =  QueryObrigacoesProxy;

            // Rows dated before dataInicial still pass while "Em aberto" or "Em andamento", and
            // the next filter caps every row at dataFinal: for a range from day 10 to day 20, an
            // open item dated day 5 is kept, a finished one from day 5 is dropped, and anything
            // dated day 25 is dropped.
            query = query.Where(o => o.DataAgendada >= dataInicial ||
                                     o.Situacao == "Em aberto" ||
                                     o.Situacao == "Em andamento");

            query = query.Where(o => o.DataAgendada <= dataFinal);

            if (idUsuario.HasValue)
                query = query.Where(o => o.IdUsuario == idUsuario);

            query = query.OrderBy(o => o.DataAgendada)
                         .ThenBy(o => o.Id);

            return query.ToList();
        }

        public List<ObrigacaoAgendadaProxy> ListaObrigacoesAgendadas(IEnumerable<int> idsObrigacoes)
        {
            var query = QueryObrigacoesProxy;

            // Ids without a row are skipped, an empty list returns nothing, and output follows the
            // date sort rather than the order of idsObrigacoes.
            query = query.Where(o => idsObrigacoes.Contains(o.Id));

            query = query.OrderBy(o => o.DataAgendada)
                         .ThenBy(o => o.Id);

            return query.ToList();
        }

        public List<ObrigacaoAgendadaDTO> ListaObrigacoesParaNotificacaoDeClientes()
        {
            var query = QueryObrigacoesDTO;

            query = query.Where(o => o.IdObrigacao != null);
            query = query.Where(o => o.Situacao == "Em aberto" || o.Situacao == "Em andamento");
            query = query.OrderBy(o => o.DataAgendada).ThenBy(o => o.Id);

            return query.ToList();
        }

        public List<ObrigacaoAgendadaDTO> ListaObrigacoesParaNotificacaoDeUsuarios()
        {
            var query = QueryObrigacoesDTO;

            // Same filters as the client list, but rows without an IdUsuario are also dropped.
            query = query.Where(o => o.IdObrigacao != null)
                         .Where(o => o.IdUsuario != null)
                         .Where(o => o.Situacao == "Em aberto" || o.Situacao == "Em andamento")
                         .OrderBy(o => o.DataAgendada)
                         .ThenBy(o => o.Id);

            return query.ToList();
        }

        public ObrigacaoAgendadaDTO ConsultaObrigacaoAgendada(int idObrigacaoAgendada)
        {
            // Returns null when no row has this id.
            return QueryObrigacoesDTO.FirstOrDefault(o => o.Id == idObrigacaoAgendada);
        }

        #endregion
    }
}

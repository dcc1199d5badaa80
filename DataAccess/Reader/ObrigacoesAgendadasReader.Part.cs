/*
 * Provides two projections of scheduled obligations. One is a listing proxy with the client's
 * name. The other is a DTO that carries TimeStamp and Observacao but not the client name.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace DataAccess.Reader
{
    public partial class ObrigacoesAgendadasReader
    {
        /// <summary>
        /// An inner join to the client, so an obligation whose client row is missing is absent from
        /// this listing. The DTO query still returns it.
        /// </summary>
        private IQueryable<ObrigacaoAgendadaProxy> QueryObrigacoesProxy =>
            from o in Db.GetTable<ObrigacaoAgendadaEntity>()
            join c in Db.GetTable<ClienteFornecedorEntity>() on o.IdCliente equals c.Id
            select new ObrigacaoAgendadaProxy
            {
                Id = o.Id, DataAgendada = o.DataAgendada, Nome = o.Nome, Situacao = o.Situacao, NumeroDocumento = o.NumeroDocumento, IdCliente = o.IdCliente,
                NomeDoCliente = c.Nome, IdObrigacao = o.IdObrigacao, IdUsuario = o.IdUsuario, DataDaUltimaAtualizacao = o.DataDaUltimaAtualizacao
            };

        private IQueryable<ObrigacaoAgendadaDTO> QueryObrigacoesDTO =>
            from o in Db.GetTable<ObrigacaoAgendadaEntity>()
            select new ObrigacaoAgendadaDTO
            {
                Id = o.Id, TimeStamp = o.TimeStamp, IdCliente = o.IdCliente, IdObrigacao = o.IdObrigacao, IdUsuario = o.IdUsuario, DataAgendada = o.DataAgendada,
                Nome = o.Nome, Situacao = o.Situacao, NumeroDocumento = o.NumeroDocumento, DataDaUltimaAtualizacao = o.DataDaUltimaAtualizacao, Observacao = o.Observacao
            };
    }
}

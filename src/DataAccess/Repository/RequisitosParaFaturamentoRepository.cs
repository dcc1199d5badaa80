/*
 * Reads and saves per-client billing requirements through the Db table context inherited from
 * RepositoryBase. Reads left-join every client-supplier record to its requirements row and project
 * a DTO for each one, using default values when a client has no saved row. Saving looks up the
 * existing entity by client id, copies the DTO onto it, inserts it only when its Id is zero, and
 * submits. Database constraint violations recognized by name in the exception message are rethrown
 * with user-facing messages.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    /// <summary>
    /// Concrete repository to deal with requisitos para faturamento
    /// </summary>
    public partial class RequisitosParaFaturamentoRepository : RepositoryBase
    {
        /// <summary>
        /// Retorna todos os requisitos para faturamento
        /// </summary>
        /// <returns>Os requisitos para faturamento</returns>
        public List<RequisitosParaFaturamentoDTO> ListaRequisitos()
        {
            // ToList runs the deferred query and yields one DTO per client, including clients with
            // no saved requirements.
            return recuperaRequisitosDTO().ToList();
        }

        /// <summary>
        /// Consulta os requisitos específicos de um cliente
        /// </summary>
        /// <param name="idCliente">Id do cliente para filtrar por</param>
        /// <returns>Os requisitos deste cliente</returns>
        public RequisitosParaFaturamentoDTO ConsultaRequisitos(int idCliente)
        {
            // FirstOrDefault returns null when no row matches the client id.
            return recuperaRequisitosDTO(idCliente).FirstOrDefault();
        }

        /// <summary>
        /// Persiste os requisitos de faturamento de determinado cliente. Inclui ou altera conforme
        /// necessário
        /// </summary>
        /// <param name="requisitos">Requisitos do cliente</param>
        public void SalvaRequisitos(RequisitosParaFaturamentoDTO requisitos)
        {
            try
            {
                // When the client has no saved row, a new entity is used, so insert and update
                // share the same path.
                var entity = recuperaRequisitosEntity(requisitos.IdCliente).FirstOrDefault() ?? new RequisitosParaFaturamentoEntity();
                adapta(requisitos, entity);

                // Id 0 marks a row that was never stored, such as a DTO from the join for a client
                // with no requirements. Only such entities are queued for insert; a loaded entity
                // is already tracked, and SubmitChanges updates it.
                if (entity.Id == 0)
                    Db.GetTable<RequisitosParaFaturamentoEntity>().InsertOnSubmit(entity);

                Db.SubmitChanges();
            }
            catch (Exception ex)
            {
                // Constraint names are matched case-insensitively inside the message text. The
                // foreign key case is reported as an unregistered client, and the unique key case
                // as requirements already defined for that client.
                if (ex.Message.ToUpper().Contains("REQUISITOSPARAFATURAMENTO_FK01"))
                    throw new Exception("Cliente não cadastrado!");
                if (ex.Message.ToUpper().Contains("REQUISITOSPARAFATURAMENTO_UK01"))
                    throw new Exception("Requisitos já definidos para este cliente!");
                // Any other failure is rethrown unchanged, keeping its stack trace.
                throw;
            }
        }

        private IQueryable<RequisitosParaFaturamentoDTO> recuperaRequisitosDTO()
        {
            // Join-into followed by DefaultIfEmpty makes a left outer join, so requisitosDoCliente
            // is null for a client without a row and each field falls back to 0, false or null.
            var resultado = from cliente in Db.GetTable<ClienteFornecedorEntity>().Cast<ClienteFornecedorEntity>()
                             join requisitosDoCliente in Db.GetTable<RequisitosParaFaturamentoEntity>()
                             on cliente.Id equals requisitosDoCliente.IdCliente into requisitos
                             from requisitosDoCliente in requisitos.DefaultIfEmpty()
                             select new RequisitosParaFaturamentoDTO
                             {
                                 Id = requisitosDoCliente == null ? 0 : requisitosDoCliente.Id,
                                 IdCliente = cliente.Id,
                                 NomeDoCliente = cliente.Nome,
                                 NotaFiscalEmPdf = requisitosDoCliente == null ? false : requisitosDoCliente.NotaFiscalEmPdf,
                                 NotaFiscalEmXml = requisitosDoCliente == null ? false : requisitosDoCliente.NotaFiscalEmXml,
                                 RequisicaoDeServicoExterno = requisitosDoCliente == null ? false : requisitosDoCliente.RequisicaoDeServicoExterno,
                                 AutorizacaoDeServico = requisitosDoCliente == null ? false : requisitosDoCliente.AutorizacaoDeServico,
                                 Timestamp = requisitosDoCliente == null ? null : requisitosDoCliente.TimeStamp
                             };

            // The query is not run here; the caller's enumeration decides when it executes.
            return resultado;
        }

        private IQueryable<RequisitosParaFaturamentoEntity> recuperaRequisitosEntity(int idCliente)
        {
            // Only the first match is used by SalvaRequisitos, so it works on at most one row per
            // client.
            return Db.GetTable<RequisitosParaFaturamentoEntity>().Where(requisitosDoCliente => requisitosDoCliente.IdCliente == idCliente);
        }

        private void adapta(RequisitosParaFaturamentoDTO dto, RequisitosParaFaturamentoEntity entity)
        {
            // The DTO's Id overwrites the entity's Id, so the insert-or-update choice in
            // SalvaRequisitos follows the Id the caller sent.
            entity.Id = dto.Id;
            entity.IdCliente = dto.IdCliente;
            entity.NotaFiscalEmPdf = dto.NotaFiscalEmPdf;
            entity.NotaFiscalEmXml = dto.NotaFiscalEmXml;
            entity.RequisicaoDeServicoExterno = dto.RequisicaoDeServicoExterno;
            entity.AutorizacaoDeServico = dto.AutorizacaoDeServico;

            Copia(dto.Timestamp, entity.TimeStamp);
        }
    }
}

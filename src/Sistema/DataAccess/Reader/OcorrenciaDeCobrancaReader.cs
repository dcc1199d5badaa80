/*
 * Reads billing occurrences from a database view as DTOs. It lists those recorded within an
 * optional date range, on current accounts for which the session user holds a permission.
 * QueryOcorrencias is a deferred projection ordered by Id. ListaOcorrencias extends it with a
 * permission join and a date filter, then runs the whole query once with ToList.
 */
using Constants;
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using Domain.search;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class OcorrenciaDeCobrancaReader : BasicReader
    {
        /// <summary>
        /// Repository created once per reader instance; it supplies the permitted accounts and the
        /// session user.
        /// </summary>
        readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Deferred query: nothing runs until it is enumerated, so callers can append operators and
        /// have them executed in the same database query.
        /// </summary>
        public IQueryable<OcorrenciaDeCobrancaDTO> QueryOcorrencias
            => Db.GetTable<OcorrenciaDeCobrancaDBView>()
                    .OrderBy(ocorrencia => ocorrencia.Id)
                    .Select(ocorrencia => new OcorrenciaDeCobrancaDTO()
                    {
                        Codigo = ocorrencia.Codigo,
                        DataDaGravacao = ocorrencia.DataDaGravacao,
                        DataDaImportacao = ocorrencia.DataDaImportacao,
                        DataDaOcorrencia = ocorrencia.DataDaOcorrencia,
                        DataDeVencimento = ocorrencia.DataDeVencimento,
                        Descricao = ocorrencia.Descricao,
                        Id = ocorrencia.Id,
                        IdArquivo = ocorrencia.IdArquivo,
                        IdContaAReceber = ocorrencia.IdContaAReceber,
                        IdContaCorrente = ocorrencia.IdContaCorrente,
                        IdOrigem = ocorrencia.IdOrigem,
                        IdTipo = ocorrencia.IdTipo,
                        IsPagamento = ocorrencia.IsPagamento,
                        Mensagem = ocorrencia.Mensagem,
                        NomeDoArquivo = ocorrencia.NomeDoArquivo,
                        NomeDoCliente = ocorrencia.NomeDoCliente,
                        NossoNumero = ocorrencia.NossoNumero,
                        NumeroDaContaCorrente = ocorrencia.NumeroDaContaCorrente,
                        SequenciaDoArquivo = ocorrencia.SequenciaDoArquivo,
                        SituacaoDeRegistro = ocorrencia.SituacaoDeRegistro,
                        Valor = ocorrencia.Valor
                    });
        /// <summary>
        /// Both date bounds are inclusive and are compared against DataDaGravacao. A null bound is
        /// not applied, so two nulls return every occurrence the user is permitted to see.
        /// </summary>
        public List<OcorrenciaDeCobrancaDTO> ListaOcorrencias(DateTime? dataInicial, DateTime? dataFinal)
        {
            var idsContasCorrentes = repositorio.ContasCorrentes.ListaIdsDasContasCorrentesPermitidas();

            // The permitted account list only serves to fail early with an exception. The rows
            // themselves are restricted by the permission join below.
            if (!idsContasCorrentes.Any())
                throw new Exception("Nenhum conta de cobrança autorizada ao usuário!");

            // The id is captured in a local so the join key can use it as a constant.
            var idUsuario = repositorio.Usuarios.ConsultaUsuarioDaSessao().Id;


            // Pairs each occurrence's account with the session user id and matches the pair
            // against permission rows. Occurrences with no matching permission are dropped, and
            // each matching permission row yields one output row.
            var query = QueryOcorrencias
                .Join(
                    Db.GetTable<PermissaoDeContaCorrenteEntity>(),
                    ocorrencia =>
                        new
                        {
                            ocorrencia.IdContaCorrente,
                            IdUsuario = idUsuario
                        },
                    permissao =>
                        new
                        {
                            permissao.IdContaCorrente,
                            permissao.IdUsuario
                        },
                    (ocorrencia, permissao) =>
                        new { ocorrencia, permissao })
                .Where(par =>
                    (dataInicial == null || par.ocorrencia.DataDaGravacao >= dataInicial) &&
                    (dataFinal == null || par.ocorrencia.DataDaGravacao <= dataFinal))
                .Select(par => par.ocorrencia);

            // The view query, join and date filter all execute here, in a single round trip.
            return query.ToList();
            
        }
    }
}

/*
 * Builds a composable query of NFe summaries that takes DataDeEntrada from a supplier invoice with
 * the same access key. ListaResumos narrows it to one company's CNPJ/CPF and a reception period.
 * ConsultaUltimoResumo takes that company's summary with the highest NSU. Both methods look up the
 * company through the repository first.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;

#endregion

namespace DataAccess.Reader
{
    public class ResumoNFeReader : BasicReader
    {
        /// <summary>
        /// The into/DefaultIfEmpty pair makes this a left join, so summaries with no matching
        /// invoice are still returned. A summary whose key matches several invoices comes back once
        /// per invoice.
        /// </summary>
        public IQueryable<ResumoNFeDTO> QueryResumos
        {
            get
            {
                var query =
                    from resumo in Db.GetTable<ResumoNFeEntity>()
                    join nota in Db.GetTable<NotaFiscalDeFornecedorEntity>()
                        on resumo.ChaveDeAcesso equals nota.ChaveDeAcesso
                        into notas
                    from nota in notas.DefaultIfEmpty()
                    select new ResumoNFeDTO
                    {
                        ChaveDeAcesso = resumo.ChaveDeAcesso,
                        CnpjCpfDestinatario = resumo.CnpjCpfDestinatario,
                        Cnpj = resumo.Cnpj,
                        Cpf = resumo.Cpf,
                        CodigoManifestacao = resumo.CodigoManifestacao,
                        DataDeEmissao = resumo.DataDeEmissao,
                        DataDeEntrada = nota.DataDeEntrada,
                        DataDoRecebimento = resumo.DataDoRecebimento,
                        DigestValue = resumo.DigestValue,
                        Id = resumo.Id,
                        InscricaoEstadual = resumo.InscricaoEstadual,
                        Nsu = resumo.Nsu,
                        NumeroDoProtocolo = resumo.NumeroDoProtocolo,
                        RazaoSocial = resumo.RazaoSocial,
                        SituacaoNFe = resumo.SituacaoNFe,
                        TimeStamp = resumo.TimeStamp,
                        TipoDeOperacao = resumo.TipoDeOperacao,
                        Valor = resumo.Valor
                    };

                // Returned unexecuted, so callers can add filters and ordering before it runs.
                return query;
            }
        }

        readonly IRepositorio repositorio = new Repositorio();

        public List<ResumoNFeDTO> ListaResumos(FiltroResumosNFesDTO filtro)
        {
            // The company's unformatted CNPJ/CPF is matched against the summary's recipient field.
            var empresa = repositorio.Empresas.ConsultaEmpresa(filtro.IdEmpresa);

            // Moves the end bound to the last second of the final day, so records received that
            // day are included. For example, a DataFinal of 10 Mar 00:00 becomes 10 Mar 23:59:59.
            // The start bound is used as given.
            var dataFinal = new DateTime(filtro.PeriodoDeRecebimento.DataFinal.Year, filtro.PeriodoDeRecebimento.DataFinal.Month, filtro.PeriodoDeRecebimento.DataFinal.Day, 23, 59, 59);

            var query =
                from resumo in QueryResumos
                where resumo.CnpjCpfDestinatario == empresa.CnpjCpfSemFormatacao
                    && resumo.DataDoRecebimento >= filtro.PeriodoDeRecebimento.DataInicial
                    && resumo.DataDoRecebimento <= dataFinal
                orderby resumo.DataDoRecebimento, resumo.Id
                select resumo;

            return query.ToList();
        }

        public ResumoNFeDTO ConsultaUltimoResumo(int idEmpresa)
        {
            var empresa = repositorio.Empresas.ConsultaEmpresa(idEmpresa);

            // Descending NSU puts the latest summary first. FirstOrDefault returns null if the
            // company has none.
            var query =
                from resumo in QueryResumos
                where resumo.CnpjCpfDestinatario == empresa.CnpjCpfSemFormatacao
                orderby resumo.Nsu descending
                select resumo;

            return query.FirstOrDefault();
        }
    }
}

/*
 * Reads NF-e number-range voids ("inutilizações") together with their state registration and
 * company data. QueryInutilizacoes builds a composed query that runs later, when used. The list
 * and single-record methods add their own filters to it. The stored XML file is read through a
 * separate query on the table itself.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class InutilizacaoDeNFesReader : BasicReader
    {
        private readonly Repositorio repositorio = new Repositorio();

        public IQueryable<InutilizacaoDeNFesDTO> QueryInutilizacoes
        {
            get
            {
                // Inner joins drop any void whose registration or company row is missing. The
                // company id comes from the registration, and ListaInutilizacoes filters on it.
                var resultado =
                    from inutilizacao in Db.GetTable<InutilizacaoDeNFesEntity>()
                    join inscricaoEstadual in Db.GetTable<InscricaoEstadualEntity>()
                        on inutilizacao.IdInscricaoEstadual equals inscricaoEstadual.Id
                    join empresa in Db.GetTable<EmpresaEntity>()
                        on inscricaoEstadual.IdEmpresa equals empresa.Id
                    select new InutilizacaoDeNFesDTO
                    {
                        CnpjCpf = empresa.CnpjCpf,
                        Data = inutilizacao.Data,
                        Id = inutilizacao.Id,
                        IdEmpresa = inscricaoEstadual.IdEmpresa,
                        IdInscricaoEstadual = inutilizacao.IdInscricaoEstadual,
                        Justificativa = inutilizacao.Justificativa,
                        ModeloNFe = inutilizacao.ModeloNFe,
                        NomeDaEmpresa = empresa.RazaoSocial,
                        NumeroDaInscricaoEstadual = inscricaoEstadual.Numero,
                        NumeroFinalNFe = inutilizacao.NumeroFinalNFe,
                        NumeroInicialNFe = inutilizacao.NumeroInicialNFe,
                        SerieNFe = inutilizacao.SerieNFe,
                        Situacao = inutilizacao.Situacao,
                        TimeStamp = inutilizacao.TimeStamp
                    };

                return resultado;
            }
        }

        public List<InutilizacaoDeNFesDTO> ListaInutilizacoes()
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // The list is filtered to allowed companies and has no explicit order.
            var resultado = QueryInutilizacoes
                .Where(i => idsEmpresas.Contains(i.IdEmpresa));

            return resultado.ToList();
        }

        public InutilizacaoDeNFesDTO ConsultaInutilizacao(int idInutilizacao)
        {
            // Unlike the listing, this lookup has no company-permission filter. It returns null
            // when the id does not exist.
            var resultado = QueryInutilizacoes
                .FirstOrDefault(i => i.Id == idInutilizacao);

            return resultado;
        }

        public string ConsultaArquivoXml(int idInutilizacao)
        {
            // Only the ArquivoXml column is selected, so the XML is read only when this method is
            // called. The result is null both when the id is missing and when the stored value is
            // null.
            var resultado = Db.GetTable<InutilizacaoDeNFesEntity>()
                .Where(inutilizacao => inutilizacao.Id == idInutilizacao)
                .Select(inutilizacao => inutilizacao.ArquivoXml);

            return resultado.FirstOrDefault();
        }
    }
}

/*
 * Reads rural properties together with their counterparties and the companies that exploit them.
 * It serves a filtered listing, a listing of properties open for postings by a given company
 * group, a single-property lookup, and the set of municipalities in use. Both list methods fill
 * the same relatorio instance, replacing its Itens and calling Normaliza each time.
 * ListaImoveisHabilitadosParaLancamentos chains several lookups: the company, then the permitted
 * companies that match it, then the properties those companies exploit, then the enabled
 * properties among them.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Certificado;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.functions;
using DataAccess.Tabelas;
using DataTransfer.DTO;
using DataTransfer.interfaces;
using DataTransfer.Util;
using Domain;
using Domain.entity;
using KeyValuePair = DataTransfer.Util.KeyValuePair;

namespace DataAccess.Reader {
    public partial class ImovelRuralReader : BasicReader {
        private readonly Repositorio repositorio = new Repositorio();
        /// <summary>
        /// Reused across calls. Each list method overwrites Itens, so a reader instance returns the
        /// same DTO object every time.
        /// </summary>
        private readonly ImoveisRuraisDTO relatorio = new ImoveisRuraisDTO {
            Itens = new List<ImoveisRuraisDTO.Item>()
        };

        public IQueryable<ImovelRuralDTO.Contraparte> QueryContrapartes {
            get {
                var contrapartes = Db.GetTable<ContraparteDeImovelRuralEntity>();
                var empresas = Db.GetTable<EmpresaEntity>();
                // Left join: a counterparty with no matching company is still returned, with the
                // company name and CNPJ/CPF left empty.
                var select =
                    from contraparte in contrapartes
                    join empresa in empresas on contraparte.IdEmpresa equals empresa.Id into ce
                    from empresa in ce.DefaultIfEmpty()
                    select new ImovelRuralDTO.Contraparte {
                        Cnpj = contraparte.Cnpj,
                        CnpjCpfDaEmpresa = empresa.CnpjCpf,
                        Cpf = contraparte.Cpf,
                        CodigoDoTipo = contraparte.CodigoDoTipo,
                        Id = contraparte.Id,
                        IdEmpresa = contraparte.IdEmpresa,
                        IdImovel = contraparte.IdImovel,
                        Natureza = contraparte.Natureza,
                        Nome = contraparte.Nome,
                        NomeDaEmpresa = empresa.Nome,
                        PercentagemDeParticipacao = contraparte.PercentagemDeParticipacao
                    };

                return select;
            }
        }

        public IQueryable<ImovelRuralDTO.Exploracao> QueryExploracoes {
            get {
                // Inner join on IdEmpresa, so an exploitation whose company row is absent is
                // omitted.
                var queryExploracoes =
                    Db.GetTable<ExploracaoDeImovelRuralEntity>().Join(Db.GetTable<EmpresaEntity>(),
                        exploracao => exploracao.IdEmpresa,
                        empresa => empresa.Id,
                        (exploracao, empresa) => new ImovelRuralDTO.Exploracao {
                            CodigoDoTipoDeExploracao = exploracao.CodigoDoTipoDeExploracao,
                            DataFinal = exploracao.DataFinal,
                            DataInicial = exploracao.DataInicial,
                            Id = exploracao.Id,
                            IdEmpresa = exploracao.IdEmpresa,
                            IdImovel = exploracao.IdImovel,
                            NomeDaEmpresa = empresa.Nome,
                            PercentagemDeParticipacao = exploracao.PercentagemDeParticipacao
                        });
                return queryExploracoes;
            }
        }

        private List<int> idsEmpresasPermitidas;
        /// <summary>
        /// Fetched from the repository on first access and cached for the lifetime of this reader.
        /// </summary>
        public List<int> IdsEmpresasPermitidas =>
            idsEmpresasPermitidas ?? (idsEmpresasPermitidas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas());

        public ImoveisRuraisDTO ListaImoveis(FiltroDeImoveisRuraisDTO filtro) {
            var query = QueryItens;
            // The municipality filter applies only when the filter flag is set; otherwise every
            // property from QueryItens is listed.
            if (filtro.IsFiltrarMunicipios)
                query = query.Where(i => filtro.IdsMunicipios.Contains(i.IdMunicipio));
            relatorio.Itens = query.ToList();
            relatorio.Normaliza();
            return relatorio;
        }

        public ImoveisRuraisDTO ListaImoveisHabilitadosParaLancamentos(int idEmpresa) {
            var empresa = repositorio.Empresas.ConsultaEmpresa(idEmpresa);
            // An unknown company id is an error here, not an empty result.
            if (empresa is null) throw new Exception("Empresa não encontrada!");
            // Fills in Repositorio only when the loaded company has none, so an existing one is
            // kept.
            empresa.Repositorio = empresa.Repositorio ?? repositorio;
            var empresasPermitidas = repositorio.Empresas.ListaEmpresasPermitidas()
                .Where(e => e.CnpjCpf == empresa.CnpjCpf || empresa.IdEmpresaPrincipal != null && e.Id == empresa.IdEmpresaPrincipal.GetValueOrDefault())
                .Select(e => e.Id);
            var idsEmpresas = empresasPermitidas.Distinct().ToList();
            // Collects the properties exploited by any of those companies; Distinct removes
            // properties shared by several of them.
            var idsImoveis = QueryExploracoes.Where(e => idsEmpresas.Contains(e.IdEmpresa)).Select(e => e.IdImovel).Distinct().ToList();
            // Only properties flagged as enabled for postings are kept, ordered by Id.
            relatorio.Itens = QueryItens.Where(i => idsImoveis.Contains(i.Id) && i.IsHabilitadoParaLancamentos).OrderBy(i => i.Id).ToList();
            relatorio.Normaliza();
            return relatorio;
        }

        public ImovelRuralDTO ConsultaImovel(int idImovel) {
            var imovel = QueryImoveis.FirstOrDefault(i => i.Id == idImovel);
            // For an unknown id it returns null before running the two child queries.
            if (imovel == null)
                return null;
            imovel.Contrapartes = QueryContrapartes.Where(p => p.IdImovel == idImovel).ToList();
            imovel.Exploracoes = QueryExploracoes.Where(p => p.IdImovel == idImovel).ToList();
            return imovel;
        }

        public List<int> ListaIdsMunicipios() {
            // Reads straight from the property table, so the list covers every property regardless
            // of permitted companies.
            var ids = Db.GetTable<ImovelRuralEntity>().Select(i => i.IdMunicipio).Distinct().ToList();
            return ids;
        }
    }
}

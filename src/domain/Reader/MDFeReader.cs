/*
 * Builds the full read model of a single MDF-e. Each Query property is a composable projection
 * from one table, or from a joined pair of tables, into a DTO shape, and ConsultaMDFe combines
 * them. ConsultaMDFe loads the header row first and returns null if none exists. It then runs
 * separate queries for condutores, veículos, notas fiscais, CT-es and the produto predominante,
 * filtered by the same id, and finally attaches the unidades de transporte to their notas fiscais
 * by note id. The properties return queries rather than results, so callers can add filters and
 * ordering before anything executes.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.interfaces;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class MDFeReader : RepositoryBase
    {
        /// <summary>
        /// Flattened insurance columns on the MDF-e row become a nested InfoSeguro object only when
        /// IsPossuiSeguro is true; otherwise InfoSeguro is null, so consumers must check it before
        /// reading the insurer or the responsible party.
        /// </summary>
        public IQueryable<MDFeDTO> QueryMDFes => from mdfe in Db.GetTable<MDFeEntity>()
                                                 select new MDFeDTO
                                                 {
                                                     // Fields copy one-to-one from the entity. The only
                                                     // derived value is TipoDeResponsavel, which falls
                                                     // back to 1 when the stored column is null: a row
                                                     // with IsPossuiSeguro true and no responsible type
                                                     // yields TipoDeResponsavel 1.
                                                     Ambiente = mdfe.Ambiente,
                                                     ArquivoXml = mdfe.ArquivoXml,
                                                     ChaveDeAcesso = mdfe.ChaveDeAcesso,
                                                     Ciot = mdfe.Ciot,
                                                     CnpjContratante = mdfe.CnpjContratante,
                                                     CnpjResponsavelCiot = mdfe.CnpjResponsavelCiot,
                                                     CodigoDaUFDoEmitente = mdfe.CodigoDaUFDoEmitente,
                                                     CodigoDoManifesto = mdfe.CodigoDoManifesto,
                                                     CodigoDoMunicipioInicio = mdfe.CodigoDoMunicipioInicio,
                                                     CpfContratante = mdfe.CpfContratante,
                                                     CpfResponsavelCiot = mdfe.CpfResponsavelCiot,
                                                     CodigoAgendamentoPorto = mdfe.CodigoAgendamentoPorto,
                                                     DataDeEmissao = mdfe.DataDeEmissao,
                                                     DigitoVerificadorDoManifesto = mdfe.DigitoVerificadorDoManifesto,
                                                     Id = mdfe.Id,
                                                     IdEmpresa = mdfe.IdEmpresa,
                                                     IdInscricaoEstadual = mdfe.IdInscricaoEstadual,
                                                     InfoAdicionaisFisco = mdfe.InfoAdicionaisFisco,
                                                     InfoComplementaresContribuinte = mdfe.InfoComplementaresContribuinte,
                                                     IsTransportadorTerceirizado = mdfe.IsTransportadorTerceirizado,
                                                     Modal = mdfe.Modal,
                                                     ModeloDoManifesto = mdfe.ModeloDoManifesto,
                                                     NomeDoMunicipioInicio = mdfe.NomeDoMunicipioInicio,
                                                     NumeroDoManifesto = mdfe.NumeroDoManifesto,
                                                     NumeroProtocoloAutorizacao = mdfe.NumeroProtocoloAutorizacao,
                                                     NumeroReciboSefaz = mdfe.NumeroReciboSefaz,
                                                     ProcessoDeEmissao = mdfe.ProcessoDeEmissao,
                                                     SerieDoManifesto = mdfe.SerieDoManifesto,
                                                     SiglaDaUFFim = mdfe.SiglaDaUFFim,
                                                     SiglaDaUFInicio = mdfe.SiglaDaUFInicio,
                                                     SiglasDasUFsDoPercurso = mdfe.SiglasDasUFsDoPercurso,
                                                     SituacaoMDFe = mdfe.SituacaoMDFe,
                                                     TimeStamp = mdfe.TimeStamp,
                                                     TipoDeEmissao = mdfe.TipoDeEmissao,
                                                     TipoDoEmitente = mdfe.TipoDoEmitente,
                                                     TipoDoTransportador = mdfe.TipoDoTransportador,
                                                     VersaoDoProcessoDeEmissao = mdfe.VersaoDoProcessoDeEmissao,
                                                     VersaoModal = mdfe.VersaoModal,
                                                     InfoSeguro = !mdfe.IsPossuiSeguro ? null : new MDFeDTO.Seguro
                                                     {
                                                         Averbacoes = mdfe.AverbacoesDoSeguro,
                                                         InfoResponsavel = new MDFeDTO.ResponsavelSeguro
                                                         {
                                                             Cnpj = mdfe.CnpjResponsavelSeguro,
                                                             Cpf = mdfe.CpfResponsavelSeguro,
                                                             TipoDeResponsavel = mdfe.TipoDeResponsavelSeguro ?? 1
                                                         },
                                                         InfoSeguradora = new MDFeDTO.Seguradora
                                                         {
                                                             Cnpj = mdfe.CnpjSeguradora,
                                                             IdSeguradora = mdfe.IdSeguradora,
                                                             Nome = mdfe.NomeSeguradora
                                                         },
                                                         NumeroDaApolice = mdfe.NumeroDaApolice
                                                     }
                                                 };

        /// <summary>
        /// This is an inner join on IdMunicipioFim, so a CT-e whose unloading municipality id has
        /// no matching MunicipioEntity row is left out of the result rather than returned with
        /// empty municipality fields.
        /// </summary>
        public IQueryable<MDFeDTO.CTe> QueryCTes => from cte in Db.GetTable<CTeEntity>()
                                                    join municipioDescarga in Db.GetTable<MunicipioEntity>()
                                                    on cte.IdMunicipioFim equals municipioDescarga.Id
                                                    select new MDFeDTO.CTe
                                                    {
                                                        // IdMDFe is carried so ConsultaMDFe can filter by
                                                        // manifest, and IdCTe is the key it orders by.
                                                        ChaveDeAcesso = cte.ChaveDeAcesso,
                                                        CodigoIbgeDoMunicipioDeDescarga = municipioDescarga.CodigoIBGE,
                                                        DataDeEmissao = cte.DataDeEmissao,
                                                        IdCTe = cte.Id,
                                                        IdMDFe = cte.IdMDFe,
                                                        NomeDoMunicipioDeDescarga = municipioDescarga.Nome,
                                                        Numero = cte.NumeroDoCTe
                                                    };

        /// <summary>
        /// Unidades de transporte are linked to a nota fiscal rather than directly to an MDF-e, so
        /// the join to the nota supplies IdMdfe. Because the join is inner, a unit whose
        /// IdNotaFiscal matches no nota is excluded.
        /// </summary>
        public IQueryable<MDFeDTO.UnidadeDeTransporte> QueryUnidadesDeTransporte => from nota in Db.GetTable<NotaFiscalDeMDFeEntity>()
                                                                                    join unidade in Db.GetTable<UnidadeDeTransporteDeNotaFiscalDeMDFeEntity>()
                                                                                    on nota.Id equals unidade.IdNotaFiscal
                                                                                    select new MDFeDTO.UnidadeDeTransporte
                                                                                    {
                                                                                        // IdNotaFiscal is the key ConsultaMDFe groups on to
                                                                                        // attach each unit to its nota.
                                                                                        Id = unidade.Id,
                                                                                        IdMdfe = nota.IdMDFe,
                                                                                        IdNotaFiscal = unidade.IdNotaFiscal,
                                                                                        IdentificacaoDaUnidade = unidade.IdentificacaoDaUnidade,
                                                                                        QuantidadeRateada = unidade.QuantidadeRateada,
                                                                                        TipoDeUnidade = unidade.TipoDeUnidade
                                                                                    };

        /// <summary>
        /// Joins the MDF-e/condutor link table to the condutor record to add Cpf and Nome. Because
        /// the join is inner, a link pointing to a condutor id with no row is dropped.
        /// </summary>
        public IQueryable<MDFeDTO.Condutor> QueryCondutores => from condutorDoMDFe in Db.GetTable<CondutorDeMDFeEntity>()
                                                               join condutor in Db.GetTable<CondutorEntity>()
                                                               on condutorDoMDFe.IdCondutor equals condutor.Id
                                                               select new MDFeDTO.Condutor
                                                               {
                                                                   // Id here is the link row's id, not the condutor's;
                                                                   // IdCondutor holds the condutor's id. ConsultaMDFe
                                                                   // orders drivers by this link id.
                                                                   Id = condutorDoMDFe.Id,
                                                                   IdMDFe = condutorDoMDFe.IdMDFe,
                                                                   IdCondutor = condutorDoMDFe.IdCondutor,
                                                                   Cpf = condutor.Cpf,
                                                                   Nome = condutor.Nome
                                                               };

        /// <summary>
        /// A plain projection without joins. Several rows may share one IdMDFe, but ConsultaMDFe
        /// reads only the first it gets.
        /// </summary>
        public IQueryable<MDFeDTO.ProdutoPredominante> QueryProdutosPredominantes => from produto in Db.GetTable<ProdutoPredominanteDeMDFeEntity>()
                                                                                     select new MDFeDTO.ProdutoPredominante
                                                                                     {
                                                                                         CepCarregamento = produto.CepCarregamento,
                                                                                         CepDescarregamento = produto.CepDescarregamento,
                                                                                         Descricao = produto.Descricao,
                                                                                         Gtin = produto.Gtin,
                                                                                         IdMDFe = produto.IdMDFe,
                                                                                         Ncm = produto.Ncm,
                                                                                         TipoDeCarga = produto.TipoDeCarga
                                                                                     };

        /// <summary>
        /// Returns null when no MDF-e has the given id. Otherwise it returns a populated DTO whose
        /// child lists are never null, though they may be empty. Each child collection comes from
        /// its own query, so one call makes several database reads.
        /// </summary>
        public MDFeDTO ConsultaMDFe(int idMDFe)
        {
            // The filter on Id is written against the projected DTO but refers to the entity's Id,
            // because the projection copies it unchanged.
            var mdfe = QueryMDFes.FirstOrDefault(m => m.Id == idMDFe);

            // Returning here means the child queries are not run for an id that does not exist.
            if (mdfe is null) return null;

            // Each child list is ordered by its own id, so repeated calls return the items in the
            // same order.
            mdfe.Condutores = QueryCondutores.Where(n => n.IdMDFe == idMDFe).OrderBy(n => n.Id).ToList();
            mdfe.Veiculos = QueryVeiculos.Where(n => n.IdMDFe == idMDFe).OrderBy(n => n.Id).ToList();
            mdfe.NotasFiscais = QueryNotasFiscais.Where(n => n.IdMDFe == idMDFe).OrderBy(n => n.Id).ToList();
            mdfe.CTes = QueryCTes.Where(c => c.IdMDFe == idMDFe).OrderBy(c => c.IdCTe).ToList();
            // When no produto predominante row exists, an empty DTO is assigned instead of null,
            // so callers can read its properties without a null check. If several rows exist,
            // whichever FirstOrDefault returns without any ordering is used.
            mdfe.InfoProdutoPredominante = QueryProdutosPredominantes.FirstOrDefault(p => p.IdMDFe == idMDFe) ?? new MDFeDTO.ProdutoPredominante();
            // All units for the MDF-e are fetched in one query and grouped in memory by
            // IdNotaFiscal, instead of one query per nota. For example, units belonging to notas
            // 7, 7 and 9 give a lookup with two keys: key 7 holds two units and key 9 holds one.
            var unidades = QueryUnidadesDeTransporte.Where(u => u.IdMdfe == idMDFe).ToLookup(u => u.IdNotaFiscal);
            foreach (var nota in mdfe.NotasFiscais)
            {
                // Indexing a lookup with a key it lacks yields an empty sequence, so a nota
                // without units gets an empty list rather than null or an exception. The match
                // relies on nota.Id equalling the unit's IdNotaFiscal.
                nota.UnidadesDeTransporte = unidades[nota.Id].ToList();
            }

            return mdfe;
        }
    }
}

/*
 * Moves MDFe header rows and their child rows between LINQ to SQL tables on the inherited Db
 * context and the MDFeBO object graph. On the read side, each Query property projects one table
 * into business objects as an IQueryable. ConsultaMDFe and ListaMDFes filter those queries, then
 * attach Condutor, Veiculo, NotaFiscal, ProdutoPredominante and per-note UnidadeDeTransporte
 * objects to each header. On the write side, SalvaMDFe runs one private save per table, and each
 * save reconciles the BO collection with the rows already stored. Nothing here calls
 * SubmitChanges: inserts and deletes are only queued on Db, so they reach the database only when
 * the context is submitted afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using Domain.Vendas;
using Domain.entity;
using DataAccess.Entity;
using Domain.interfaces;

namespace DataAccess.Repository
{
    /// <summary>
    /// Every member reads or writes through the same Db instance. Entities loaded by the save
    /// methods are therefore tracked by that context, and assigning to their properties is enough
    /// to have them updated on the next submit.
    /// </summary>
    public class MDFeRepository : RepositoryBase, IMDFeRepository
    {
        /// <summary>
        /// Projects every MDFeEntity column into an MDFeBO. Because the result stays an IQueryable,
        /// a later Where or FirstOrDefault is translated into SQL rather than filtering in memory.
        /// The insurance columns are folded into one nested InfoSeguro object, which is null
        /// whenever IsPossuiSeguro is false. In that case the stored insurance columns are ignored
        /// even if they hold values. When insurance is present, a null TipoDeResponsavelSeguro
        /// reads back as 1.
        /// </summary>
        public IQueryable<MDFeBO> QueryMDFes {
            get { 
                return Db.GetTable<MDFeEntity>().Select(mdfe => new MDFeBO {
 Ambiente = mdfe.Ambiente
,ArquivoXml=mdfe.ArquivoXml
,ChaveDeAcesso=mdfe.ChaveDeAcesso
,Ciot=mdfe.Ciot
,CnpjContratante=mdfe.CnpjContratante
,CnpjResponsavelCiot=mdfe.CnpjResponsavelCiot
,CodigoAgendamentoPorto=mdfe.CodigoAgendamentoPorto
,CodigoDaUFDoEmitente=mdfe.CodigoDaUFDoEmitente
,CodigoDoManifesto=mdfe.CodigoDoManifesto
,CodigoDoMunicipioInicio=mdfe.CodigoDoMunicipioInicio
,CpfContratante=mdfe.CpfContratante
,CpfResponsavelCiot=mdfe.CpfResponsavelCiot
,DataDeEmissao=mdfe.DataDeEmissao
,DigitoVerificadorDoManifesto=mdfe.DigitoVerificadorDoManifesto
,Id=mdfe.Id
,IdEmpresa=mdfe.IdEmpresa
,IdInscricaoEstadual=mdfe.IdInscricaoEstadual
,InfoAdicionaisFisco=mdfe.InfoAdicionaisFisco
,InfoComplementaresContribuinte=mdfe.InfoComplementaresContribuinte
,IsTransportadorTerceirizado=mdfe.IsTransportadorTerceirizado
,Modal=mdfe.Modal
,ModeloDoManifesto=mdfe.ModeloDoManifesto
,NomeDoMunicipioInicio=mdfe.NomeDoMunicipioInicio
,NumeroDoManifesto=mdfe.NumeroDoManifesto
,NumeroProtocoloAutorizacao=mdfe.NumeroProtocoloAutorizacao
,NumeroReciboSefaz=mdfe.NumeroReciboSefaz
,ProcessoDeEmissao=mdfe.ProcessoDeEmissao
,SerieDoManifesto=mdfe.SerieDoManifesto
,SiglaDaUFFim=mdfe.SiglaDaUFFim
,SiglaDaUFInicio=mdfe.SiglaDaUFInicio
,SiglasDasUFsDoPercurso=mdfe.SiglasDasUFsDoPercurso
,SituacaoMDFe=mdfe.SituacaoMDFe
,TimeStamp=mdfe.TimeStamp
,TipoDeEmissao=mdfe.TipoDeEmissao
,TipoDoEmitente=mdfe.TipoDoEmitente
,TipoDoTransportador=mdfe.TipoDoTransportador
,VersaoDoProcessoDeEmissao=mdfe.VersaoDoProcessoDeEmissao
,VersaoModal = mdfe.VersaoModal
,InfoSeguro = !mdfe.IsPossuiSeguro ? null : new MDFeBO.Seguro {
Averbacoes = mdfe.AverbacoesDoSeguro,
InfoResponsavel = new MDFeBO.ResponsavelSeguro {
Cnpj = mdfe.CnpjResponsavelSeguro,
Cpf = mdfe.CpfResponsavelSeguro,
TipoDeResponsavel = mdfe.TipoDeResponsavelSeguro ?? 1
},
InfoSeguradora = new MDFeBO.Seguradora {
Cnpj = mdfe.CnpjSeguradora,
IdSeguradora = mdfe.IdSeguradora,
Nome = mdfe.NomeSeguradora
},
NumeroDaApolice = mdfe.NumeroDaApolice
}

})
                ;
            }
        }

        /// <summary>
        /// Straight column-to-property projection of the notes table. Each row carries IdMDFe,
        /// which ConsultaMDFe and ListaMDFes use to group notes under their manifest.
        /// </summary>
        public IQueryable<MDFeBO.NotaFiscal> QueryNotasFiscais {
            get { 
                return Db.GetTable<NotaFiscalDeMDFeEntity>().Select(nota => new MDFeBO.NotaFiscal {
 CepCarregamento = nota.CepCarregamento
,CepDescarregamento=nota.CepDescarregamento
,ChaveDeAcesso=nota.ChaveDeAcesso
,CodigoDoMunicipioDescarga=nota.CodigoDoMunicipioDescarga
,DataDeEmissao=nota.DataDeEmissao
,DescricaoProdutoPredominante=nota.DescricaoProdutoPredominante
,GtinProdutoPredominante=nota.GtinProdutoPredominante
,Id=nota.Id
,IdMDFe=nota.IdMDFe
,IdNotaFiscalDeEntrada=nota.IdNotaFiscalDeEntrada
,IdNotaFiscalDeSaida=nota.IdNotaFiscalDeSaida
,NcmProdutoPredominante=nota.NcmProdutoPredominante
,NomeDoMunicipioDescarga=nota.NomeDoMunicipioDescarga
,NumeroNotaFiscal=nota.NumeroNotaFiscal
,Quantidade=nota.Quantidade
,QuantidadeProdutoPredominante=nota.QuantidadeProdutoPredominante
,SerieNotaFiscal=nota.SerieNotaFiscal
,TimeStamp=nota.TimeStamp
,Valor=nota.Valor

})
                ;
            }
        }

        /// <summary>
        /// Id and IdCTe are both filled from the entity's Id. salvaCTes relies on IdCTe to find the
        /// CTe row, so the two values are equal for anything read through this query.
        /// </summary>
        public IQueryable<MDFeBO.CTe> QueryCTes {
            get { 
                return Db.GetTable<CTeEntity>().Select(cte => new MDFeBO.CTe {
 Id=cte.Id
,IdCTe=cte.Id
,IdMDFe=cte.IdMDFe
,TimeStamp=cte.TimeStamp

})
                ;
            }
        }

        /// <summary>
        /// The unit table has no IdMDFe column of its own, so units are inner-joined to their note
        /// on nota.Id = unidade.IdNotaFiscal to pick up the note's IdMDFe. A unit whose
        /// IdNotaFiscal matches no note row is left out of the result.
        /// </summary>
        public IQueryable<MDFeBO.UnidadeDeTransporte> QueryUnidadesDeTransporte {
            get { 
                var notas = Db.GetTable<NotaFiscalDeMDFeEntity>();
                // Typing the key selectors as Expression rather than Func makes the call below
                // bind to Queryable.Join, so the join runs in SQL instead of pulling both tables
                // into memory.
                Expression<Func<NotaFiscalDeMDFeEntity,int>> keyNota = nota => nota.Id;
                var unidadesDeTransporte = Db.GetTable<UnidadeDeTransporteDeNotaFiscalDeMDFeEntity>();
                Expression<Func<UnidadeDeTransporteDeNotaFiscalDeMDFeEntity,int>> keyUnidadeDeTransporte = unidade => unidade.IdNotaFiscal;
                return notas.Join(unidadesDeTransporte, keyNota, keyUnidadeDeTransporte, (nota, unidade) => new MDFeBO.UnidadeDeTransporte {
 Id = unidade.Id
,IdMdfe = nota.IdMDFe
,IdNotaFiscal = unidade.IdNotaFiscal
,IdentificacaoDaUnidade = unidade.IdentificacaoDaUnidade
,QuantidadeRateada = unidade.QuantidadeRateada
,TimeStamp = unidade.TimeStamp
,TipoDeUnidade = unidade.TipoDeUnidade

});
            }
        }

        /// <summary>
        /// Projects the link rows between a manifest and a Condutor. IdCondutor is the referenced
        /// driver record, while Id is the link row's own key.
        /// </summary>
        public IQueryable<MDFeBO.Condutor> QueryCondutores {
            get { 
                return Db.GetTable<CondutorDeMDFeEntity>().Select(condutor => new MDFeBO.Condutor {
 Id=condutor.Id
,IdCondutor=condutor.IdCondutor
,IdMDFe=condutor.IdMDFe
,TimeStamp=condutor.TimeStamp

})
                ;
            }
        }

        /// <summary>
        /// Projects vehicle link rows. IdVeiculo and IdProprietario are copied as stored.
        /// </summary>
        public IQueryable<MDFeBO.Veiculo> QueryVeiculos {
            get { 
                return Db.GetTable<VeiculoDeMDFeEntity>().Select(veiculo => new MDFeBO.Veiculo {
 Id=veiculo.Id
,IdMDFe=veiculo.IdMDFe
,IdProprietario=veiculo.IdProprietario
,IdVeiculo=veiculo.IdVeiculo
,TimeStamp=veiculo.TimeStamp

})
                ;
            }
        }

        /// <summary>
        /// No Id is projected, so a ProdutoPredominante is identified only by its IdMDFe.
        /// salvaProdutoPredominante therefore matches on IdMDFe alone.
        /// </summary>
        public IQueryable<MDFeBO.ProdutoPredominante> QueryProdutosPredominantes {
            get { 
                return Db.GetTable<ProdutoPredominanteDeMDFeEntity>().Select(produto => new MDFeBO.ProdutoPredominante {
 CepCarregamento = produto.CepCarregamento,
CepDescarregamento = produto.CepDescarregamento,
Descricao = produto.Descricao,
Gtin = produto.Gtin,
IdMDFe = produto.IdMDFe,
Ncm = produto.Ncm,
TipoDeCarga = produto.TipoDeCarga

})
                ;
            }
        }

        /// <summary>
        /// Loads one manifest with all of its children, or returns null when no header has that Id.
        /// The header and each child table are separate queries, so a call makes six round trips to
        /// the database. Condutores, veículos and notas are attached ordered by Id, which gives a
        /// stable order between calls.
        /// </summary>
        public MDFeBO ConsultaMDFe(int idMDFe)
        {
            var mdfe = QueryMDFes
                .FirstOrDefault(m => m.Id == idMDFe);
            if (mdfe == null) {
                return null;
            }
mdfe.AdicionaCondutores(
                QueryCondutores
                    .Where(n => (n.IdMDFe == idMDFe))
                    .OrderBy(n => (n.Id)));
mdfe.AdicionaVeiculos(
                QueryVeiculos
                    .Where(n => (n.IdMDFe == idMDFe))
                    .OrderBy(n => (n.Id)));
mdfe.AdicionaNotasFiscais(
                QueryNotasFiscais
                    .Where(n => (n.IdMDFe == idMDFe))
                    .OrderBy(n => (n.Id)));
// FirstOrDefault keeps at most one product per manifest. When none exists, null is passed on.
mdfe.AdicionaProdutoPredominante(QueryProdutosPredominantes
                .FirstOrDefault(p => p.IdMDFe == idMDFe));
// Units are grouped by IdNotaFiscal rather than by manifest so they can be handed to their own
// note in the loop below. A lookup returns an empty sequence for a note with no units, never a
// missing-key error.
var unidades = QueryUnidadesDeTransporte
                .Where(u => u.IdMdfe == idMDFe)
                .ToLookup(u => u.IdNotaFiscal);
            // This walks mdfe.NotasFiscais, so it relies on AdicionaNotasFiscais above having
            // already filled that collection.
            foreach(var nf in mdfe.NotasFiscais) {
                nf.AdicionaUnidadesDeTransporte(unidades[nf.Id].ToList());
            }


            return mdfe;
        }

        /// <summary>
        /// Batch version of ConsultaMDFe. It runs one query per table for all requested ids, then
        /// stitches the results together in memory. idsMDFes.Contains becomes a SQL IN list, and
        /// the sequence is enumerated once per query. Requested ids with no header row are simply
        /// absent from the result.
        /// </summary>
        public List<MDFeBO> ListaMDFes(IEnumerable<int> idsMDFes)
        {
            List<MDFeBO> mdfes = QueryMDFes.Where(m => idsMDFes.Contains(m.Id))
                .ToList();
            // With no headers found, returning here skips the five child queries. The caller gets
            // the empty list.
            if (!mdfes.Any()) {
                return mdfes;
            }

            // Each lookup is keyed by IdMDFe, except unidades, which is keyed by IdNotaFiscal.
            // Indexing a lookup with an id that has no rows yields an empty sequence, so a
            // manifest without condutores or veículos gets an empty collection.
            ILookup<int, MDFeBO.Condutor> cpf = QueryCondutores
                .Where(c => idsMDFes.Contains(c.IdMDFe))
                .ToLookup(c => c.IdMDFe);
            ILookup<int, MDFeBO.Veiculo> veiculos = QueryVeiculos
                .Where(v => idsMDFes.Contains(v.IdMDFe))
                .ToLookup(v => v.IdMDFe);
            ILookup<int, MDFeBO.NotaFiscal> nf = QueryNotasFiscais
                .Where(n => idsMDFes.Contains(n.IdMDFe))
                .ToLookup(n => n.IdMDFe);
            ILookup<int, MDFeBO.ProdutoPredominante> produto = QueryProdutosPredominantes
                .Where(p => idsMDFes.Contains(p.IdMDFe))
                .ToLookup(p => p.IdMDFe);
            // Unit ids are note ids, and every note belongs to exactly one IdMDFe. One lookup
            // therefore serves all manifests without mixing units between them.
            ILookup<int, MDFeBO.UnidadeDeTransporte> unidades = QueryUnidadesDeTransporte
                .Where(u => idsMDFes.Contains(u.IdMdfe))
                .ToLookup(u => u.IdNotaFiscal);
            foreach (var mdfe in mdfes) {
                mdfe.AdicionaCondutores(
                    cpf[mdfe.Id]
                        .OrderBy(c => c.Id));
                mdfe.AdicionaVeiculos(
                    veiculos[mdfe.Id]
                        .OrderBy(c => c.Id));
                mdfe.AdicionaNotasFiscais(
                    nf[mdfe.Id]
                        .OrderBy(c => c.Id));
                // Unlike ConsultaMDFe, the product is assigned straight to InfoProdutoPredominante
                // here. It is null when the manifest has none.
                mdfe.InfoProdutoPredominante = produto[mdfe.Id].FirstOrDefault();
                foreach (var nota in mdfe.NotasFiscais) {
                    nota.AdicionaUnidadesDeTransporte(unidades[nota.Id]);
                }
            }
            return mdfes;
        }

        /// <summary>
        /// Returns the highest NumeroDoManifesto stored for one IdInscricaoEstadual. The conversion
        /// to int makes the comparison numeric: for stored values "7", "15" and "102" the result is
        /// 102, whereas a text maximum would give "7".
        /// </summary>
        public int ConsultaNumeroDoUltimoManifesto(int idInscricaoEstadual)
        {
            try {
                return Db.GetTable<MDFeEntity>()
                    .Where(m => m.IdInscricaoEstadual == idInscricaoEstadual)
                    .Select(m => Convert.ToInt32(m.NumeroDoManifesto))
                    .Max();
            } catch (Exception) {
                return 0;
            }
        }

        /// <summary>
        /// The header is saved first and the child tables after it. Units come after notes because
        /// salvaUnidadesDeTransporte walks the same NotasFiscais and deletes units whose notes are
        /// no longer in the BO. When the header is new, mdfe.Id is still 0 during every step below.
        /// The child rows queued here are therefore written with IdMDFe 0 at this point, and each
        /// lookup of existing children by mdfe.Id matches rows stored with IdMDFe 0.
        /// </summary>
        public void SalvaMDFe(MDFeBO mdfe)
        {
            salvaMDFe(mdfe);
            salvaNotasFiscais(mdfe);
            salvaCTes(mdfe);
            salvaUnidadesDeTransporte(mdfe);
            salvaCondutores(mdfe);
            salvaVeiculos(mdfe);
            salvaProdutoPredominante(mdfe);
        }

        /// <summary>
        /// Queues deletion of the header row only. No child table is touched here. A missing Id
        /// throws before anything is queued.
        /// </summary>
        public void ExcluiMDFe(int idMDFe)
        {
            var tabelaMdfe = Db.GetTable<MDFeEntity>();
            var mdfe = tabelaMdfe.Cast<MDFeEntity>()
                .Where(m => m.Id == idMDFe)
                .FirstOrDefault();
            if (mdfe == null)
                throw new Exception("MDFe não encontrado!");
            tabelaMdfe.DeleteOnSubmit(mdfe);
        }

        /// <summary>
        /// Id 0 means a new header: a fresh entity is filled and queued for insert. Any other Id
        /// must already exist, or an exception is thrown. Both branches copy the same field list.
        /// Insurance is flattened back into columns: with InfoSeguro null, IsPossuiSeguro becomes
        /// false and every insurance column is set to null. This mirrors how QueryMDFes rebuilds
        /// InfoSeguro.
        /// </summary>
        private void salvaMDFe(MDFeBO mdfe)
        {
            var tabelaMdfe = Db.GetTable<MDFeEntity>();
            if (mdfe.Id == 0)
            {
                MDFeEntity entity = new MDFeEntity();
            entity.Ambiente = mdfe.Ambiente;
            entity.ArquivoXml = mdfe.ArquivoXml;
            entity.ChaveDeAcesso = mdfe.ChaveDeAcesso;
            entity.Ciot = mdfe.Ciot;
            entity.CnpjContratante = mdfe.CnpjContratante;
            entity.CnpjResponsavelCiot = mdfe.CnpjResponsavelCiot;
            entity.CodigoAgendamentoPorto = mdfe.CodigoAgendamentoPorto;
            entity.CodigoDaUFDoEmitente = mdfe.CodigoDaUFDoEmitente;
            entity.CodigoDoManifesto = mdfe.CodigoDoManifesto;
            entity.CodigoDoMunicipioInicio = mdfe.CodigoDoMunicipioInicio;
            entity.CpfContratante = mdfe.CpfContratante;
            entity.CpfResponsavelCiot = mdfe.CpfResponsavelCiot;
            entity.DataDeEmissao = mdfe.DataDeEmissao;
            entity.DigitoVerificadorDoManifesto = mdfe.DigitoVerificadorDoManifesto;
            entity.IdEmpresa = mdfe.IdEmpresa;
            entity.IdInscricaoEstadual = mdfe.IdInscricaoEstadual;
            entity.InfoAdicionaisFisco = mdfe.InfoAdicionaisFisco;
            entity.InfoComplementaresContribuinte = mdfe.InfoComplementaresContribuinte;
            entity.IsTransportadorTerceirizado = mdfe.IsTransportadorTerceirizado;
            entity.Modal = mdfe.Modal;
            entity.ModeloDoManifesto = mdfe.ModeloDoManifesto;
            entity.NomeDoMunicipioInicio = mdfe.NomeDoMunicipioInicio;
            entity.NumeroDoManifesto = mdfe.NumeroDoManifesto;
            entity.NumeroProtocoloAutorizacao = mdfe.NumeroProtocoloAutorizacao;
            entity.NumeroReciboSefaz = mdfe.NumeroReciboSefaz;
            entity.ProcessoDeEmissao = mdfe.ProcessoDeEmissao;
            entity.SerieDoManifesto = mdfe.SerieDoManifesto;
            entity.SiglaDaUFFim = mdfe.SiglaDaUFFim;
            entity.SiglaDaUFInicio = mdfe.SiglaDaUFInicio;
            entity.SiglasDasUFsDoPercurso = mdfe.SiglasDasUFsDoPercurso;
            entity.SituacaoMDFe = mdfe.SituacaoMDFe;
            entity.TipoDeEmissao = mdfe.TipoDeEmissao;
            entity.TipoDoEmitente = mdfe.TipoDoEmitente;
            entity.TipoDoTransportador = mdfe.TipoDoTransportador;
            entity.VersaoDoProcessoDeEmissao = mdfe.VersaoDoProcessoDeEmissao;
            entity.VersaoModal = mdfe.VersaoModal;
            entity.IsPossuiSeguro = mdfe.InfoSeguro != null;
            entity.TipoDeResponsavelSeguro = mdfe.InfoSeguro?.InfoResponsavel?.TipoDeResponsavel;
            entity.CnpjResponsavelSeguro = mdfe.InfoSeguro?.InfoResponsavel?.Cnpj;
            entity.CpfResponsavelSeguro = mdfe.InfoSeguro?.InfoResponsavel?.Cpf;
            entity.IdSeguradora = mdfe.InfoSeguro?.InfoSeguradora?.IdSeguradora;
            entity.CnpjSeguradora = mdfe.InfoSeguro?.InfoSeguradora?.Cnpj;
            entity.NomeSeguradora = mdfe.InfoSeguro?.InfoSeguradora?.Nome;
            entity.NumeroDaApolice = mdfe.InfoSeguro?.NumeroDaApolice;
            entity.AverbacoesDoSeguro = mdfe.InfoSeguro?.Averbacoes;
                Copia(mdfe.TimeStamp, entity.TimeStamp);
                // Subscribes the BO's EntityChanged handler to the entity's PropertyChanged event,
                // so property changes the entity raises after this point, such as during submit,
                // are passed to the BO.
                entity.PropertyChanged += mdfe.EntityChanged;
                tabelaMdfe.InsertOnSubmit(entity);
            }
            else
            {
                // Cast on a Table of the same type adds nothing. The query simply loads the
                // tracked row with this Id.
                var entity = tabelaMdfe
                    .Cast<MDFeEntity>()
                    .Where(m => m.Id == mdfe.Id)
                    .FirstOrDefault();
                if (entity == null)
                    throw new Exception("MDFe não encontrado!");
            entity.Ambiente = mdfe.Ambiente;
            entity.ArquivoXml = mdfe.ArquivoXml;
            entity.ChaveDeAcesso = mdfe.ChaveDeAcesso;
            entity.Ciot = mdfe.Ciot;
            entity.CnpjContratante = mdfe.CnpjContratante;
            entity.CnpjResponsavelCiot = mdfe.CnpjResponsavelCiot;
            entity.CodigoAgendamentoPorto = mdfe.CodigoAgendamentoPorto;
            entity.CodigoDaUFDoEmitente = mdfe.CodigoDaUFDoEmitente;
            entity.CodigoDoManifesto = mdfe.CodigoDoManifesto;
            entity.CodigoDoMunicipioInicio = mdfe.CodigoDoMunicipioInicio;
            entity.CpfContratante = mdfe.CpfContratante;
            entity.CpfResponsavelCiot = mdfe.CpfResponsavelCiot;
            entity.DataDeEmissao = mdfe.DataDeEmissao;
            entity.DigitoVerificadorDoManifesto = mdfe.DigitoVerificadorDoManifesto;
            entity.IdEmpresa = mdfe.IdEmpresa;
            entity.IdInscricaoEstadual = mdfe.IdInscricaoEstadual;
            entity.InfoAdicionaisFisco = mdfe.InfoAdicionaisFisco;
            entity.InfoComplementaresContribuinte = mdfe.InfoComplementaresContribuinte;
            entity.IsTransportadorTerceirizado = mdfe.IsTransportadorTerceirizado;
            entity.Modal = mdfe.Modal;
            entity.ModeloDoManifesto = mdfe.ModeloDoManifesto;
            entity.NomeDoMunicipioInicio = mdfe.NomeDoMunicipioInicio;
            entity.NumeroDoManifesto = mdfe.NumeroDoManifesto;
            entity.NumeroProtocoloAutorizacao = mdfe.NumeroProtocoloAutorizacao;
            entity.NumeroReciboSefaz = mdfe.NumeroReciboSefaz;
            entity.ProcessoDeEmissao = mdfe.ProcessoDeEmissao;
            entity.SerieDoManifesto = mdfe.SerieDoManifesto;
            entity.SiglaDaUFFim = mdfe.SiglaDaUFFim;
            entity.SiglaDaUFInicio = mdfe.SiglaDaUFInicio;
            entity.SiglasDasUFsDoPercurso = mdfe.SiglasDasUFsDoPercurso;
            entity.SituacaoMDFe = mdfe.SituacaoMDFe;
            entity.TipoDeEmissao = mdfe.TipoDeEmissao;
            entity.TipoDoEmitente = mdfe.TipoDoEmitente;
            entity.TipoDoTransportador = mdfe.TipoDoTransportador;
            entity.VersaoDoProcessoDeEmissao = mdfe.VersaoDoProcessoDeEmissao;
            entity.VersaoModal = mdfe.VersaoModal;
            entity.IsPossuiSeguro = mdfe.InfoSeguro != null;
            entity.TipoDeResponsavelSeguro = mdfe.InfoSeguro?.InfoResponsavel?.TipoDeResponsavel;
            entity.CnpjResponsavelSeguro = mdfe.InfoSeguro?.InfoResponsavel?.Cnpj;
            entity.CpfResponsavelSeguro = mdfe.InfoSeguro?.InfoResponsavel?.Cpf;
            entity.IdSeguradora = mdfe.InfoSeguro?.InfoSeguradora?.IdSeguradora;
            entity.CnpjSeguradora = mdfe.InfoSeguro?.InfoSeguradora?.Cnpj;
            entity.NomeSeguradora = mdfe.InfoSeguro?.InfoSeguradora?.Nome;
            entity.NumeroDaApolice = mdfe.InfoSeguro?.NumeroDaApolice;
            entity.AverbacoesDoSeguro = mdfe.InfoSeguro?.Averbacoes;
                Copia(mdfe.TimeStamp, entity.TimeStamp);
                // Each call adds another subscription. Saving the same BO twice with one context
                // attaches EntityChanged twice to the same tracked entity.
                entity.PropertyChanged += mdfe.EntityChanged;
            }
        }

        /// <summary>
        /// Reconciles stored notes with mdfe.NotasFiscais. Example: the database holds notes 10, 11
        /// and 12, and the BO has 11 plus a new note with Id 0. Note 11 is updated, the new note is
        /// inserted, and 10 and 12 are left in the dictionary and deleted at the end. A nonzero Id
        /// not stored under this manifest throws. That includes the second occurrence of a
        /// duplicated Id, because the first occurrence removed it from the dictionary.
        /// </summary>
        private void salvaNotasFiscais(MDFeBO mdfe)
        {
            var tabelaDeNotasFiscais = Db.GetTable<NotaFiscalDeMDFeEntity>();
            // Only rows of this manifest are loaded, so a note Id from another manifest is
            // reported as not found instead of being moved.
            Dictionary<int, NotaFiscalDeMDFeEntity> tabelaPorId = tabelaDeNotasFiscais
                .Where(n => n.IdMDFe == mdfe.Id)
                .ToDictionary(n => n.Id);

            foreach(var nota in mdfe.NotasFiscais) {
                if (nota.Id == 0) {
                    NotaFiscalDeMDFeEntity entity = new NotaFiscalDeMDFeEntity();
                    entity.IdMDFe = mdfe.Id;
                    entity.CepCarregamento = nota.CepCarregamento;
                    entity.CepDescarregamento = nota.CepDescarregamento;
                    entity.ChaveDeAcesso = nota.ChaveDeAcesso;
                    entity.CodigoDoMunicipioDescarga = nota.CodigoDoMunicipioDescarga;
                    entity.NomeDoMunicipioDescarga = nota.NomeDoMunicipioDescarga;
                    entity.DataDeEmissao = nota.DataDeEmissao;
                    entity.DescricaoProdutoPredominante = nota.DescricaoProdutoPredominante;
                    entity.GtinProdutoPredominante = nota.GtinProdutoPredominante;
                    entity.IdNotaFiscalDeEntrada = nota.IdNotaFiscalDeEntrada;
                    entity.IdNotaFiscalDeSaida = nota.IdNotaFiscalDeSaida;
                    entity.NcmProdutoPredominante = nota.NcmProdutoPredominante;
                    entity.NumeroNotaFiscal = nota.NumeroNotaFiscal;
                    entity.Quantidade = nota.Quantidade;
                    entity.QuantidadeProdutoPredominante = nota.QuantidadeProdutoPredominante;
                    entity.SerieNotaFiscal = nota.SerieNotaFiscal;
                    entity.Valor = nota.Valor;
                    // The handlers are linked in both directions: entity changes reach the BO's
                    // EntityChanged, and BO changes reach the entity's BOChanged.
                    entity.PropertyChanged += nota.EntityChanged;
                    nota.PropertyChanged += entity.BOChanged;
                    tabelaDeNotasFiscais.InsertOnSubmit(entity);
                    continue;
                }
                if (!tabelaPorId.ContainsKey(nota.Id)) {
                    throw new Exception($"Nota fiscal {nota.Id} não encontrada no MDFe!");
                }
                NotaFiscalDeMDFeEntity entity2 = tabelaPorId[nota.Id];
                // Removing the matched Id is what leaves only the unmatched rows for deletion
                // after the loop.
                tabelaPorId.Remove(nota.Id);
                entity2.IdMDFe = mdfe.Id;
                entity2.CepCarregamento = nota.CepCarregamento;
                entity2.CepDescarregamento = nota.CepDescarregamento;
                entity2.ChaveDeAcesso = nota.ChaveDeAcesso;
                entity2.CodigoDoMunicipioDescarga = nota.CodigoDoMunicipioDescarga;
                entity2.NomeDoMunicipioDescarga = nota.NomeDoMunicipioDescarga;
                entity2.DataDeEmissao = nota.DataDeEmissao;
                entity2.DescricaoProdutoPredominante = nota.DescricaoProdutoPredominante;
                entity2.GtinProdutoPredominante = nota.GtinProdutoPredominante;
                entity2.IdNotaFiscalDeEntrada = nota.IdNotaFiscalDeEntrada;
                entity2.IdNotaFiscalDeSaida = nota.IdNotaFiscalDeSaida;
                entity2.NcmProdutoPredominante = nota.NcmProdutoPredominante;
                entity2.NumeroNotaFiscal = nota.NumeroNotaFiscal;
                entity2.Quantidade = nota.Quantidade;
                entity2.QuantidadeProdutoPredominante = nota.QuantidadeProdutoPredominante;
                entity2.SerieNotaFiscal = nota.SerieNotaFiscal;
                entity2.Valor = nota.Valor;
                entity2.PropertyChanged += nota.EntityChanged;
                nota.PropertyChanged += entity2.BOChanged;
            }
            // Rows still in the dictionary were not present in the BO and are queued for deletion.
            if (tabelaPorId.Any()) {
                tabelaDeNotasFiscais.DeleteAllOnSubmit(tabelaPorId.Values);
            }
        }

        /// <summary>
        /// CTe rows are not owned by the manifest; they are existing rows linked through a nullable
        /// IdMDFe. A CTe already linked is left as is. Any other is searched in the whole table by
        /// IdCTe and relinked, or an exception is thrown if it does not exist. CTes no longer in
        /// the BO are unlinked by setting IdMDFe to null rather than deleted.
        /// </summary>
        private void salvaCTes(MDFeBO mdfe)
        {
            var tabelaDeCtes = Db.GetTable<CTeEntity>();
            Dictionary<int, CTeEntity> tabelaPorId = tabelaDeCtes.Where(c => c.IdMDFe == mdfe.Id)
                .ToDictionary(n => n.Id);

            foreach(MDFeBO.CTe cte in mdfe.CTes) {
                if (tabelaPorId.ContainsKey(cte.IdCTe))
                {
                    tabelaPorId.Remove(cte.IdCTe);
                    continue;
                }

                // This is one query per newly linked CTe. A CTe currently attached to another
                // manifest is moved to this one.
                var cteEntity = tabelaDeCtes.Cast<CTeEntity>().Where(c => c.Id == cte.IdCTe).FirstOrDefault();
                if (cteEntity == null)
                {
                    throw new Exception($"CTe {cte.IdCTe} não encontrado!");
                }
                cteEntity.IdMDFe = mdfe.Id;
                // Only newly linked CTes subscribe MDFeChanged to the manifest. CTes that were
                // already linked get no subscription in this call.
                mdfe.PropertyChanged += cteEntity.MDFeChanged;
            }

            foreach (var cte in tabelaPorId.Values)
            {
                cte.IdMDFe = null;
            }
        }

        /// <summary>
        /// Existing units are found by joining through this manifest's notes, so the dictionary
        /// covers the units of every note. This also includes units of notes that salvaNotasFiscais
        /// has just queued for deletion. Those units are absent from the BO, stay in the
        /// dictionary, and are deleted here as well. When the header is new, mdfe.Id is 0 and the
        /// join only matches units whose note is stored with IdMDFe 0.
        /// </summary>
        private void salvaUnidadesDeTransporte(MDFeBO mdfe)
        {
            var tabelaDeUnidades = Db.GetTable<UnidadeDeTransporteDeNotaFiscalDeMDFeEntity>();
            var tabelaDeNotaFiscalDeMDFe = Db.GetTable<NotaFiscalDeMDFeEntity>();
            var unidadesDeTransporteDoMDFe = from nota in tabelaDeNotaFiscalDeMDFe
                                             join unidadeDeTransporte in tabelaDeUnidades on nota.Id equals unidadeDeTransporte.IdNotaFiscal
                                             where nota.IdMDFe == mdfe.Id
                                             select unidadeDeTransporte;
            // ToDictionary runs the join immediately. The query sees the stored state, not the
            // inserts and deletes queued earlier in SalvaMDFe.
            Dictionary<int, UnidadeDeTransporteDeNotaFiscalDeMDFeEntity> tabelaPorId = unidadesDeTransporteDoMDFe
                .ToDictionary(u => u.Id);

            foreach (var notaDoMDFe in mdfe.NotasFiscais)
            {
                foreach (MDFeBO.UnidadeDeTransporte unidade in notaDoMDFe.UnidadesDeTransporte)
                {
                    // New units go through Copia, which takes IdNotaFiscal from the BO. The note
                    // link is therefore whatever the BO holds at this moment.
                    if (unidade.Id == 0) {
                        var entity = new UnidadeDeTransporteDeNotaFiscalDeMDFeEntity();
                        Copia(unidade, entity);
                        entity.PropertyChanged += unidade.EntityChanged;
                        unidade.PropertyChanged += entity.BOChanged;
                        tabelaDeUnidades.InsertOnSubmit(entity);
                    } else {
                        // Because all units of the manifest share one dictionary, a unit whose BO
                        // now sits under a different note of the same manifest is still found.
                        // Copia then rewrites its IdNotaFiscal.
                        if (!tabelaPorId.ContainsKey(unidade.Id)) {
                            throw new Exception($"Unidade de transporte {unidade.Id} não encontrada no MDFe!");
                        }
                        UnidadeDeTransporteDeNotaFiscalDeMDFeEntity entity2 = tabelaPorId[unidade.Id];
                        tabelaPorId.Remove(unidade.Id);
                        Copia(unidade, entity2);
                        entity2.PropertyChanged += unidade.EntityChanged;
                        unidade.PropertyChanged += entity2.BOChanged;
                    }
                }
            }
            if (tabelaPorId.Any())
            {
                tabelaDeUnidades.DeleteAllOnSubmit(tabelaPorId.Values);
            }
        }

        /// <summary>
        /// Same reconcile pattern as salvaNotasFiscais: Id 0 is inserted, a stored Id is updated
        /// and removed from the dictionary, an unknown Id throws, and leftovers are deleted. Only
        /// IdMDFe and IdCondutor are written.
        /// </summary>
        private void salvaCondutores(MDFeBO mdfe)
        {
            var tabelaDeCondutores = Db.GetTable<CondutorDeMDFeEntity>();
            Dictionary<int, CondutorDeMDFeEntity> tabelaPorId = tabelaDeCondutores
                .Where(n => n.IdMDFe == mdfe.Id)
                .ToDictionary(n => n.Id);

            foreach (MDFeBO.Condutor condutor in mdfe.Condutores)
            {
                if (condutor.Id == 0) {
                    CondutorDeMDFeEntity entity = new CondutorDeMDFeEntity();
                    entity.IdMDFe = mdfe.Id;
                    entity.IdCondutor = condutor.IdCondutor;
                    entity.PropertyChanged += condutor.EntityChanged;
                    condutor.PropertyChanged += entity.BOChanged;
                    tabelaDeCondutores.InsertOnSubmit(entity);
                    continue;
                }
                if (!tabelaPorId.ContainsKey(condutor.Id)) {
                    throw new Exception($"Condutor {condutor.Id} não encontrada no MDFe!");
                }
                CondutorDeMDFeEntity entity2 = tabelaPorId[condutor.Id];
                tabelaPorId.Remove(condutor.Id);
                entity2.IdMDFe = mdfe.Id;
                entity2.IdCondutor = condutor.IdCondutor;
                entity2.PropertyChanged += condutor.EntityChanged;
                condutor.PropertyChanged += entity2.BOChanged;
            }
            if (tabelaPorId.Any()) {
                tabelaDeCondutores.DeleteAllOnSubmit(tabelaPorId.Values);
            }
        }

        /// <summary>
        /// Same reconcile pattern as salvaCondutores, writing IdMDFe, IdProprietario and IdVeiculo
        /// for each vehicle link.
        /// </summary>
        private void salvaVeiculos(MDFeBO mdfe)
        {
            var tabelaDeVeiculos = Db.GetTable<VeiculoDeMDFeEntity>();
            Dictionary<int, VeiculoDeMDFeEntity> tabelaPorId = tabelaDeVeiculos
                .Where(n => n.IdMDFe == mdfe.Id)
                .ToDictionary(n => n.Id);

            foreach (MDFeBO.Veiculo veiculo in mdfe.Veiculos)
            {
                if (veiculo.Id == 0) {
                    VeiculoDeMDFeEntity entity = new VeiculoDeMDFeEntity();
                    entity.IdMDFe = mdfe.Id;
                    entity.IdProprietario = veiculo.IdProprietario;
                    entity.IdVeiculo = veiculo.IdVeiculo;
                    entity.PropertyChanged += veiculo.EntityChanged;
                    veiculo.PropertyChanged += entity.BOChanged;
                    tabelaDeVeiculos.InsertOnSubmit(entity);
                    continue;
                }
                if (!tabelaPorId.ContainsKey(veiculo.Id)) {
                    throw new Exception($"Veículo {veiculo.Id} não encontrada no MDFe!");
                }
                VeiculoDeMDFeEntity entity2 = tabelaPorId[veiculo.Id];
                tabelaPorId.Remove(veiculo.Id);
                entity2.IdMDFe = mdfe.Id;
                entity2.IdProprietario = veiculo.IdProprietario;
                entity2.IdVeiculo = veiculo.IdVeiculo;
                entity2.PropertyChanged += veiculo.EntityChanged;
                veiculo.PropertyChanged += entity2.BOChanged;
            }
            if (tabelaPorId.Any()) {
                tabelaDeVeiculos.DeleteAllOnSubmit(tabelaPorId.Values);
            }
        }

        /// <summary>
        /// Handles the four combinations of BO product and stored row. BO null with a stored row:
        /// delete it. BO product with no stored row: insert it. Both present: update the row.
        /// Neither present: nothing happens. Only the first stored row for the manifest is
        /// considered.
        /// </summary>
        private void salvaProdutoPredominante(MDFeBO mdfe)
        {
            Table<ProdutoPredominanteDeMDFeEntity> tabelaDeProdutos = Db.GetTable<ProdutoPredominanteDeMDFeEntity>();
            var entity = tabelaDeProdutos
                .Where(n => n.IdMDFe == mdfe.Id)
                .FirstOrDefault();

            if (mdfe.InfoProdutoPredominante == null && entity != null)
            {
                tabelaDeProdutos.DeleteOnSubmit(entity);
                return;
            }
            if (mdfe.InfoProdutoPredominante != null && entity == null)
            {
                entity = new ProdutoPredominanteDeMDFeEntity();
            entity.CepCarregamento = mdfe.InfoProdutoPredominante.CepCarregamento;
            entity.CepDescarregamento = mdfe.InfoProdutoPredominante.CepDescarregamento;
            entity.Descricao = mdfe.InfoProdutoPredominante.Descricao;
            entity.Gtin = mdfe.InfoProdutoPredominante.Gtin;
            // IdMDFe here is taken from the product's own IdMDFe, whereas the lookup above matched
            // on mdfe.Id.
            entity.IdMDFe = mdfe.InfoProdutoPredominante.IdMDFe;
            entity.Ncm = mdfe.InfoProdutoPredominante.Ncm;
            entity.TipoDeCarga = mdfe.InfoProdutoPredominante.TipoDeCarga;
                entity.PropertyChanged += mdfe.InfoProdutoPredominante.EntityChanged;
                mdfe.InfoProdutoPredominante.PropertyChanged += entity.BOChanged;
                tabelaDeProdutos.InsertOnSubmit(entity);
                return;
            }
            if (mdfe.InfoProdutoPredominante != null && entity != null)
            {
            entity.CepCarregamento = mdfe.InfoProdutoPredominante.CepCarregamento;
            entity.CepDescarregamento = mdfe.InfoProdutoPredominante.CepDescarregamento;
            entity.Descricao = mdfe.InfoProdutoPredominante.Descricao;
            entity.Gtin = mdfe.InfoProdutoPredominante.Gtin;
            entity.IdMDFe = mdfe.InfoProdutoPredominante.IdMDFe;
            entity.Ncm = mdfe.InfoProdutoPredominante.Ncm;
            entity.TipoDeCarga = mdfe.InfoProdutoPredominante.TipoDeCarga;
                entity.PropertyChanged += mdfe.InfoProdutoPredominante.EntityChanged;
                mdfe.InfoProdutoPredominante.PropertyChanged += entity.BOChanged;
            }
        }

        /// <summary>
        /// Copies only the editable unit fields. Id and TimeStamp are never written, so an inserted
        /// entity gets its key from the database and an updated one keeps its stored key.
        /// </summary>
        internal static void Copia(Domain.Vendas.MDFeBO.UnidadeDeTransporte bo, DataAccess.Entity.UnidadeDeTransporteDeNotaFiscalDeMDFeEntity entity)
        {
            entity.IdNotaFiscal = bo.IdNotaFiscal;
            entity.IdentificacaoDaUnidade = bo.IdentificacaoDaUnidade;
            entity.QuantidadeRateada = bo.QuantidadeRateada;
            entity.TipoDeUnidade = bo.TipoDeUnidade;
        }
    }
}

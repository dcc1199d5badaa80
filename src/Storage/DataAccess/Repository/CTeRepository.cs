/*
 * Maps a CTe and its child records between database tables and the CTeBO object graph, reading
 * through composable LINQ projections and writing through queued inserts, updates and deletes.
 * Reads go through one IQueryable projection per table; ConsultaCTe combines them into a single
 * CTeBO with its value components, quantities, NFes, NFs, transport units and duplicates. SalvaCTe
 * writes the graph back in parent-before-child order. Each child collection is synchronised
 * against what the database currently holds: Id 0 means insert, a known Id means update, and rows
 * absent from the object are deleted. None of these methods submits; writes only reach the
 * database when the caller commits the shared Db context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.entity;
using Domain.interfaces;
using Domain.Vendas;
using Domain.Vendas.Validations;
using System.ComponentModel;
using DataAccess.Entity;
using Constants.VO.Vendas;
using Constants.VO;

namespace DataAccess.Repository
{
    /// <summary>
    /// Every query and queued change goes through the Db context inherited from RepositoryBase, so
    /// reads and writes of one call share that context's pending state.
    /// </summary>
    public class CTeRepository : RepositoryBase, ICTeRepository
    {
        /// <summary>
        /// Projects CTe rows into CTeBO without running anything; callers can add Where,
        /// FirstOrDefault or Contains and the whole expression is sent as one query.
        /// </summary>
        public IQueryable<CTeBO> QueryCTes
        {
            get
            {
                return from cte in Db.GetTable<CTeEntity>()
                       select new CTeBO
                       {
                           // Flat columns are regrouped into nested objects: identification fields
                           // go to Identificacao, cargo columns (suffixed DaCarga) to Carga,
                           // invoice columns (suffixed DaFatura) to Cobranca.Fatura. Duplicatas
                           // and Documentos start empty here and are filled only by ConsultaCTe,
                           // so any change to a column must be mirrored in salvaCTe's set.
                           Id = cte.Id,
                           TimeStamp = cte.TimeStamp,
                           Identificacao = new CTeBO.IdentificacaoBO
                           {
                               Ambiente = cte.Ambiente,
                               CodigoDaUFEmitente = cte.CodigoDaUFEmitente,
                               CodigoDoCTe = cte.CodigoDoCTe,
                               CodigoDoMunicipioEnvio = cte.CodigoDoMunicipioEnvio,
                               DataDeEmissao = cte.DataDeEmissao,
                               DetalhesRetirada = cte.DetalhesRetirada,
                               DigitoVerificadorDoCTe = cte.DigitoVerificadorDoCTe,
                               FormaDeEmissao = cte.FormaDeEmissao,
                               FormatoDeImpressao = cte.FormatoDeImpressao,
                               IdCfop = cte.IdCfop,
                               IdNaturezaOperacao = cte.IdNaturezaOperacao,
                               IndicadorIcmsTomador = cte.IndicadorIcmsTomador,
                               IsGlobalizado = cte.IsGlobalizado,
                               IsRetira = cte.IsRetira,
                               Modal = cte.Modal,
                               ModeloDoDocumento = cte.ModeloDoDocumento,
                               NomeDoMunicipioEnvio = cte.NomeDoMunicipioEnvio,
                               NumeroDoCTe = cte.NumeroDoCTe,
                               SerieDoCTe = cte.SerieDoCTe,
                               SiglaDaUFEnvio = cte.SiglaDaUFEnvio,
                               TipoDeCTe = cte.TipoDeCTe,
                               TipoDeServico = cte.TipoDeServico,
                               VersaoDoProcessoDeEmissao = cte.VersaoDoProcessoDeEmissao
                           },
                           AliquotaFcpUFFim = cte.AliquotaFcpUFFim,
                           AliquotaIcms = cte.AliquotaIcms,
                           AliquotaIcmsInter = cte.AliquotaIcmsInter,
                           AliquotaIcmsOutraUF = cte.AliquotaIcmsOutraUF,
                           AliquotaIcmsStRetido = cte.AliquotaIcmsStRetido,
                           AliquotaIcmsUFFim = cte.AliquotaIcmsUFFim,
                           ArquivoXml = cte.ArquivoXml,
                           ChaveDeAcesso = cte.ChaveDeAcesso,
                           Carga = new CTeBO.CargaBO
                           {
                               OutrasCaracteristicas = cte.OutrasCaracteristicasDaCarga,
                               ProdutoPredominante = cte.ProdutoPredominante,
                               ValorTotal = cte.ValorTotalDaCarga,
                               ValorTotalAverbacao = cte.ValorTotalDaCargaAverbacao
                           },
                           Cobranca = new CTeBO.CobrancaBO
                           {
                               Duplicatas = new List<CTeBO.DuplicataBO>(),
                               Fatura = new CTeBO.FaturaBO
                               {
                                   ValorDoDesconto = cte.ValorDoDescontoDaFatura,
                                   ValorLiquido = cte.ValorLiquidoDaFatura,
                                   ValorOriginal = cte.ValorOriginalDaFatura
                               }
                           },
                           CstIcms = cte.CstIcms,
                           Documentos = new CTeBO.DocumentosBO(),
                           IdDestinatario = cte.IdDestinatario,
                           IdEmpresa = cte.IdEmpresa,
                           IdExpedidor = cte.IdExpedidor,
                           IdInscricaoEstadual = cte.IdInscricaoEstadual,
                           IdMunicipioInicio = cte.IdMunicipioInicio,
                           IdMunicipioFim = cte.IdMunicipioFim,
                           IdRecebedor = cte.IdRecebedor,
                           IdRemetente = cte.IdRemetente,
                           IdTomador = cte.IdTomador,
                           IndicadorSimplesNacional = cte.IndicadorSimplesNacional,
                           InfoAdicionaisFisco = cte.InfoAdicionaisFisco,
                           InfoComplementaresContribuinte = cte.InfoComplementaresContribuinte,
                           NumeroProtocoloAutorizacao = cte.NumeroProtocoloAutorizacao,
                           NumeroReciboSefaz = cte.NumeroReciboSefaz,
                           PercReducaoBcIcms = cte.PercReducaoBcIcms,
                           PercReducaoBcIcmsOutraUF = cte.PercReducaoBcIcmsOutraUF,
                           SituacaoCTe = cte.SituacaoCTe,
                           TipoDeTomador = cte.TipoDeTomador,
                           ValorAReceber = cte.ValorAReceber,
                           ValorBcIcms = cte.ValorBcIcms,
                           ValorBcIcmsOutraUF = cte.ValorBcIcmsOutraUF,
                           ValorBcIcmsStRetido = cte.ValorBcIcmsStRetido,
                           ValorBcUFFim = cte.ValorBcUFFim,
                           ValorCreditoIcms = cte.ValorCreditoIcms,
                           ValorFcpUFFim = cte.ValorFcpUFFim,
                           ValorIcms = cte.ValorIcms,
                           ValorIcmsOutraUF = cte.ValorIcmsOutraUF,
                           ValorIcmsStRetido = cte.ValorIcmsStRetido,
                           ValorIcmsUFFim = cte.ValorIcmsUFFim,
                           ValorIcmsUFIni = cte.ValorIcmsUFIni,
                           ValorTotalPrestacaoServico = cte.ValorTotalPrestacaoServico,
                           ValorTotalTributos = cte.ValorTotalTributos
                       };
            }
        }

        /// <summary>
        /// Value components of all CTes; callers narrow it by IdCTe.
        /// </summary>
        public IQueryable<CTeBO.ComponenteDeValorBO> QueryComponentesDoValor
        {
            get
            {
                return from componente in Db.GetTable<ComponenteDeValorDeCTeEntity>()
                       select new CTeBO.ComponenteDeValorBO
                       {
                           Id = componente.Id,
                           IdCTe = componente.IdCTe,
                           Nome = componente.Nome,
                           Valor = componente.Valor
                       };
            }
        }

        /// <summary>
        /// Cargo quantities of all CTes, including TimeStamp so later saves can hand it on through
        /// Copia.
        /// </summary>
        public IQueryable<CTeBO.QuantidadeDeCargaBO> QueryQuantidades
        {
            get
            {
                return from quantidade in Db.GetTable<QuantidadeDeCargaDeCTeEntity>()
                       select new CTeBO.QuantidadeDeCargaBO
                       {
                           Id = quantidade.Id,
                           IdCTe = quantidade.IdCTe,
                           CodigoDaUnidadeDeMedida = quantidade.CodigoDaUnidadeDeMedida,
                           Quantidade = quantidade.Quantidade,
                           TimeStamp = quantidade.TimeStamp,
                           TipoDaMedida = quantidade.TipoDaMedida,
                           ValorAverbado = quantidade.ValorAverbado
                       };
            }
        }

        /// <summary>
        /// Electronic invoices (NFe) attached to CTes, keyed back to their CTe by IdCTe.
        /// </summary>
        public IQueryable<CTeBO.NFeBO> QueryNFes
        {
            get
            {
                return from nfe in Db.GetTable<NFeDeCTeEntity>()
                       select new CTeBO.NFeBO
                       {
                           Id = nfe.Id,
                           IdCTe = nfe.IdCTe,
                           ChaveDeAcesso = nfe.ChaveDeAcesso,
                           DataPrevistaDeEntrega = nfe.DataPrevistaDeEntrega,
                           PinSuframa = nfe.PinSuframa
                       };
            }
        }

        /// <summary>
        /// Paper invoices (NF) attached to CTes; the tax and weight columns are copied one to one.
        /// </summary>
        public IQueryable<CTeBO.NFBO> QueryNFs
        {
            get
            {
                return from nf in Db.GetTable<NFDeCTeEntity>()
                       select new CTeBO.NFBO
                       {
                           Id = nf.Id,
                           IdCTe = nf.IdCTe,
                           CfopPredominante = nf.CfopPredominante,
                           DataDeEmissao = nf.DataDeEmissao,
                           DataPrevistaDeEntrega = nf.DataPrevistaDeEntrega,
                           ModeloDaNF = nf.ModeloDaNF,
                           Numero = nf.Numero,
                           NumeroDoRomaneio = nf.NumeroDoRomaneio,
                           NumeroDoPedido = nf.NumeroDoPedido,
                           PesoTotalEmKg = nf.PesoTotalEmKg,
                           PinSuframa = nf.PinSuframa,
                           Serie = nf.Serie,
                           ValorBcIcms = nf.ValorBcIcms,
                           ValorBcIcmsSt = nf.ValorBcIcmsSt,
                           ValorIcms = nf.ValorIcms,
                           ValorIcmsSt = nf.ValorIcmsSt,
                           ValorTotalDaNota = nf.ValorTotalDaNota,
                           ValorTotalDosProdutos = nf.ValorTotalDosProdutos
                       };
            }
        }

        /// <summary>
        /// Transport units hang off an NFe row through IdNFeDeCTe, not off the CTe, so reaching
        /// them for one CTe needs the NFe Ids first.
        /// </summary>
        public IQueryable<CTeBO.UnidadeDeTransporteDeNFeBO> QueryUnidadesDeTransporteDeNFes
        {
            get
            {
                return from unidade in Db.GetTable<UnidadeDeTransporteDeNFeDeCTeEntity>()
                       select new CTeBO.UnidadeDeTransporteDeNFeBO
                       {
                           Id = unidade.Id,
                           IdNFeDeCTe = unidade.IdNFeDeCTe,
                           Identificacao = unidade.Identificacao,
                           NumerosDosLacres = unidade.NumerosDosLacres,
                           Tipo = unidade.TipoDeUnidade
                       };
            }
        }

        /// <summary>
        /// Same shape as the NFe units, but linked to NF rows through IdNFDeCTe; TipoDeUnidade is
        /// exposed as Tipo.
        /// </summary>
        public IQueryable<CTeBO.UnidadeDeTransporteDeNFBO> QueryUnidadesDeTransporteDeNFs
        {
            get
            {
                return from unidade in Db.GetTable<UnidadeDeTransporteDeNFDeCTeEntity>()
                       select new CTeBO.UnidadeDeTransporteDeNFBO
                       {
                           Id = unidade.Id,
                           IdNFDeCTe = unidade.IdNFDeCTe,
                           Identificacao = unidade.Identificacao,
                           NumerosDosLacres = unidade.NumerosDosLacres,
                           Tipo = unidade.TipoDeUnidade
                       };
            }
        }



        /// <summary>
        /// Duplicates are not stored in a CTe table: they are receivable rows tagged Origem "CTe",
        /// with IdOrigem holding the CTe Id. The tag must match the one salvaDuplicatas writes, or
        /// saved duplicates will not be read back.
        /// </summary>
        public IQueryable<CTeBO.DuplicataBO> QueryDuplicatas
        {
            get
            {
                return
                    from contaAReceber in Db.GetTable<ContaAReceber>().Where(contaAReceber => contaAReceber.Origem == "CTe")
                    select new CTeBO.DuplicataBO
                    {
                        // IdOrigem is nullable on the receivable row; .Value unwraps it for the
                        // CTe link, while the receivable's own Id becomes IdContaAReceber, the key
                        // salvaDuplicatas matches on.
                        DataDeVencimento = contaAReceber.DataVencimento,
                        IdCTe = contaAReceber.IdOrigem.Value,
                        IdContaAReceber = contaAReceber.Id,
                        NumeroDaParcela = contaAReceber.NumeroParcela,
                        Valor = contaAReceber.ValorPrincipal
                    };
            }
        }

        /// <summary>
        /// Builds the full graph for one CTe with one query per table, returning null when the Id
        /// does not exist.
        /// </summary>
        public CTeBO ConsultaCTe(int idCTe)
        {
            // FirstOrDefault gives null rather than throwing when no row matches.
            var retorno = QueryCTes.FirstOrDefault(m => m.Id == idCTe);

            if (retorno == null)
                return null;

            // Subscribed before any children are added, so Identificacao.CTeChanged hears any
            // PropertyChanged the CTe raises during the loading below as well as later edits.
            retorno.PropertyChanged += new PropertyChangedEventHandler(retorno.Identificacao.CTeChanged);

            // Only the IdCTe filter is applied here; how the components are stored on the BO is
            // left to AdicionaComponentesDoValor.
            retorno.AdicionaComponentesDoValor(from c in QueryComponentesDoValor where c.IdCTe == idCTe select c);
            retorno.AdicionaQuantidades(from c in QueryQuantidades where c.IdCTe == idCTe select c);

            // The NFes must be loaded before their units, because the unit query below filters on
            // the Ids collected from this list.
            retorno.Documentos.NFes.AddRange(from n in QueryNFes where n.IdCTe == idCTe select n);
            var idsNFes = retorno.Documentos.NFes.Select(n => n.Id).ToList();
            // One query fetches units for every NFe of this CTe, then ToLookup groups them by
            // parent Id. For NFes 4 and 9, the units of both come back together and lookup[4]
            // yields only NFe 4's; an NFe with no units gets an empty sequence rather than an
            // exception.
            var unidadesDeTransporteDeNfe = (from u in QueryUnidadesDeTransporteDeNFes where idsNFes.Contains(u.IdNFeDeCTe) select u).ToLookup(u => u.IdNFeDeCTe);
            // Appends to each NFe's existing UnidadesDeTransporte list; calling this twice on the
            // same object would add every unit twice.
            foreach (var nfe in retorno.Documentos.NFes)
                nfe.UnidadesDeTransporte.AddRange(unidadesDeTransporteDeNfe[nfe.Id]);

            // Repeats the NFe pattern for paper invoices: load the NFs, collect their Ids, fetch
            // all their units in one query and distribute them by IdNFDeCTe.
            retorno.Documentos.NFs.AddRange(from n in QueryNFs where n.IdCTe == idCTe select n);
            var idsNFs = retorno.Documentos.NFs.Select(n => n.Id).ToList();
            var unidadesDeTransporteDeNf = (from u in QueryUnidadesDeTransporteDeNFs where idsNFs.Contains(u.IdNFDeCTe) select u).ToLookup(u => u.IdNFDeCTe);
            foreach (var nf in retorno.Documentos.NFs)
                nf.UnidadesDeTransporte.AddRange(unidadesDeTransporteDeNf[nf.Id]);

            // Duplicates are read from the receivables table through QueryDuplicatas' Origem
            // filter.
            retorno.AdicionaDuplicatas(from d in QueryDuplicatas where d.IdCTe == idCTe select d);

            return retorno;
        }

        /// <summary>
        /// Returns header-level CTeBOs only: unlike ConsultaCTe it loads no components, quantities,
        /// documents or duplicates, and it attaches no change handler. Ids with no matching row are
        /// skipped, and an empty list of Ids gives an empty result.
        /// </summary>
        public List<CTeBO> ListaCTes(IEnumerable<int> idsCTes)
        {
            return (from m in QueryCTes where idsCTes.Contains(m.Id) select m).ToList();
        }


        /// <summary>
        /// Finds the highest CTe number already used by one state registration, or 0 when there is
        /// none.
        /// </summary>
        public int ConsultaNumeroDoUltimoCTe(int idInscricaoEstadual)
        {
            int retorno;

            try
            {
                // Each number is converted to int so the maximum is numeric: if the stored values
                // are the texts "7", "12" and "103", a text comparison would pick "7", while this
                // returns 103.
                retorno = (from m in Db.GetTable<CTeEntity>() where m.IdInscricaoEstadual == idInscricaoEstadual select Convert.ToInt32(m.NumeroDoCTe)).Max();
            }
            catch (Exception)
            {
                // Every exception maps to 0, which covers the registration having no CTes at all,
                // where Max over an empty set throws. It also turns a number that cannot be
                // converted into 0 instead of an error.
                retorno = 0;
            }

            return retorno;
        }


        /// <summary>
        /// Saves the CTe and then each child collection in this order: the CTe row first, then the
        /// direct children, then the transport units after the NFes and NFs they belong to, and the
        /// duplicates last. Nothing is submitted here.
        /// </summary>
        public void SalvaCTe(CTeBO cte)
        {
            // Parent first: a missing CTe for a nonzero Id throws before any child is touched.
            salvaCTe(cte);
            salvaComponentesDoValor(cte);
            salvaQuantidades(cte);
            salvaNFes(cte);
            salvaNFs(cte);
            // Unit saving reads existing units through a join on the NFe table; with nothing yet
            // submitted, units of NFes that salvaNFes queued for deletion are still found and,
            // being absent from the object graph, get queued for deletion too.
            salvaUnidadesDeTransporteDeNFes(cte);
            salvaUnidadesDeTransporteDeNFs(cte);
            // Duplicates come last because their set reads fields of the CTe itself, such as Id,
            // IdEmpresa and the emission date.
            salvaDuplicatas(cte);
        }

        /// <summary>
        /// Inserts the CTe row when Id is 0, otherwise loads the stored row and overwrites it; both
        /// branches go through the same set so the field mapping cannot drift between them.
        /// </summary>
        private void salvaCTe(CTeBO cte)
        {
            var table = Db.GetTable<CTeEntity>();

            if (cte.Id == 0)
            {
                var entity = new CTeEntity();
                set(cte, entity);
                // Links the new entity's PropertyChanged to the BO's EntityChanged, so any
                // property change the entity raises after this point reaches the CTeBO.
                entity.PropertyChanged += new PropertyChangedEventHandler(cte.EntityChanged);
                table.InsertOnSubmit(entity);
            }
            else
            {
                // Looks up the stored row by Id; a nonzero Id with no row means the object is out
                // of step with the database.
                var entity = (from m in table.Cast<CTeEntity>() where m.Id == cte.Id select m).FirstOrDefault();

                if (entity == null)
                    throw new Exception("CTe não encontrado!");

                set(cte, entity);
                entity.PropertyChanged += new PropertyChangedEventHandler(cte.EntityChanged);
            }

            // Reverses the QueryCTes projection, flattening Identificacao, Carga and
            // Cobranca.Fatura back into the single row.
            void set(CTeBO bo, CTeEntity entity)
            {
                entity.Ambiente = bo.Identificacao.Ambiente;
                entity.CodigoDaUFEmitente = bo.Identificacao.CodigoDaUFEmitente;
                entity.CodigoDoCTe = bo.Identificacao.CodigoDoCTe;
                entity.CodigoDoMunicipioEnvio = bo.Identificacao.CodigoDoMunicipioEnvio;
                entity.DataDeEmissao = bo.Identificacao.DataDeEmissao;
                entity.DetalhesRetirada = bo.Identificacao.DetalhesRetirada;
                entity.DigitoVerificadorDoCTe = bo.Identificacao.DigitoVerificadorDoCTe;
                entity.FormaDeEmissao = bo.Identificacao.FormaDeEmissao;
                entity.FormatoDeImpressao = bo.Identificacao.FormatoDeImpressao;
                entity.IdCfop = bo.Identificacao.IdCfop;
                entity.IdMunicipioInicio = bo.IdMunicipioInicio;
                entity.IdMunicipioFim = bo.IdMunicipioFim;
                entity.IdNaturezaOperacao = bo.Identificacao.IdNaturezaOperacao;
                entity.IndicadorIcmsTomador = bo.Identificacao.IndicadorIcmsTomador;
                entity.IndicadorSimplesNacional = bo.IndicadorSimplesNacional;
                entity.IsGlobalizado = bo.Identificacao.IsGlobalizado;
                entity.IsRetira = bo.Identificacao.IsRetira;
                entity.Modal = bo.Identificacao.Modal;
                entity.ModeloDoDocumento = bo.Identificacao.ModeloDoDocumento;
                entity.NomeDoMunicipioEnvio = bo.Identificacao.NomeDoMunicipioEnvio;
                entity.NumeroDoCTe = bo.Identificacao.NumeroDoCTe;
                entity.SerieDoCTe = bo.Identificacao.SerieDoCTe;
                entity.SiglaDaUFEnvio = bo.Identificacao.SiglaDaUFEnvio;
                entity.TipoDeCTe = bo.Identificacao.TipoDeCTe;
                entity.TipoDeServico = bo.Identificacao.TipoDeServico;
                entity.VersaoDoProcessoDeEmissao = bo.Identificacao.VersaoDoProcessoDeEmissao;
                entity.AliquotaFcpUFFim = bo.AliquotaFcpUFFim;
                entity.AliquotaIcms = bo.AliquotaIcms;
                entity.AliquotaIcmsInter = bo.AliquotaIcmsInter;
                entity.AliquotaIcmsOutraUF = bo.AliquotaIcmsOutraUF;
                entity.AliquotaIcmsStRetido = bo.AliquotaIcmsStRetido;
                entity.AliquotaIcmsUFFim = bo.AliquotaIcmsUFFim;
                entity.ArquivoXml = bo.ArquivoXml;
                entity.ChaveDeAcesso = bo.ChaveDeAcesso;
                entity.CstIcms = bo.CstIcms;
                entity.IdDestinatario = bo.IdDestinatario;
                entity.IdEmpresa = bo.IdEmpresa;
                entity.IdExpedidor = bo.IdExpedidor;
                entity.IdInscricaoEstadual = bo.IdInscricaoEstadual;
                entity.IdRecebedor = bo.IdRecebedor;
                entity.IdRemetente = bo.IdRemetente;
                entity.IdTomador = bo.IdTomador;
                entity.InfoAdicionaisFisco = bo.InfoAdicionaisFisco;
                entity.InfoComplementaresContribuinte = bo.InfoComplementaresContribuinte;
                entity.NumeroProtocoloAutorizacao = bo.NumeroProtocoloAutorizacao;
                entity.NumeroReciboSefaz = bo.NumeroReciboSefaz;
                entity.OutrasCaracteristicasDaCarga = bo.Carga.OutrasCaracteristicas;
                entity.PercReducaoBcIcms = bo.PercReducaoBcIcms;
                entity.PercReducaoBcIcmsOutraUF = bo.PercReducaoBcIcmsOutraUF;
                entity.ProdutoPredominante = bo.Carga.ProdutoPredominante;
                entity.SituacaoCTe = bo.SituacaoCTe;
                entity.TipoDeTomador = bo.TipoDeTomador;
                entity.ValorAReceber = bo.ValorAReceber;
                entity.ValorBcIcms = bo.ValorBcIcms;
                entity.ValorBcIcmsOutraUF = bo.ValorBcIcmsOutraUF;
                entity.ValorBcIcmsStRetido = bo.ValorBcIcmsStRetido;
                entity.ValorBcUFFim = bo.ValorBcUFFim;
                entity.ValorCreditoIcms = bo.ValorCreditoIcms;
                entity.ValorFcpUFFim = bo.ValorFcpUFFim;
                entity.ValorIcms = bo.ValorIcms;
                entity.ValorIcmsOutraUF = bo.ValorIcmsOutraUF;
                entity.ValorIcmsStRetido = bo.ValorIcmsStRetido;
                entity.ValorIcmsUFFim = bo.ValorIcmsUFFim;
                entity.ValorIcmsUFIni = bo.ValorIcmsUFIni;
                entity.ValorTotalDaCarga = bo.Carga.ValorTotal;
                entity.ValorTotalDaCargaAverbacao = bo.Carga.ValorTotalAverbacao;
                entity.ValorTotalPrestacaoServico = bo.ValorTotalPrestacaoServico;
                entity.ValorTotalTributos = bo.ValorTotalTributos;
                // A CTe with no Fatura stores 0 in the three invoice columns instead of failing;
                // on the next read they come back as a Fatura with zero values, not as null.
                entity.ValorOriginalDaFatura = bo.Cobranca.Fatura?.ValorOriginal ?? 0;
                entity.ValorDoDescontoDaFatura = bo.Cobranca.Fatura?.ValorDoDesconto ?? 0;
                entity.ValorLiquidoDaFatura = bo.Cobranca.Fatura?.ValorLiquido ?? 0;
                // The BO's TimeStamp is handed to Copia together with the entity's, as in every
                // other set of this class.
                Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }

        /// <summary>
        /// Synchronises the value components in three steps: insert those with Id 0, update those
        /// whose Id exists, delete stored rows the BO no longer lists.
        /// </summary>
        private void salvaComponentesDoValor(CTeBO cte)
        {
            var table = Db.GetTable<ComponenteDeValorDeCTeEntity>();
            // Loads every stored component of this CTe keyed by Id; after the loop the dictionary
            // holds only rows the BO no longer has.
            var entities = table.Where(p => p.IdCTe == cte.Id).ToDictionary(p => p.Id);

            // Example: stored rows 1, 2 and 3 against a BO list of 1, 3 and a new one with Id 0
            // updates 1 and 3, inserts the new one and deletes 2.
            foreach (var bo in cte.ComponentesDoValor)
            {
                if (bo.Id == 0)
                {
                    // A new component takes the parent's current Id before set copies IdCTe to the
                    // entity.
                    bo.IdCTe = cte.Id;
                    var entity = new ComponenteDeValorDeCTeEntity();
                    set(bo, entity);
                    // Handlers are wired both ways: the BO hears changes raised by the entity and
                    // the entity hears changes raised by the BO.
                    entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                    bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                    table.InsertOnSubmit(entity);
                }
                else
                {
                    // An Id that is not among this CTe's stored rows throws, covering rows of
                    // another CTe and Ids listed twice, since the first occurrence has already
                    // been removed.
                    if (!entities.ContainsKey(bo.Id))
                        throw new Exception(String.Format("Componente de valor {0} não encontrado!", bo.Id));

                    var entity = entities[bo.Id];
                    set(bo, entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                    bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                    // Removing the matched row is what keeps it out of the delete step below.
                    entities.Remove(bo.Id);
                }
            }

            // Whatever remains was stored but is no longer listed, so it is queued for deletion.
            if (entities.Any())
                table.DeleteAllOnSubmit(entities.Values);

            void set(CTeBO.ComponenteDeValorBO bo, ComponenteDeValorDeCTeEntity entity)
            {
                entity.IdCTe = bo.IdCTe;
                entity.Nome = bo.Nome;
                entity.Valor = bo.Valor;
                Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }

        /// <summary>
        /// Same insert, update and delete synchronisation as the value components, applied to
        /// Carga.Quantidades.
        /// </summary>
        private void salvaQuantidades(CTeBO cte)
        {
            var table = Db.GetTable<QuantidadeDeCargaDeCTeEntity>();
            var entities = table.Where(p => p.IdCTe == cte.Id).ToDictionary(p => p.Id);

            // Quantities live under Carga on the BO but are stored with a direct IdCTe column like
            // the other children.
            foreach (var bo in cte.Carga.Quantidades)
            {
                if (bo.Id == 0)
                {
                    bo.IdCTe = cte.Id;
                    var entity = new QuantidadeDeCargaDeCTeEntity();
                    set(bo, entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                    bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                    table.InsertOnSubmit(entity);
                }
                else
                {
                    // A nonzero Id not stored for this CTe, or listed twice, throws before
                    // anything else in the list is processed.
                    if (!entities.ContainsKey(bo.Id))
                        throw new Exception(String.Format("Informação da quantidade da carga {0} não encontrada!", bo.Id));

                    var entity = entities[bo.Id];
                    set(bo, entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                    bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                    entities.Remove(bo.Id);
                }
            }

            // Stored quantities missing from the BO are queued for deletion.
            if (entities.Any())
                table.DeleteAllOnSubmit(entities.Values);

            void set(CTeBO.QuantidadeDeCargaBO bo, QuantidadeDeCargaDeCTeEntity entity)
            {
                entity.IdCTe = bo.IdCTe;
                entity.CodigoDaUnidadeDeMedida = bo.CodigoDaUnidadeDeMedida;
                entity.Quantidade = bo.Quantidade;
                entity.TipoDaMedida = bo.TipoDaMedida;
                entity.ValorAverbado = bo.ValorAverbado;
                Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }

        /// <summary>
        /// Synchronises the NFes of the CTe with the same pattern; it runs before the unit sync,
        /// which joins through the NFe table.
        /// </summary>
        private void salvaNFes(CTeBO cte)
        {
            var table = Db.GetTable<NFeDeCTeEntity>();
            var entities = table.Where(p => p.IdCTe == cte.Id).ToDictionary(p => p.Id);

            foreach (var bo in cte.Documentos.NFes)
            {
                if (bo.Id == 0)
                {
                    bo.IdCTe = cte.Id;
                    var entity = new NFeDeCTeEntity();
                    set(bo, entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                    bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                    table.InsertOnSubmit(entity);
                }
                else
                {
                    // A nonzero Id not stored under this CTe, or a duplicate, throws.
                    if (!entities.ContainsKey(bo.Id))
                        throw new Exception(String.Format("NFe {0} não encontrada!", bo.Id));

                    var entity = entities[bo.Id];
                    set(bo, entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                    bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                    entities.Remove(bo.Id);
                }
            }

            // Removed NFes are queued for deletion here; their units are handled separately by
            // salvaUnidadesDeTransporteDeNFes.
            if (entities.Any())
                table.DeleteAllOnSubmit(entities.Values);

            void set(CTeBO.NFeBO bo, NFeDeCTeEntity entity)
            {
                entity.IdCTe = bo.IdCTe;
                entity.ChaveDeAcesso = bo.ChaveDeAcesso;
                entity.DataPrevistaDeEntrega = bo.DataPrevistaDeEntrega;
                entity.PinSuframa = bo.PinSuframa;
                Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }

        /// <summary>
        /// Synchronises the paper invoices with the same pattern, before their transport units are
        /// handled.
        /// </summary>
        private void salvaNFs(CTeBO cte)
        {
            var table = Db.GetTable<NFDeCTeEntity>();
            var entities = table.Where(p => p.IdCTe == cte.Id).ToDictionary(p => p.Id);

            foreach (var bo in cte.Documentos.NFs)
            {
                if (bo.Id == 0)
                {
                    bo.IdCTe = cte.Id;
                    var entity = new NFDeCTeEntity();
                    set(bo, entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                    bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                    table.InsertOnSubmit(entity);
                }
                else
                {
                    // A nonzero Id not stored under this CTe, or a duplicate, throws.
                    if (!entities.ContainsKey(bo.Id))
                        throw new Exception(String.Format("NF {0} não encontrada!", bo.Id));

                    var entity = entities[bo.Id];
                    set(bo, entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                    bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                    entities.Remove(bo.Id);
                }
            }

            // Stored NFs no longer on the BO are queued for deletion.
            if (entities.Any())
                table.DeleteAllOnSubmit(entities.Values);

            void set(CTeBO.NFBO bo, NFDeCTeEntity entity)
            {
                entity.IdCTe = bo.IdCTe;
                entity.CfopPredominante = bo.CfopPredominante;
                entity.DataDeEmissao = bo.DataDeEmissao;
                entity.DataPrevistaDeEntrega = bo.DataPrevistaDeEntrega;
                entity.ModeloDaNF = bo.ModeloDaNF;
                entity.Numero = bo.Numero;
                entity.NumeroDoPedido = bo.NumeroDoPedido;
                entity.NumeroDoRomaneio = bo.NumeroDoRomaneio;
                entity.PesoTotalEmKg = bo.PesoTotalEmKg;
                entity.PinSuframa = bo.PinSuframa;
                entity.Serie = bo.Serie;
                entity.ValorBcIcms = bo.ValorBcIcms;
                entity.ValorBcIcmsSt = bo.ValorBcIcmsSt;
                entity.ValorIcms = bo.ValorIcms;
                entity.ValorIcmsSt = bo.ValorIcmsSt;
                entity.ValorTotalDaNota = bo.ValorTotalDaNota;
                entity.ValorTotalDosProdutos = bo.ValorTotalDosProdutos;
                Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }

        /// <summary>
        /// Synchronises the transport units of every NFe of the CTe as one pool, so a unit may move
        /// between this CTe's NFes but not come from another CTe.
        /// </summary>
        private void salvaUnidadesDeTransporteDeNFes(CTeBO cte)
        {
            var table = Db.GetTable<NFeDeCTeEntity>();
            var tableUnidades = Db.GetTable<UnidadeDeTransporteDeNFeDeCTeEntity>();
            // Units have no IdCTe, so the join through the NFe table collects every stored unit
            // whose parent NFe belongs to this CTe, keyed by unit Id.
            var entities = (from nfe in table
                            join unidade in tableUnidades on nfe.Id equals unidade.IdNFeDeCTe
                            where nfe.IdCTe == cte.Id
                            select unidade).ToDictionary(e => e.Id);

            // Walks each NFe and then its units, so one dictionary check covers all NFes of the
            // CTe.
            foreach (var nfe in cte.Documentos.NFes)
            {
                foreach(var bo in nfe.UnidadesDeTransporte)
                {
                    if (bo.Id == 0)
                    {
                        // A new unit takes the Id of the NFe object it sits under, as that object
                        // holds it when this runs.
                        bo.IdNFeDeCTe = nfe.Id;
                        var entity = new UnidadeDeTransporteDeNFeDeCTeEntity();
                        set(bo, entity);
                        entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                        bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                        Db.GetTable<UnidadeDeTransporteDeNFeDeCTeEntity>().InsertOnSubmit(entity);
                    }
                    else
                    {
                        // A nonzero Id not found among this CTe's stored units, or already matched
                        // once, throws.
                        if (!entities.ContainsKey(bo.Id))
                            throw new Exception(String.Format("Unidade de transporte {0} não encontrada!", bo.Id));

                        var entity = entities[bo.Id];
                        set(bo, entity);
                        entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                        bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                        entities.Remove(bo.Id);
                    }
                }
            }

            // Leftover units, including those of NFes no longer on the CTe, are queued for
            // deletion.
            if (entities.Any())
                Db.GetTable<UnidadeDeTransporteDeNFeDeCTeEntity>().DeleteAllOnSubmit(entities.Values);

            void set(CTeBO.UnidadeDeTransporteDeNFeBO bo, UnidadeDeTransporteDeNFeDeCTeEntity entity)
            {
                entity.IdNFeDeCTe = bo.IdNFeDeCTe;
                entity.Identificacao = bo.Identificacao;
                entity.NumerosDosLacres = bo.NumerosDosLacres;
                entity.TipoDeUnidade = bo.Tipo;
                Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }

        /// <summary>
        /// Mirror of the NFe unit sync for paper invoices, joining through the NF table on
        /// IdNFDeCTe.
        /// </summary>
        private void salvaUnidadesDeTransporteDeNFs(CTeBO cte)
        {
            var table = Db.GetTable<NFDeCTeEntity>();
            var tableUnidades = Db.GetTable<UnidadeDeTransporteDeNFDeCTeEntity>();
            // Collects every stored unit whose parent NF belongs to this CTe, keyed by unit Id.
            var entities = (from nf in table
                            join unidade in tableUnidades on nf.Id equals unidade.IdNFDeCTe
                            where nf.IdCTe == cte.Id
                            select unidade).ToDictionary(e => e.Id);

            foreach (var nf in cte.Documentos.NFs)
            {
                foreach (var bo in nf.UnidadesDeTransporte)
                {
                    if (bo.Id == 0)
                    {
                        // A new unit takes the Id of the NF object it sits under.
                        bo.IdNFDeCTe = nf.Id;
                        var entity = new UnidadeDeTransporteDeNFDeCTeEntity();
                        set(bo, entity);
                        entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                        bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                        Db.GetTable<UnidadeDeTransporteDeNFDeCTeEntity>().InsertOnSubmit(entity);
                    }
                    else
                    {
                        // A nonzero Id not among this CTe's stored units, or matched twice,
                        // throws.
                        if (!entities.ContainsKey(bo.Id))
                            throw new Exception(String.Format("Unidade de transporte {0} não encontrada!", bo.Id));

                        var entity = entities[bo.Id];
                        set(bo, entity);
                        entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                        bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                        entities.Remove(bo.Id);
                    }
                }
            }

            // Leftover units, including those of removed NFs, are queued for deletion.
            if (entities.Any())
                Db.GetTable<UnidadeDeTransporteDeNFDeCTeEntity>().DeleteAllOnSubmit(entities.Values);

            void set(CTeBO.UnidadeDeTransporteDeNFBO bo, UnidadeDeTransporteDeNFDeCTeEntity entity)
            {
                entity.IdNFDeCTe = bo.IdNFDeCTe;
                entity.Identificacao = bo.Identificacao;
                entity.NumerosDosLacres = bo.NumerosDosLacres;
                entity.TipoDeUnidade = bo.Tipo;
                Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }

        /// <summary>
        /// Synchronises the duplicates as receivables tagged Origem "CTe", matching on
        /// IdContaAReceber rather than on a duplicate Id.
        /// </summary>
        private void salvaDuplicatas(CTeBO cte)
        {
            var table = Db.GetTable<ContaAReceber>();
            // Both the tag and IdOrigem must match, so receivables of other origins that share the
            // number are never touched.
            var entities = table.Where(c => c.Origem == "CTe" && c.IdOrigem == cte.Id).ToDictionary(c => c.Id);

            foreach (var bo in cte.Cobranca.Duplicatas)
            {
                // IdContaAReceber 0 means the duplicate has no receivable yet and one is created.
                if (bo.IdContaAReceber == 0)
                {
                    var entity = new ContaAReceber();
                    set(bo, entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                    bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                    table.InsertOnSubmit(entity);
                }
                else
                {
                    // A receivable Id not linked to this CTe, or listed twice, throws.
                    if (!entities.ContainsKey(bo.IdContaAReceber))
                        throw new Exception(String.Format("NF {0} não encontrada!", bo.IdContaAReceber));

                    var entity = entities[bo.IdContaAReceber];
                    set(bo, entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
                    bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
                    // Removing the matched receivable keeps it out of the deletion below.
                    entities.Remove(bo.IdContaAReceber);
                }
            }

            // Receivables of this CTe that no duplicate points to any more are queued for
            // deletion.
            if (entities.Any())
                table.DeleteAllOnSubmit(entities.Values);

            // Fills a receivable from both the duplicate and the enclosing CTe: due date,
            // installment and value come from the duplicate, while emission date, client, company
            // and origin come from the CTe.
            void set(CTeBO.DuplicataBO bo, ContaAReceber entity)
            {
                // The document type is always the Outros code of TipoDeDocumentoLCDPRVO.
                entity.CodigoDoTipoDeDocumento = TipoDeDocumentoLCDPRVO.Outros.Codigo;
                entity.DataEmissao = cte.Identificacao.DataDeEmissao;
                // The cash flow date is set to the due date.
                entity.DataFluxoDeCaixa = bo.DataDeVencimento;
                entity.DataVencimento = bo.DataDeVencimento;
                // Reads AnoAgricola.Id, so the CTe's identification must carry an AnoAgricola
                // object or this throws.
                entity.IdAnoAgricola = cte.Identificacao.AnoAgricola.Id;
                entity.IdCliente = cte.IdCliente;
                entity.IdEmpresa = cte.IdEmpresa;
                entity.IdMoeda = 1;
                entity.IdOrigem = cte.Id;
                // The document number is built from the CTe Id, so CTe 57 gives "CTe 57".
                entity.NumeroDocumento = String.Format("CTe {0}", cte.Id);
                entity.NumeroParcela = bo.NumeroDaParcela;
                // Origem "CTe" is the tag QueryDuplicatas and this method filter on; with another
                // value the receivable would no longer be read back as a duplicate.
                entity.Origem = "CTe";
                entity.Tipo = "Titulo";
                entity.ValorPrincipal = bo.Valor;
            }
        }

        /// <summary>
        /// Queues deletion of the single CTe row whose Id equals idMDFe; nothing is submitted here.
        /// </summary>
        public void ExcluiCTe(int idMDFe)
        {
            var table = Db.GetTable<CTeEntity>();
            // Loads the row first so a missing Id can be reported instead of queuing nothing.
            var entity = (from m in table.Cast<CTeEntity>() where m.Id == idMDFe select m).FirstOrDefault();

            if (entity == null)
                throw new Exception("CTe não encontrado!");

            // Only the CTe row is queued; this method queues nothing for the child tables or the
            // receivables.
            table.DeleteOnSubmit(entity);
        }
    }
}

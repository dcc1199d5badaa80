/*
 * CTeBO holds a transport document (CT-e): its tax values, nested parts (cargo, billing,
 * identification, referenced documents) and lists of child records. Keys pass down through
 * property-change notifications. When the CTe's Id changes, the constructor's handler copies it to
 * every child already in the lists, and NFBO and NFeBO do the same for their transport units, so
 * children must be added before the Id is assigned. ChaveDeAcesso notifies on each set, and
 * IdentificacaoBO.CTeChanged uses that notice to split the key into the code and the check digit.
 */
namespace Domain.Vendas
{
    public class CTeBO : BasicBO
    {
        /// <summary>
        /// Starts as an empty list, so AdicionaComponentesDoValor and the Id handler use it without
        /// a null check.
        /// </summary>
        public System.Collections.Generic.List<ComponenteDeValorBO> ComponentesDoValor { get; set; } = new System.Collections.Generic.List<ComponenteDeValorBO>();
        public void AdicionaComponentesDoValor(System.Collections.Generic.IEnumerable<ComponenteDeValorBO> itens) => ComponentesDoValor.AddRange(itens);
        /// <summary>
        /// Reads Cobranca with no null check, so Cobranca must be assigned before this is called.
        /// Items appended after the Id has been set do not receive it from the handler.
        /// </summary>
        public void AdicionaDuplicatas(System.Collections.Generic.IEnumerable<DuplicataBO> itens) => Cobranca.Duplicatas.AddRange(itens);
        /// <summary>
        /// Same rule with Carga: Carga must be assigned first, and items added after the Id is set
        /// keep whatever IdCTe they already had.
        /// </summary>
        public void AdicionaQuantidades(System.Collections.Generic.IEnumerable<QuantidadeDeCargaBO> itens) => Carga.Quantidades.AddRange(itens);
        /// <summary>
        /// The handler uses ?. on Cobranca, Carga and Documentos, so a CTe with those parts unset
        /// still takes its Id; ComponentesDoValor is used directly. Each item's IdCTe setter
        /// notifies in turn, passing the key one level further down.
        /// </summary>
        public CTeBO()
        {
            // the key given on insert goes to the items, whose entities take it through BOChanged
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id") { ComponentesDoValor.ForEach(i => i.IdCTe = Id); Cobranca?.Duplicatas?.ForEach(i => i.IdCTe = Id); Carga?.Quantidades.ForEach(i => i.IdCTe = Id); Documentos?.NFes.ForEach(i => i.IdCTe = Id); Documentos?.NFs.ForEach(i => i.IdCTe = Id); } };
        }
        public int IdCliente { get; set; }
        public decimal AliquotaFcpUFFim { get; set; }
        public decimal AliquotaIcms { get; set; }
        public decimal AliquotaIcmsInter { get; set; }
        public decimal AliquotaIcmsOutraUF { get; set; }
        public decimal AliquotaIcmsStRetido { get; set; }
        public decimal AliquotaIcmsUFFim { get; set; }
        public string ArquivoXml { get; set; }
        /// <summary>
        /// Has no initializer, so it is null until assigned; the Id handler skips it while it is
        /// null.
        /// </summary>
        public Domain.Vendas.CTeBO.CargaBO Carga { get; set; }
        private string chaveDeAcesso;
        /// <summary>
        /// Calls Notifica on every set, including an unchanged or null value; this is the notice
        /// that CTeChanged filters for by property name.
        /// </summary>
        public string ChaveDeAcesso { get => chaveDeAcesso; set { chaveDeAcesso = value; Notifica("ChaveDeAcesso"); } }
        public Domain.Vendas.CTeBO.CobrancaBO Cobranca { get; set; }
        public string CstIcms { get; set; }
        public Domain.Vendas.CTeBO.DocumentosBO Documentos { get; set; }
        public int IdDestinatario { get; set; }
        public int IdEmpresa { get; set; }
        /// <summary>
        /// Null until assigned. Its CodigoDoCTe and DigitoVerificadorDoCTe are filled from
        /// ChaveDeAcesso only through CTeChanged.
        /// </summary>
        public Domain.Vendas.CTeBO.IdentificacaoBO Identificacao { get; set; }
        public int? IdExpedidor { get; set; }
        public int IdInscricaoEstadual { get; set; }
        public int IdMunicipioFim { get; set; }
        public int IdMunicipioInicio { get; set; }
        public int? IdRecebedor { get; set; }
        public int IdRemetente { get; set; }
        public int? IdTomador { get; set; }
        public int IndicadorSimplesNacional { get; set; }
        public string InfoAdicionaisFisco { get; set; }
        public string InfoComplementaresContribuinte { get; set; }
        public string NumeroProtocoloAutorizacao { get; set; }
        public string NumeroReciboSefaz { get; set; }
        public decimal PercReducaoBcIcms { get; set; }
        public decimal PercReducaoBcIcmsOutraUF { get; set; }
        public string SituacaoCTe { get; set; }
        public int TipoDeTomador { get; set; }
        public decimal ValorAReceber { get; set; }
        public decimal ValorBcIcms { get; set; }
        public decimal ValorBcIcmsOutraUF { get; set; }
        public decimal ValorBcIcmsStRetido { get; set; }
        public decimal ValorBcUFFim { get; set; }
        public decimal ValorCreditoIcms { get; set; }
        public decimal ValorFcpUFFim { get; set; }
        public decimal ValorIcms { get; set; }
        public decimal ValorIcmsOutraUF { get; set; }
        public decimal ValorIcmsStRetido { get; set; }
        public decimal ValorIcmsUFFim { get; set; }
        public decimal ValorIcmsUFIni { get; set; }
        public decimal ValorTotalPrestacaoServico { get; set; }
        public decimal ValorTotalTributos { get; set; }

        /// <summary>
        /// Quantidades starts empty, so AdicionaQuantidades needs only the CargaBO itself to exist.
        /// </summary>
        public class CargaBO
        {
            public System.Collections.Generic.List<QuantidadeDeCargaBO> Quantidades { get; set; } = new System.Collections.Generic.List<QuantidadeDeCargaBO>();
            public string OutrasCaracteristicas { get; set; }
            public string ProdutoPredominante { get; set; }
            public decimal ValorTotal { get; set; }
            public decimal ValorTotalAverbacao { get; set; }
        }

        /// <summary>
        /// Duplicatas starts empty, while Fatura stays null until assigned.
        /// </summary>
        public class CobrancaBO
        {
            public System.Collections.Generic.List<Domain.Vendas.CTeBO.DuplicataBO> Duplicatas { get; set; } = new System.Collections.Generic.List<Domain.Vendas.CTeBO.DuplicataBO>();
            public Domain.Vendas.CTeBO.FaturaBO Fatura { get; set; }
        }

        /// <summary>
        /// A value component of the CTe. Its IdCTe setter calls Notifica on every set, with no
        /// check that the value changed.
        /// </summary>
        public class ComponenteDeValorBO : BasicBO
        {
            private int idCTe;
            public int IdCTe { get => idCTe; set { idCTe = value; Notifica("IdCTe"); } }
            public string Nome { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Both lists start empty, so the Id handler's ForEach calls on them need only Documentos
        /// itself to be set.
        /// </summary>
        public class DocumentosBO
        {
            public System.Collections.Generic.List<NFeBO> NFes { get; set; } = new System.Collections.Generic.List<NFeBO>();
            public System.Collections.Generic.List<NFBO> NFs { get; set; } = new System.Collections.Generic.List<NFBO>();
        }

        /// <summary>
        /// A billing instalment. Only IdCTe notifies; IdContaAReceber and the other values are
        /// plain properties.
        /// </summary>
        public class DuplicataBO : BasicBO
        {

            public System.DateTime DataDeVencimento { get; set; }

            public int IdContaAReceber { get; set; }

            public string NumeroDaParcela { get; set; }
            public decimal Valor { get; set; }
            private int idCTe;
            public int IdCTe { get => idCTe; set { idCTe = value; Notifica("IdCTe"); } }
        }

        /// <summary>
        /// Holds plain values only; ValorLiquido is not computed here from ValorOriginal and
        /// ValorDoDesconto.
        /// </summary>
        public class FaturaBO
        {
            public decimal ValorDoDesconto { get; set; }
            public decimal ValorLiquido { get; set; }
            public decimal ValorOriginal { get; set; }
        }

        public class IdentificacaoBO
        {
            public Domain.ContabilidadeGerencial.AnoAgricolaBO AnoAgricola { get; set; }

            /// <summary>The access key (44 digits) ends with the CTe's numeric code (8) and the key's check digit (1).</summary>
            public void CTeChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                // Casting with as yields null for any sender that is not a CTeBO, so chave is null
                // and the method returns without changes.
                var chave = (sender as CTeBO)?.ChaveDeAcesso;
                // Only an exactly 44-character key is split; a null, shorter or longer key, or any
                // other property name, leaves CodigoDoCTe and DigitoVerificadorDoCTe as they were.
                if (e.PropertyName != "ChaveDeAcesso" || chave == null || chave.Length != 44) return;
                // Substring(35, 8) takes indexes 35 through 42, the eight characters just before
                // the last one.
                CodigoDoCTe = chave.Substring(35, 8);
                // Index 43 is the key's last character.
                DigitoVerificadorDoCTe = chave.Substring(43, 1);
            }
            public string Ambiente { get; set; }
            public int CodigoDaUFEmitente { get; set; }
            public string CodigoDoCTe { get; set; }
            public string CodigoDoMunicipioEnvio { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public string DetalhesRetirada { get; set; }
            public string DigitoVerificadorDoCTe { get; set; }
            public int FormaDeEmissao { get; set; }
            public int FormatoDeImpressao { get; set; }
            public int IdCfop { get; set; }
            public int IdNaturezaOperacao { get; set; }
            public int IndicadorIcmsTomador { get; set; }
            public bool IsGlobalizado { get; set; }
            public bool IsRetira { get; set; }
            public int Modal { get; set; }
            public int ModeloDoDocumento { get; set; }
            public string NomeDoMunicipioEnvio { get; set; }
            public string NumeroDoCTe { get; set; }
            public string SerieDoCTe { get; set; }
            public string SiglaDaUFEnvio { get; set; }
            public int TipoDeCTe { get; set; }
            public int TipoDeServico { get; set; }
            public string VersaoDoProcessoDeEmissao { get; set; }
        }

        /// <summary>
        /// A referenced paper invoice. Its constructor copies its own Id to the IdNFDeCTe of the
        /// transport units already in UnidadesDeTransporte when an Id notification arrives; units
        /// added later keep their value.
        /// </summary>
        public class NFBO : BasicBO
        {
            public System.Collections.Generic.List<UnidadeDeTransporteDeNFBO> UnidadesDeTransporte { get; set; } = new System.Collections.Generic.List<UnidadeDeTransporteDeNFBO>();
            public NFBO() { PropertyChanged += (s, e) => { if (e.PropertyName == "Id") UnidadesDeTransporte.ForEach(u => u.IdNFDeCTe = Id); }; }
            public string CfopPredominante { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime? DataPrevistaDeEntrega { get; set; }
            private int _idCTe;
            /// <summary>
            /// Calls Notifica on every set, so the CTe's Id reaches the invoice through the handler
            /// and is announced again from here.
            /// </summary>
            public int IdCTe { get => _idCTe; set { _idCTe = value; Notifica("IdCTe"); } }
            public int ModeloDaNF { get; set; }
            public string Numero { get; set; }
            public string NumeroDoPedido { get; set; }
            public string NumeroDoRomaneio { get; set; }
            public decimal PesoTotalEmKg { get; set; }
            public string PinSuframa { get; set; }
            public string Serie { get; set; }
            public decimal ValorBcIcms { get; set; }
            public decimal ValorBcIcmsSt { get; set; }
            public decimal ValorIcms { get; set; }
            public decimal ValorIcmsSt { get; set; }
            public decimal ValorTotalDaNota { get; set; }
            public decimal ValorTotalDosProdutos { get; set; }
        }

        /// <summary>
        /// A referenced electronic invoice. It follows the same rule as NFBO: on an Id
        /// notification, its Id goes to the IdNFeDeCTe of each transport unit present at that
        /// moment.
        /// </summary>
        public class NFeBO : BasicBO
        {
            public System.Collections.Generic.List<UnidadeDeTransporteDeNFeBO> UnidadesDeTransporte { get; set; } = new System.Collections.Generic.List<UnidadeDeTransporteDeNFeBO>();
            public NFeBO() { PropertyChanged += (s, e) => { if (e.PropertyName == "Id") UnidadesDeTransporte.ForEach(u => u.IdNFeDeCTe = Id); }; }
            public string ChaveDeAcesso { get; set; }
            public System.DateTime? DataPrevistaDeEntrega { get; set; }
            private int _idCTe;
            public int IdCTe { get => _idCTe; set { _idCTe = value; Notifica("IdCTe"); } }
            public string PinSuframa { get; set; }
        }

        /// <summary>
        /// A cargo quantity. Only IdCTe notifies; the other values are plain properties.
        /// </summary>
        public class QuantidadeDeCargaBO : BasicBO
        {
            public int CodigoDaUnidadeDeMedida { get; set; }
            private int _idCTe;
            public int IdCTe { get => _idCTe; set { _idCTe = value; Notifica("IdCTe"); } }
            public decimal Quantidade { get; set; }
            public string TipoDaMedida { get; set; }
            public decimal ValorAverbado { get; set; }
        }

        public class UnidadeDeTransporteDeNFBO : BasicBO
        {
            public string Identificacao { get; set; }
            private int _idNFDeCTe;
            /// <summary>
            /// Notifies on every set, including when the handler assigns the same value again.
            /// </summary>
            public int IdNFDeCTe { get => _idNFDeCTe; set { _idNFDeCTe = value; Notifica("IdNFDeCTe"); } }
            public string NumerosDosLacres { get; set; }
            public int Tipo { get; set; }
        }

        public class UnidadeDeTransporteDeNFeBO : BasicBO
        {
            public string Identificacao { get; set; }
            private int _idNFeDeCTe;
            /// <summary>
            /// Notifies on every set, including when the handler assigns the same value again.
            /// </summary>
            public int IdNFeDeCTe { get => _idNFeDeCTe; set { _idNFeDeCTe = value; Notifica("IdNFeDeCTe"); } }
            public string NumerosDosLacres { get; set; }
            public int Tipo { get; set; }
        }
    }
}

using Domain.entity;
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    /// <summary>
    /// Representa uma CT-e (Conhecimento de Transporte Eletrônico).
    /// </summary>
    [Table(Name = "CTe")]
    public class CTeEntity : BasicEntity
    {
        /// <summary>
        /// The override exists only to place the LINQ to SQL mapping on the inherited Id; storage
        /// stays in BasicEntity. Because the key is database generated, inserts omit this column,
        /// and the new value is written back to the entity after SubmitChanges. Until then Id holds
        /// its default, 0 unless the base sets otherwise, so it cannot identify the row before the
        /// insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => base.Id; set => base.Id = value; }

        /// <summary>
        /// LINQ to SQL treats this column as the row version for optimistic concurrency. Updates
        /// and deletes include the originally loaded TimeStamp in their WHERE clause. If another
        /// writer changed the row in between, no row matches and SubmitChanges raises a
        /// ChangeConflictException instead of overwriting. The database supplies the value, and it
        /// is read back after each insert or update. Setting it by hand only changes which version
        /// the next update expects to find.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get; set; }

        #region P U B L I C   P R O P E R T I E S

        /// <summary>
        /// Identificador da empresa.
        /// </summary>
        [Column]
        public int IdEmpresa { get; set; }

        /// <summary>
        /// Identificador da inscrição estadual.
        /// </summary>
        [Column]
        public int IdInscricaoEstadual { get; set; }

        /// <summary>
        /// Identificador do CFOP.
        /// Chave estrangeira tabela CFOP.
        /// </summary>
        [Column]
        public int IdCfop { get; set; }

        /// <summary>
        /// Identificador da natureza da operação.
        /// Chave estrangeira tabela NaturezaOperacao.
        /// </summary>
        [Column]
        public int IdNaturezaOperacao { get; set; }

        /// <summary>
        /// Código da UF do emitente do Conhecimento de Transporte Eletrônico.
        /// </summary>
        [Column]
        public int CodigoDaUFEmitente { get; set; }

        /// <summary>
        /// Código (IBGE) do município de envio.
        /// </summary>
        [Column]
        public string CodigoDoMunicipioEnvio { get; set; }

        /// <summary>
        /// Nome do município de envio.
        /// </summary>
        [Column]
        public string NomeDoMunicipioEnvio { get; set; }

        /// <summary>
        /// Sigla da UF de envio.
        /// </summary>
        [Column]
        public string SiglaDaUFEnvio { get; set; }

        /// <summary>
        /// Código numérico com 8 dígitos para formar com as outras informações a chave de acesso
        /// do CT-e (AAMM + CNPJ do emitente + modelo + série + número do CT-e + forma de emissão +
        /// código numérico + dígito verificador). Este campo deverá ser gerado de forma aleatória
        /// pelo emitente.
        /// </summary>
        [Column]
        public string CodigoDoCTe { get; set; }

        /// <summary>
        /// Modelo do Conhecimento de Transporte Eletrônico.
        /// </summary>
        [Column(DbType = "smallint")]
        public int ModeloDoDocumento { get; set; }

        /// <summary>
        /// Série do Conhecimento de Transporte Eletrônico.
        /// </summary>
        [Column]
        public string SerieDoCTe { get; set; }

        /// <summary>
        /// Número do Conhecimento de Transporte Eletrônico.
        /// </summary>
        [Column]
        public string NumeroDoCTe { get; set; }

        /// <summary>
        /// Data de emissão do Conhecimento de Transporte Eletrônico.
        /// </summary>
        [Column]
        public DateTime DataDeEmissao { get; set; }

        /// <summary>
        /// Formato de Impressão do DACTE (1-formato NORMAL / 2-formato RETRATO).
        /// </summary>
        [Column(DbType = "smallint")]
        public int FormatoDeImpressao { get; set; }

        /// <summary>
        /// Forma de emissão.
        /// </summary>
        [Column(DbType = "smallint")]
        public int FormaDeEmissao { get; set; }

        /// <summary>
        /// Dígito verificador (DV) da chave de acesso do CT-e.
        /// </summary>
        [Column]
        public string DigitoVerificadorDoCTe { get; set; }

        /// <summary>
        /// Código para identificação do ambiente do sistema. 
        /// </summary>
        [Column]
        public string Ambiente { get; set; }

        /// <summary>
        /// Tipo do Conhecimento: 0 – CT-e Normal; 1 – CT-e de Complemento de Valores; 
        /// 2 – CT-e de Anulação; 3 – CT-e Substituto.
        /// </summary>
        [Column(DbType = "smallint")]
        public int TipoDeCTe { get; set; }

        /// <summary>
        /// Versão do processo de emissão.
        /// </summary>
        [Column]
        public string VersaoDoProcessoDeEmissao { get; set; }

        /// <summary>
        /// Indica se o CT-e é globalizado.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool IsGlobalizado { get; set; }

        /// <summary>
        /// Tipo do modal: 1-Rodoviário. Sendo o único implementado.
        /// </summary>
        [Column(DbType = "smallint")]
        public int Modal { get; set; }

        /// <summary>
        /// Tipo do serviço.
        /// </summary>
        [Column(DbType = "smallint")]
        public int TipoDeServico { get; set; }

        /// <summary>
        /// Indica se tem restrição a retira.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool IsRetira { get; set; }

        /// <summary>
        /// Descrição da restrição de retira.
        /// </summary>
        [Column]
        public string DetalhesRetirada { get; set; }

        /// <summary>
        /// Indicador do papel do tomador.
        /// </summary>
        /// <remarks>
        /// O papel do tomador é:
        ///     - 0 – Contribuinte ICMS;
        ///     - 1 – Contribuinte Isento de Inscrição;
        ///     - 2 – Não Contribuinte, que pode ou não possuir Inscrição Estadual.
        /// </remarks>
        [Column(DbType = "smallint")]
        public int IndicadorIcmsTomador { get; set; }

        /// <summary>
        /// Para o campo toma indica o tipo do CnpjCpf.
        /// </summary>
        [Column(DbType = "smallint")]
        public int TipoDeTomador { get; set; }

        /// <summary>
        /// Identificador do tomador.
        /// </summary>
        [Column]
        public int? IdTomador { get; set; }

        /// <summary>
        /// Identificador do remetente.
        /// </summary>
        [Column]
        public int IdRemetente { get; set; }

        /// <summary>
        /// Identificador do expedidor.
        /// </summary>
        [Column]
        public int? IdExpedidor { get; set; }

        /// <summary>
        /// Identificador do destinatário.
        /// </summary>
        [Column]
        public int IdDestinatario { get; set; }

        /// <summary>
        /// Identificador do recebedor.
        /// </summary>
        [Column]
        public int? IdRecebedor { get; set; }

        /// <summary>
        /// Código do município de início da prestação. Informar de acordo com a Tabela do IBGE.
        /// </summary>
        [Column]
        public int IdMunicipioInicio { get; set; }

        /// <summary>
        /// Código do município de término da prestação. Informar de acordo com a Tabela do IBGE.
        /// </summary>
        [Column]
        public int IdMunicipioFim { get; set; }

        #region V A L O R E S

        /// <summary>
        /// Identificador do valor total da prestação de serviço.
        /// </summary>
        [Column]
        public decimal ValorTotalPrestacaoServico { get; set; }

        /// <summary>
        /// Valor a receber.
        /// </summary>
        [Column]
        public decimal ValorAReceber { get; set; }

        /// <summary>
        /// Identificador do CST (Código de Situação Tributária) do ICMS.
        /// </summary>
        [Column]
        public string CstIcms { get; set; }

        /// <summary>
        /// Identificador da base de cálculo do ICMS.
        /// </summary>
        [Column]
        public decimal ValorBcIcms { get; set; }

        /// <summary>
        /// Alíquota do ICMS.
        /// </summary>
        [Column]
        public decimal AliquotaIcms { get; set; }

        /// <summary>
        /// Identificador do valor do ICMS.
        /// </summary>
        [Column]
        public decimal ValorIcms { get; set; }

        /// <summary>
        /// Porcentagem de redução da Base de Cálculo do ICMS.
        /// </summary>
        [Column]
        public decimal PercReducaoBcIcms { get; set; }

        /// <summary>
        /// Identificador do valor da Base de Cálculo do ICMS ST Retido.
        /// </summary>
        [Column]
        public decimal ValorBcIcmsStRetido { get; set; }

        /// <summary>
        /// Alíquota do ICMS ST Retido.
        /// </summary>
        [Column]
        public decimal AliquotaIcmsStRetido { get; set; }

        /// <summary>
        /// Identificador do valor do ICMS ST Retido.
        /// </summary>
        [Column]
        public decimal ValorIcmsStRetido { get; set; }

        /// <summary>
        /// Identificador do valor de crédito de presunção do ICMS Simples Nacional (Empresas do 
        /// Simples Nacional que fazem jus ao crédito presumido).
        /// </summary>
        [Column]
        public decimal ValorCreditoIcms { get; set; }

        /// <summary>
        /// Porcentagem de redução da base de cálculo do ICMS devido à UF de término da prestação 
        /// do serviço.
        /// </summary>
        [Column]
        public decimal PercReducaoBcIcmsOutraUF { get; set; }

        /// <summary>
        /// Identificador do valor da BC do ICMS devido à UF de término da prestação do serviço.
        /// </summary>
        [Column]
        public decimal ValorBcIcmsOutraUF { get; set; }

        /// <summary>
        /// Alíquota do ICMS devida à UF de término da prestação do serviço.
        /// </summary>
        [Column]
        public decimal AliquotaIcmsOutraUF { get; set; }

        /// <summary>
        /// Identificador do Valor do ICMS devido à UF de término da prestação do serviço.
        /// </summary>
        [Column]
        public decimal ValorIcmsOutraUF { get; set; }

        /// <summary>
        /// Valor aproximado de tributos.
        /// </summary>
        /// <remarks>
        /// Deverá ser um somatório de todos os impostos de uma CT-e.
        /// </remarks>
        [Column]
        public decimal ValorTotalTributos { get; set; }

        /// <summary>
        /// Identificador do valor da base de cálculo do ICMS na UF de término da prestação.
        /// </summary>
        [Column]
        public decimal ValorBcUFFim { get; set; }

        /// <summary>
        /// Identificador da alíquota do ICMS Fundo de Combate à Pobreza (FCP) da UF de destino do serviço.
        /// </summary>
        [Column]
        public decimal AliquotaFcpUFFim { get; set; }

        /// <summary>
        /// Identificador da alíquota interna do ICMS da UF de destino do serviço.
        /// </summary>
        [Column]
        public decimal AliquotaIcmsUFFim { get; set; }

        /// <summary>
        /// Identificador da alíquota interestadual do ICMS (cálculo com relação à região de origem
        /// do envio).
        /// </summary>
        [Column]
        public decimal AliquotaIcmsInter { get; set; }

        /// <summary>
        /// Identificador do valor do ICMS Fundo de Combate à Pobreza (FCP) da UF de destino do
        /// serviço.
        /// </summary>
        [Column]
        public decimal ValorFcpUFFim { get; set; }

        /// <summary>
        /// Identificador do valor do ICMS da UF de destino do serviço.
        /// </summary>
        [Column]
        public decimal ValorIcmsUFFim { get; set; }

        /// <summary>
        /// Identificador do valor do ICMS de partilha para a UF de envio.
        /// </summary>
        [Column]
        public decimal ValorIcmsUFIni { get; set; }

        #endregion V A L O R E S

        /// <summary>
        /// Indicador de participação de ME, EPP e inscrito em regime especial.
        /// </summary>
        [Column(DbType = "smallint")]
        public int IndicadorSimplesNacional { get; set; }

        /// <summary>
        /// Identificador da situação dos dados da CT-e.
        /// </summary>
        [Column]
        public string SituacaoCTe { get; set; }

        /// <summary>
        /// Número do recibo do lote de CT-es enviados à SEFAZ.
        /// </summary>
        [Column]
        public string NumeroReciboSefaz { get; set; }

        /// <summary>
        /// Chave de acesso da CT-e.
        /// </summary>
        [Column]
        public string ChaveDeAcesso { get; set; }

        /// <summary>
        /// Número do protocolo de autorização que deu sucesso ao CT-e.
        /// </summary>
        [Column]
        public string NumeroProtocoloAutorizacao { get; set; }

        /// <summary>
        /// Informações adicionais de interesse do Fisco (norma/lei).
        /// </summary>
        [Column]
        public string InfoAdicionaisFisco { get; set; }

        /// <summary>
        /// Informações complementares de interesse do Contribuinte que emite o CT-e.
        /// </summary>
        [Column]
        public string InfoComplementaresContribuinte { get; set; }

        /// <summary>
        /// Valor total da carga. (Em Real).
        /// </summary>
        [Column]
        public decimal ValorTotalDaCarga { get; set; }

        /// <summary>
        /// Produto predominante.
        /// </summary>
        [Column]
        public string ProdutoPredominante { get; set; }

        /// <summary>
        /// Outras características da carga.
        /// </summary>
        [Column]
        public string OutrasCaracteristicasDaCarga { get; set; }

        /// <summary>
        /// Valor total da carga para averbação (Em Real).
        /// </summary>
        [Column]
        public decimal ValorTotalDaCargaAverbacao { get; set; }

        /// <summary>
        /// Xml da Cte.
        /// </summary>
        [Column]
        public string ArquivoXml { get; set; }

        /// <summary>
        /// Valor original da fatura.
        /// </summary>
        [Column]
        public decimal ValorOriginalDaFatura { get; set; }

        /// <summary>
        /// Valor do desconto da fatura.
        /// </summary>
        [Column]
        public decimal ValorDoDescontoDaFatura { get; set; }

        /// <summary>
        /// Valor liquido da fatura.
        /// </summary>
        [Column]
        public decimal ValorLiquidoDaFatura { get; set; }

        /// <summary>
        /// Identificador da MDFe vinculado a CTe.
        /// </summary>
        [Column]
        public int? IdMDFe { get; set; }

        /// <summary>
        /// Handler with the PropertyChangedEventHandler signature, meant to be subscribed to the
        /// PropertyChanged event of the object this CT-e is linked to. It keeps IdMDFe in step with
        /// that object's Id. A key assigned to the sender after subscription, such as one generated
        /// on insert, reaches this foreign key without a manual copy. Any other property change on
        /// the sender leaves this entity untouched.
        /// </summary>
        public void MDFeChanged(Object sender, PropertyChangedEventArgs e)
        {
            // The name is compared exactly and case-sensitively. A null or empty PropertyName,
            // which by convention signals that every property changed, does not trigger the copy.
            // Renaming the sender's Id property silently stops the update, because the string here
            // would no longer match.
            if (e.PropertyName == "Id")
            {
                // Any exception from the lookup, the read or the cast ends the handler quietly.
                // The event raiser never sees an error from this subscriber, and the CT-e keeps
                // its previous IdMDFe.
                try
                {
                    // Reflection lets any sender type with a public Id property work, not only one
                    // known class. The (int) cast unboxes, so the value must be an int; a boxed
                    // long or short throws InvalidCastException. Other failures also throw: a
                    // sender with no public Id makes GetProperty return null, and a null value
                    // fails the unboxing. All of these are swallowed below, so IdMDFe then keeps
                    // whatever value it had before. A null sender never gets here, because
                    // sender.GetType() would throw first.
                    IdMDFe = (int)sender.GetType().GetProperty("Id").GetValue(sender, null);
                }
                catch { }
            }
        }

        #endregion P U B L I C   P R O P E R T I E S
    }
}

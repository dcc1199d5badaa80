/*
 * Models an MDF-e cargo manifest as a header with child lists of invoices, vehicles, drivers and
 * CT-e links, plus a single predominant product and an optional insurance block. Within this
 * class, only ProdutoPredominante receives the manifest's key. The constructor's handler copies Id
 * into its IdMDFe when an "Id" change is announced, and that setter calls Notifica. The list
 * children carry plain IdMDFe properties that nothing here fills. NotaFiscal nests its own list of
 * UnidadeDeTransporte, and the Adiciona methods recreate any list set to null before appending.
 */
namespace Domain.Vendas
{
    public class MDFeBO : Domain.BasicBO
    {
        /// <summary>
        /// Each list starts empty. It can be replaced through its public setter, including with
        /// null, which the matching Adiciona method tolerates.
        /// </summary>
        public System.Collections.Generic.List<Domain.Vendas.MDFeBO.NotaFiscal> NotasFiscais { get; set; } = new System.Collections.Generic.List<Domain.Vendas.MDFeBO.NotaFiscal>();
        public System.Collections.Generic.List<Domain.Vendas.MDFeBO.Veiculo> Veiculos { get; set; } = new System.Collections.Generic.List<Domain.Vendas.MDFeBO.Veiculo>();
        public System.Collections.Generic.List<Domain.Vendas.MDFeBO.Condutor> Condutores { get; set; } = new System.Collections.Generic.List<Domain.Vendas.MDFeBO.Condutor>();
        public string Ambiente { get; set; }
        public string ArquivoXml { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string Ciot { get; set; }
        public string CnpjContratante { get; set; }
        public string CnpjResponsavelCiot { get; set; }
        public string CodigoAgendamentoPorto { get; set; }
        public string CodigoDaUFDoEmitente { get; set; }
        public string CodigoDoManifesto { get; set; }
        public string CodigoDoMunicipioInicio { get; set; }
        public string CpfContratante { get; set; }
        public string CpfResponsavelCiot { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public string DigitoVerificadorDoManifesto { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int IdInscricaoEstadual { get; set; }
        public string InfoAdicionaisFisco { get; set; }
        public string InfoComplementaresContribuinte { get; set; }
        /// <summary>
        /// This stays null until AdicionaProdutoPredominante or the setter assigns a value, and the
        /// constructor's handler skips the copy while it is null.
        /// </summary>
        public Domain.Vendas.MDFeBO.ProdutoPredominante InfoProdutoPredominante { get; set; }
        /// <summary>
        /// Example: if the product is attached and an Id of 88 is then announced, the product's
        /// IdMDFe becomes 88. A product attached after the announcement keeps its IdMDFe unchanged,
        /// so attach it first.
        /// </summary>
        public MDFeBO()
        {
            // the key given on insert goes to the single predominant product too (PropagaChave reaches only the lists' items)
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id" && InfoProdutoPredominante != null) InfoProdutoPredominante.IdMDFe = Id; };
        }

        /// <summary>O MDF-e tem um só produto predominante.</summary>
        public void AdicionaProdutoPredominante(ProdutoPredominante produto)
        {
            // Replaces any earlier product rather than adding one, and passing null removes it.
            // The replaced product keeps whatever IdMDFe it had.
            InfoProdutoPredominante = produto;
        }
        /// <summary>
        /// This insurance block is optional. Seguro and its parts are plain classes, not BasicBO,
        /// and call no Notifica.
        /// </summary>
        public Domain.Vendas.MDFeBO.Seguro InfoSeguro { get; set; }
        public bool IsTransportadorTerceirizado { get; set; }
        /// <summary>
        /// Modal, ModeloDoManifesto, ProcessoDeEmissao and the Tipo* values are raw int codes, and
        /// no range is checked here.
        /// </summary>
        public int Modal { get; set; }
        public int ModeloDoManifesto { get; set; }
        public string NomeDoMunicipioInicio { get; set; }
        public string NumeroDoManifesto { get; set; }
        public string NumeroProtocoloAutorizacao { get; set; }
        public string NumeroReciboSefaz { get; set; }
        public int ProcessoDeEmissao { get; set; }
        public string SerieDoManifesto { get; set; }
        public string SiglaDaUFFim { get; set; }
        public string SiglaDaUFInicio { get; set; }
        /// <summary>
        /// All route states sit in one string, and nothing here splits or validates it.
        /// </summary>
        public string SiglasDasUFsDoPercurso { get; set; }
        public string SituacaoMDFe { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// CTes has no Adiciona method, and CTe is not a BasicBO. Its IdMDFe is nullable, unlike
        /// the other children's.
        /// </summary>
        public System.Collections.Generic.List<CTe> CTes { get; set; } = new System.Collections.Generic.List<CTe>();
        public int TipoDeEmissao { get; set; }
        public int TipoDoEmitente { get; set; }
        public int TipoDoTransportador { get; set; }
        public string VersaoDoProcessoDeEmissao { get; set; }
        public string VersaoModal { get; set; }

        public class Condutor : Domain.BasicBO
        {
            /// <summary>
            /// Id is this row's own key and IdCondutor is a separate value. IdMDFe is a plain
            /// property that nothing here sets.
            /// </summary>
            public int Id { get; set; }
            public int IdCondutor { get; set; }
            public int IdMDFe { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        public class CTe
        {
            public int Id { get; set; }
            public int IdCTe { get; set; }
            public int? IdMDFe { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        public class NotaFiscal : Domain.BasicBO
        {
            public System.Collections.Generic.List<Domain.Vendas.MDFeBO.UnidadeDeTransporte> UnidadesDeTransporte { get; set; } = new System.Collections.Generic.List<Domain.Vendas.MDFeBO.UnidadeDeTransporte>();
            public string CepCarregamento { get; set; }
            public string CepDescarregamento { get; set; }
            public string ChaveDeAcesso { get; set; }
            public string CodigoDoMunicipioDescarga { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            /// <summary>
            /// The *ProdutoPredominante fields hold, for each invoice, the same kind of data that
            /// ProdutoPredominante holds once for the manifest, and nothing here keeps the two in
            /// step.
            /// </summary>
            public string DescricaoProdutoPredominante { get; set; }
            public string GtinProdutoPredominante { get; set; }
            public int Id { get; set; }
            public int IdMDFe { get; set; }
            /// <summary>
            /// IdNotaFiscalDeEntrada and IdNotaFiscalDeSaida are both nullable and independent, and
            /// nothing here requires exactly one of them to be set.
            /// </summary>
            public int? IdNotaFiscalDeEntrada { get; set; }
            public int? IdNotaFiscalDeSaida { get; set; }
            public string NcmProdutoPredominante { get; set; }
            public string NomeDoMunicipioDescarga { get; set; }
            public string NumeroNotaFiscal { get; set; }
            public decimal Quantidade { get; set; }
            public decimal QuantidadeProdutoPredominante { get; set; }
            public string SerieNotaFiscal { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        
            /// <summary>
            /// This is the same null-recovering append as the manifest's Adiciona methods, so an
            /// empty itens on a null list leaves an empty list.
            /// </summary>
            public void AdicionaUnidadesDeTransporte(System.Collections.Generic.IEnumerable<Domain.Vendas.MDFeBO.UnidadeDeTransporte> itens)
            {
                (UnidadesDeTransporte ?? (UnidadesDeTransporte = new System.Collections.Generic.List<Domain.Vendas.MDFeBO.UnidadeDeTransporte>())).AddRange(itens);
            }
        }

        public class ProdutoPredominante : Domain.BasicBO
        {
            public string CepCarregamento { get; set; }
            public string CepDescarregamento { get; set; }
            public string Descricao { get; set; }
            public string Gtin { get; set; }
            private int idMDFe;
            public int IdMDFe { get => idMDFe; set { idMDFe = value; Notifica("IdMDFe"); } }
            public string Ncm { get; set; }
            public int TipoDeCarga { get; set; }
        }

        public class ResponsavelSeguro
        {
            public string Cnpj { get; set; }
            public string Cpf { get; set; }
            public int TipoDeResponsavel { get; set; }
        }

        public class Seguradora
        {
            public string Cnpj { get; set; }
            public int? IdSeguradora { get; set; }
            public string Nome { get; set; }
        }

        public class Seguro
        {
            public string Averbacoes { get; set; }
            public Domain.Vendas.MDFeBO.ResponsavelSeguro InfoResponsavel { get; set; }
            public Domain.Vendas.MDFeBO.Seguradora InfoSeguradora { get; set; }
            public string NumeroDaApolice { get; set; }
        }

        public class UnidadeDeTransporte : Domain.BasicBO
        {
            public int Id { get; set; }
            public string IdentificacaoDaUnidade { get; set; }
            /// <summary>
            /// IdMdfe and IdNotaFiscal are plain properties, and nothing here fills them from the
            /// owning NotaFiscal or manifest.
            /// </summary>
            public int IdMdfe { get; set; }
            public int IdNotaFiscal { get; set; }
            /// <summary>
            /// QuantidadeRateada is stored as given, and nothing here checks that the units' shares
            /// add up to the invoice's Quantidade.
            /// </summary>
            public decimal QuantidadeRateada { get; set; }
            public byte[] TimeStamp { get; set; }
            public int TipoDeUnidade { get; set; }
        }

        public class Veiculo : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdMDFe { get; set; }
            public int IdProprietario { get; set; }
            public int IdVeiculo { get; set; }
            public byte[] TimeStamp { get; set; }
        }
    
        public void AdicionaNotasFiscais(System.Collections.Generic.IEnumerable<Domain.Vendas.MDFeBO.NotaFiscal> itens)
        {
            (NotasFiscais ?? (NotasFiscais = new System.Collections.Generic.List<Domain.Vendas.MDFeBO.NotaFiscal>())).AddRange(itens);
        }
    
        public void AdicionaVeiculos(System.Collections.Generic.IEnumerable<Domain.Vendas.MDFeBO.Veiculo> itens)
        {
            (Veiculos ?? (Veiculos = new System.Collections.Generic.List<Domain.Vendas.MDFeBO.Veiculo>())).AddRange(itens);
        }
    
        public void AdicionaCondutores(System.Collections.Generic.IEnumerable<Domain.Vendas.MDFeBO.Condutor> itens)
        {
            (Condutores ?? (Condutores = new System.Collections.Generic.List<Domain.Vendas.MDFeBO.Condutor>())).AddRange(itens);
        }
    }
}

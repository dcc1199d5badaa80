/*
 * Holds one service invoice: issuing company, client data, municipal tax codes, numbering, dates
 * and totals. It also has four child lists: Item lines, Receita revenue splits, Imposto tax lines
 * and Reembolso refunds, each pointing back through IdNota. The lists start empty, and the
 * Adiciona methods append to them. Every value field is a plain stored number that nothing here
 * computes from the children, so changing a child line leaves the header totals as they were.
 */
namespace Domain.Servicos
{
    public class NotaFiscalDeServicosBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.Servicos.NotaFiscalDeServicosBO.Reembolso> Reembolsos { get; set; } = new System.Collections.Generic.List<Domain.Servicos.NotaFiscalDeServicosBO.Reembolso>();
        public System.Collections.Generic.List<Domain.Servicos.NotaFiscalDeServicosBO.Receita> Receitas { get; set; } = new System.Collections.Generic.List<Domain.Servicos.NotaFiscalDeServicosBO.Receita>();
        public System.Collections.Generic.List<Domain.Servicos.NotaFiscalDeServicosBO.Imposto> Impostos { get; set; } = new System.Collections.Generic.List<Domain.Servicos.NotaFiscalDeServicosBO.Imposto>();
        public System.Collections.Generic.List<Domain.Servicos.NotaFiscalDeServicosBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.Servicos.NotaFiscalDeServicosBO.Item>();
        /// <summary>
        /// Client name, address and registration fields sit on the invoice beside IdCliente, as
        /// separate values that this class never refreshes from the client key.
        /// </summary>
        public string BairroDoCliente { get; set; }
        /// <summary>
        /// A flag only; nothing in this class uses it to change how the Imposto bases are set.
        /// </summary>
        public bool BaseDeCalculoPersonalizada { get; set; }
        public string CepDoCliente { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string CnpjCpfDoCliente { get; set; }
        public string CodigoCnae { get; set; }
        public string CodigoDeVerificacao { get; set; }
        public string CodigoDoIbgeDoMunicipioDePrestacao { get; set; }
        public string CodigoDoIbgeDoMunicipioDoCliente { get; set; }
        public string ComplementoDoEnderecoDoCliente { get; set; }
        public string CondicoesDePagamento { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        /// <summary>
        /// Reference, due and cancellation dates may stay unset, while DataDeEmissao has a
        /// non-nullable type.
        /// </summary>
        public System.DateTime? DataDeReferencia { get; set; }
        public System.DateTime? DataDeVencimento { get; set; }
        public System.DateTime? DataDoCancelamento { get; set; }
        public string DescricaoResumida { get; set; }
        public string DiscriminacaoDosServicos { get; set; }
        public string EmailDoCliente { get; set; }
        public string EnderecoDoCliente { get; set; }
        public string EstadoDoCliente { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int? IdCfop { get; set; }
        public int IdCliente { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdLoteDeRPS { get; set; }
        public int? IdRegimeTributacaoMunicipal { get; set; }
        public int? IdServicoISS { get; set; }
        /// <summary>
        /// IncentivadorCultural and OptanteSimplesNacional are strings rather than bools, and this
        /// class sets no format for them.
        /// </summary>
        public string IncentivadorCultural { get; set; }
        public string InscricaoEstadualDoCliente { get; set; }
        public string InscricaoMunicipalDoCliente { get; set; }
        public string LinkNFSe { get; set; }
        public string ModoDeDescricaoDosServicos { get; set; }
        public string MunicipioDoCliente { get; set; }
        public int? NaturezaTributacaoMunicipal { get; set; }
        public string NomeDoCliente { get; set; }
        public string NomeDoMunicipioDePrestacao { get; set; }
        public string NomeFantasiaDoCliente { get; set; }
        /// <summary>
        /// NumeroDaNota is a plain int, while NumeroDoRPS and IdLoteDeRPS are nullable, so an
        /// invoice can carry a note number without an RPS number or batch.
        /// </summary>
        public int NumeroDaNota { get; set; }
        public string NumeroDoEnderecoDoCliente { get; set; }
        public int? NumeroDoRPS { get; set; }
        public string OptanteSimplesNacional { get; set; }
        public string Serie { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// These are independent decimals: services of 1000 with 50 in deductions and 30 in
        /// retained taxes produce no ValorTotalLiquido here, which holds whatever was assigned.
        /// </summary>
        public decimal ValorDeducoes { get; set; }
        public decimal ValorDescontoCondicionado { get; set; }
        public decimal ValorDescontoIncondicionado { get; set; }
        /// <summary>
        /// The header ValorDoReembolso is separate from the Reembolsos lines and is not summed from
        /// them.
        /// </summary>
        public decimal ValorDoReembolso { get; set; }
        public decimal ValorImpostosRetidos { get; set; }
        public decimal ValorTotalDaNota { get; set; }
        public decimal ValorTotalDosServicos { get; set; }
        public decimal ValorTotalLiquido { get; set; }

        public class Imposto : Domain.BasicBO
        {
            public decimal Aliquota { get; set; }
            /// <summary>
            /// The FormacaoDePreco pair is a separate rate and amount beside the due and retained
            /// values.
            /// </summary>
            public decimal AliquotaFormacaoDePreco { get; set; }
            /// <summary>
            /// ValorDevido is not derived from BaseDeCalculoDoImposto and Aliquota, nor ValorRetido
            /// from BaseDeCalculoDaRetencao and PercentagemRetencao; each is set on its own.
            /// </summary>
            public decimal BaseDeCalculoDaRetencao { get; set; }
            public decimal BaseDeCalculoDoImposto { get; set; }
            public int Id { get; set; }
            public int IdImposto { get; set; }
            public int IdNota { get; set; }
            public decimal PercentagemRetencao { get; set; }
            public byte[] TimeStamp { get; set; }
            public string TipoDeNota { get; set; }
            public decimal ValorDevido { get; set; }
            public decimal ValorFormacaoDePreco { get; set; }
            public decimal ValorRetido { get; set; }
        }

        public class Item : Domain.BasicBO
        {
            public string Descricao { get; set; }
            public int Id { get; set; }
            /// <summary>
            /// IdContrato and IdServico are nullable, so an item may be tied to neither.
            /// </summary>
            public int? IdContrato { get; set; }
            public int IdNota { get; set; }
            public int? IdServico { get; set; }
            public decimal Quantidade { get; set; }
            public byte[] TimeStamp { get; set; }
            public string UnidadeDeMedida { get; set; }
            public decimal Valor { get; set; }
            /// <summary>
            /// ValorUnitario, Quantidade and Valor are set independently, and this class does not
            /// turn 3 × 50 into 150.
            /// </summary>
            public decimal ValorUnitario { get; set; }
        }

        public class Receita : Domain.BasicBO
        {
            public int Id { get; set; }
            /// <summary>
            /// Revenue split by accounting account, with optional contract and business unit keys.
            /// </summary>
            public int IdContaContabil { get; set; }
            public int? IdContrato { get; set; }
            public int IdNota { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }

        public class Reembolso : Domain.BasicBO
        {
            public string Descricao { get; set; }
            public int Id { get; set; }
            public int IdNota { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal ValorDoDesconto { get; set; }
            public decimal ValorDoReembolso { get; set; }
            /// <summary>
            /// Stored rather than computed, unlike Verba.ValorTotal: a refund of 100 with a
            /// discount of 10 shows 90 here only if the caller sets it.
            /// </summary>
            public decimal ValorLiquido { get; set; }
        }
    
        /// <summary>
        /// Each Adiciona method appends the given lines in order and creates its list when it was
        /// set to null. No IdNota is assigned and duplicates are kept. A null argument makes
        /// AddRange throw ArgumentNullException.
        /// </summary>
        public void AdicionaReembolsos(System.Collections.Generic.IEnumerable<Domain.Servicos.NotaFiscalDeServicosBO.Reembolso> itens)
        {
            (Reembolsos ?? (Reembolsos = new System.Collections.Generic.List<Domain.Servicos.NotaFiscalDeServicosBO.Reembolso>())).AddRange(itens);
        }
    
        public void AdicionaReceitas(System.Collections.Generic.IEnumerable<Domain.Servicos.NotaFiscalDeServicosBO.Receita> itens)
        {
            (Receitas ?? (Receitas = new System.Collections.Generic.List<Domain.Servicos.NotaFiscalDeServicosBO.Receita>())).AddRange(itens);
        }
    
        public void AdicionaImpostos(System.Collections.Generic.IEnumerable<Domain.Servicos.NotaFiscalDeServicosBO.Imposto> itens)
        {
            (Impostos ?? (Impostos = new System.Collections.Generic.List<Domain.Servicos.NotaFiscalDeServicosBO.Imposto>())).AddRange(itens);
        }
    
        /// <summary>
        /// Adds to Itens only; Receitas, Impostos and Reembolsos are filled through their own
        /// methods.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.Servicos.NotaFiscalDeServicosBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.Servicos.NotaFiscalDeServicosBO.Item>())).AddRange(itens);
        }
    }
}

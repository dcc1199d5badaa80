using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;           // for INotifyPropertyChanged
using System.Runtime.CompilerServices; // for CallerMemberName 
using System.Xml;                      //for to CDataContent

using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Common;
using Domain.entity;
using MobileDataTransfer.Login;
using Domain.Util;
using Constants;

namespace DataAccess.Entity
{
    /// <summary>
    ///  Contrato de financiamento/empréstimo entre a empresa e um banco (fornecedor)
    /// </summary>
    [Table(Name = "ContratoDeFinanciamento")]
    public class ContratoDeFinanciamentoEntity : BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from the debugger so that watch windows show only the mapped
        /// properties. The setters are the only place where change notification happens.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idEmpresa;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idFornecedor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime dataDaContratacao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDoContrato;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string objeto;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idMoeda;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idUnidadeDeNegocio;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idCategoria;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorTomado;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int numeroDeParcelas;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int carencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool pagaJurosNaCarencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? taxaAnualDeJuros;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? dataDoPrimeiroVencimento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? dataDoPrimeiroVencimentoJuros;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string frequenciaAmortizacoes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string frequenciaPgtoJuros;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sistemaDeAmortizacao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idContaDebitoCapital;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idContaDebitoProvisaoJuros;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idContaCredito;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idImovelRural;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? taxaDeCambioInicial;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorTotalDoInvestimento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string tipoDeRecurso;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string garantia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string formaDeCobranca;

        /// <summary>
        ///	Identificador único gerado pelo Banco de Dados. Chave de pesquisa para esta tabela.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id {
            // Id and TimeStamp keep no field of their own in this class. Storage and any change
            // notification come from BasicEntity, unlike every other column here, which notifies
            // from its own setter.
            get { return base.Id; }
            set { base.Id = value; }
        }

        /// <summary>
        ///	Os dados desta linha foram modificados?
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp {
            // LINQ to SQL uses the version column to check that the row has not changed since it
            // was read. An update whose stored version no longer matches fails with a change
            // conflict, and the value is read back from the database after insert and update.
            get { return base.TimeStamp; }
            set { base.TimeStamp = value; }
        }


        /// <summary>
        ///	Chave de pesquisa para a Empresa na tabela Empresa.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdEmpresa {
            get {
                return this.idEmpresa;
            }
            set {
                 // The guard makes assigning the same value a no-op, so OnPropertyChanged fires
                 // only on a real change. The Column attribute names no Storage field, so LINQ to
                 // SQL loads rows through these setters. Loading a row therefore raises a
                 // notification for every column whose value differs from the field's default; a
                 // loaded 0 here raises none.
                 if ((this.idEmpresa != value)) 
                 { 
                        // The field is written before OnPropertyChanged so that handlers reading
                        // the property already see the new value.
                        this.idEmpresa = value;
			            OnPropertyChanged(PropertyNames.IdEmpresa);
                 }
            }
        }

        /// <summary>
        ///	Chave de pesquisa no fornecedor na tabela Fornecedor.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdFornecedor {
            get {
                return this.idFornecedor;
            }
            set {
                 if ((this.idFornecedor != value)) 
                 { 
                        this.idFornecedor = value;
			            OnPropertyChanged(PropertyNames.IdFornecedor);
                 }
            }
        }

        /// <summary>
        ///	Data de contratação
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.DateTime DataDaContratacao {
            get {
                return this.dataDaContratacao;
            }
            set {
                 // DateTime equality compares ticks only. Assigning a value that differs just in
                 // Kind counts as equal, so the stored Kind is kept and no notification is raised.
                 if ((this.dataDaContratacao != value)) 
                 { 
                        this.dataDaContratacao = value;
			            OnPropertyChanged(PropertyNames.DataDaContratacao);
                 }
            }
        }

        /// <summary>
        ///	Número de controle sequencial atribuído pela empresa
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroDoContrato {
            get {
                return this.numeroDoContrato;
            }
            set {
                 // String inequality compares contents ordinally. Null and any non-null string are
                 // different, so moving between them updates the field and notifies.
                 if ((this.numeroDoContrato != value)) 
                 { 
                        this.numeroDoContrato = value;
			            OnPropertyChanged(PropertyNames.NumeroDoContrato);
                 }
            }
        }

        /// <summary>
        ///	Objeto do contrato
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Objeto {
            get {
                return this.objeto;
            }
            set {
                 if ((this.objeto != value)) 
                 { 
                        this.objeto = value;
			            OnPropertyChanged(PropertyNames.Objeto);
                 }
            }
        }

        /// <summary>
        ///	Identificador da Moeda de pagamento. Chave para tabela Moeda.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdMoeda {
            get {
                return this.idMoeda;
            }
            set {
                 if ((this.idMoeda != value)) 
                 { 
                        this.idMoeda = value;
			            OnPropertyChanged(PropertyNames.IdMoeda);
                 }
            }
        }

        /// <summary>
        ///	Identificador interno da Unidade de Negócios para onde serão alocados os débitos e créditos. Chave para tabela UnidadeDeNegocio. Independente do setor ao qual pertence no plano de contas.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int? IdUnidadeDeNegocio {
            get {
                return this.idUnidadeDeNegocio;
            }
            set {
                 // For a nullable key the lifted comparison treats null and null as equal, and
                 // null against any number as a change.
                 if ((this.idUnidadeDeNegocio != value)) 
                 { 
                        this.idUnidadeDeNegocio = value;
			            OnPropertyChanged(PropertyNames.IdUnidadeDeNegocio);
                 }
            }
        }

        /// <summary>
        ///	Identificador interno da Classificação para onde serão alocados os débitos e créditos. Chave para tabela Classificacao. Nível dois da árvore do plano de contas.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int? IdCategoria {
            get {
                return this.idCategoria;
            }
            set {
                 if ((this.idCategoria != value)) 
                 { 
                        this.idCategoria = value;
			            OnPropertyChanged(PropertyNames.IdCategoria);
                 }
            }
        }

        /// <summary>
        ///	Valor total contratado
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorTomado {
            get {
                return this.valorTomado;
            }
            set {
                 // Decimal equality ignores scale. If 100.0m is stored, assigning 100.00m is
                 // treated as equal, so the field keeps 100.0m with its one decimal place and no
                 // notification is raised.
                 if ((this.valorTomado != value)) 
                 { 
                        this.valorTomado = value;
			            OnPropertyChanged(PropertyNames.ValorTomado);
                 }
            }
        }

        /// <summary>
        ///	Número de parcelas
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int NumeroDeParcelas {
            get {
                return this.numeroDeParcelas;
            }
            set {
                 if ((this.numeroDeParcelas != value)) 
                 { 
                        this.numeroDeParcelas = value;
			            OnPropertyChanged(PropertyNames.NumeroDeParcelas);
                 }
            }
        }

        /// <summary>
        ///	Número de parcelas de carência (sem amortizar capital)
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public int Carencia {
            // The column is smallint although the property is int. Only values from -32768 to
            // 32767 fit, and a larger count fails when written to the database.
            get {
                return this.carencia;
            }
            set {
                 if ((this.carencia != value)) 
                 { 
                        this.carencia = value;
			            OnPropertyChanged(PropertyNames.Carencia);
                 }
            }
        }

        /// <summary>
        ///	True: as prestações durante a carência serão apenas de juros
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool PagaJurosNaCarencia {
            // The column is the numeric smallint type, not bit. The bool is converted to and from
            // it by LINQ to SQL on read and write.
            get {
                return this.pagaJurosNaCarencia;
            }
            set {
                 if ((this.pagaJurosNaCarencia != value)) 
                 { 
                        this.pagaJurosNaCarencia = value;
			            OnPropertyChanged(PropertyNames.PagaJurosNaCarencia);
                 }
            }
        }

        /// <summary>
        ///	Só é usado para CDB e LC
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal? TaxaAnualDeJuros {
            // Nullable: contracts that do not use an annual rate leave it null, and null to null
            // is not a change.
            get {
                return this.taxaAnualDeJuros;
            }
            set {
                 if ((this.taxaAnualDeJuros != value)) 
                 { 
                        this.taxaAnualDeJuros = value;
			            OnPropertyChanged(PropertyNames.TaxaAnualDeJuros);
                 }
            }
        }

        /// <summary>
        ///	Data Primeira Prestação (capital)
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public DateTime? DataDoPrimeiroVencimento {
            get {
                return this.dataDoPrimeiroVencimento;
            }
            set {
                 if ((this.dataDoPrimeiroVencimento != value)) 
                 { 
                        this.dataDoPrimeiroVencimento = value;
			            OnPropertyChanged(PropertyNames.DataDoPrimeiroVencimento);
                 }
            }
        }

        /// <summary>
        ///	Data Primeira Prestação de Juros
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public DateTime? DataDoPrimeiroVencimentoJuros {
            get {
                return this.dataDoPrimeiroVencimentoJuros;
            }
            set {
                 if ((this.dataDoPrimeiroVencimentoJuros != value)) 
                 { 
                        this.dataDoPrimeiroVencimentoJuros = value;
			            OnPropertyChanged(PropertyNames.DataDoPrimeiroVencimentoJuros);
                 }
            }
        }

        /// <summary>
        ///	Frequência mensal (principal)
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string FrequenciaAmortizacoes {
            get {
                return this.frequenciaAmortizacoes;
            }
            set {
                 if ((this.frequenciaAmortizacoes != value)) 
                 { 
                        this.frequenciaAmortizacoes = value;
			            OnPropertyChanged(PropertyNames.FrequenciaAmortizacoes);
                 }
            }
        }

        /// <summary>
        ///	Frequência mensal das prestações de juros. Se não definido considerar a frequência de amortização frequenciaAmortizacoes
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string FrequenciaPgtoJuros {
            // Nothing here applies the fallback to FrequenciaAmortizacoes. Null is stored and
            // returned as null.
            get {
                return this.frequenciaPgtoJuros;
            }
            set {
                 if ((this.frequenciaPgtoJuros != value)) 
                 { 
                        this.frequenciaPgtoJuros = value;
			            OnPropertyChanged(PropertyNames.FrequenciaPgtoJuros);
                 }
            }
        }

        /// <summary>
        ///	PRICE ou SAC
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string SistemaDeAmortizacao {
            // Any string is accepted. No check limits it to the two systems named above.
            get {
                return this.sistemaDeAmortizacao;
            }
            set {
                 if ((this.sistemaDeAmortizacao != value)) 
                 { 
                        this.sistemaDeAmortizacao = value;
			            OnPropertyChanged(PropertyNames.SistemaDeAmortizacao);
                 }
            }
        }

        /// <summary>
        ///	Conta do passivo para carga do valor total do contrato (se este for o último nível a ser carregado) dos gastos indiretos. Se não especificado pega da configuração padrão do financiamento entidadeFinanceira.IdContaDebitoCapital
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int? IdContaDebitoCapital {
            // Null is stored as null. The fallback to the financing default account is not applied
            // by this property.
            get {
                return this.idContaDebitoCapital;
            }
            set {
                 if ((this.idContaDebitoCapital != value)) 
                 { 
                        this.idContaDebitoCapital = value;
			            OnPropertyChanged(PropertyNames.IdContaDebitoCapital);
                 }
            }
        }

        /// <summary>
        ///	Conta dos juros a provisionar dos gastos indiretos. Se não especificado pega da configuração padrão do financiamento entidadeFinanceira.IdContaDebitoProvisaoJuros
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int? IdContaDebitoProvisaoJuros {
            // Null is stored as null. The default account described above is not substituted here.
            get {
                return this.idContaDebitoProvisaoJuros;
            }
            set {
                 if ((this.idContaDebitoProvisaoJuros != value)) 
                 { 
                        this.idContaDebitoProvisaoJuros = value;
			            OnPropertyChanged(PropertyNames.IdContaDebitoProvisaoJuros);
                 }
            }
        }

        /// <summary>
        ///	Conta creditada na composição dos lançamentos. Se não foi especificado
        ///pega após buscar com IdContaContraPartidaPadrao de financiamento -> entidadeFinanceira -> IdContaContraPartidaPadrao; 
        ///se não foi especificado utiliza movimentoFinanceiro -> conta. Se não foi especificado nada dispara exception de falta de parâmetros
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int? IdContaCredito {
            // Null is kept as given. The lookup chain described above, and the exception when it
            // finds nothing, happen outside this setter.
            get {
                return this.idContaCredito;
            }
            set {
                 if ((this.idContaCredito != value)) 
                 { 
                        this.idContaCredito = value;
			            OnPropertyChanged(PropertyNames.IdContaCredito);
                 }
            }
        }

        /// <summary>
        ///	Identificador da fazenda desta obra
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int? IdImovelRural {
            get {
                return this.idImovelRural;
            }
            set {
                 if ((this.idImovelRural != value)) 
                 { 
                        this.idImovelRural = value;
			            OnPropertyChanged(PropertyNames.IdImovelRural);
                 }
            }
        }

        /// <summary>
        ///	no caso de uso de moeda estrangeira para captar o recurso
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal? TaxaDeCambioInicial {
            get {
                return this.taxaDeCambioInicial;
            }
            set {
                 if ((this.taxaDeCambioInicial != value)) 
                 { 
                        this.taxaDeCambioInicial = value;
			            OnPropertyChanged(PropertyNames.TaxaDeCambioInicial);
                 }
            }
        }

        /// <summary>
        ///	Valor total do investimento
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorTotalDoInvestimento {
            get {
                return this.valorTotalDoInvestimento;
            }
            set {
                 if ((this.valorTotalDoInvestimento != value)) 
                 { 
                        this.valorTotalDoInvestimento = value;
			            OnPropertyChanged(PropertyNames.ValorTotalDoInvestimento);
                 }
            }
        }

        /// <summary>
        ///	tipos 'captacão' ou 'investimento'
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string TipoDeRecurso {
            get {
                return this.tipoDeRecurso;
            }
            set {
                 if ((this.tipoDeRecurso != value)) 
                 { 
                        this.tipoDeRecurso = value;
			            OnPropertyChanged(PropertyNames.TipoDeRecurso);
                 }
            }
        }

        /// <summary>
        ///	Campo em branco para descrever de maneira adicional as garantias dadas ao fornecedor
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Garantia {
            get {
                return this.garantia;
            }
            set {
                 if ((this.garantia != value)) 
                 { 
                        this.garantia = value;
			            OnPropertyChanged(PropertyNames.Garantia);
                 }
            }
        }

        /// <summary>
        ///	S-Simples ou R-Composta
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string FormaDeCobranca {
            // Any string is accepted. No check limits it to the two codes named above.
            get {
                return this.formaDeCobranca;
            }
            set {
                 if ((this.formaDeCobranca != value)) 
                 { 
                        this.formaDeCobranca = value;
			            OnPropertyChanged(PropertyNames.FormaDeCobranca);
                 }
            }
        }
    }
}

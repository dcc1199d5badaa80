/*
 * Maps ItemDeNotaFiscalDeFornecedor rows for LINQ to SQL and can also follow another object's
 * property changes. Each column is a private field behind a property whose setter skips equal
 * values, calls SendPropertyChanging, stores the value and calls OnPropertyChanged with the
 * property name, all inherited from BasicEntity. BOChanged is shaped as a
 * PropertyChangedEventHandler and passes each notification it receives, together with this entity,
 * to PropertyCopier.Copia. Tax rates, bases and amounts are independent decimal columns, and no
 * setter computes one from another.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ItemDeNotaFiscalDeFornecedor: an item of a supplier's invoice.</summary>
    [Table(Name = "ItemDeNotaFiscalDeFornecedor")]
    public class ItemDeNotaFiscalDeFornecedorEntity : BasicEntity
    {
        /// <summary>
        /// Backing field of the key; a new instance starts at 0 until LINQ to SQL fills in the
        /// database-generated value after the insert.
        /// </summary>
        private int _id;
        private byte[] _timeStamp;
        /// <summary>
        /// The six rate fields come in pairs, a normal one and an St one, for COFINS, ICMS and PIS.
        /// </summary>
        private decimal _aliquotaCofins;
        private decimal _aliquotaCofinsSt;
        private decimal _aliquotaIcms;
        private decimal _aliquotaIcmsSt;
        private decimal _aliquotaPis;
        private decimal _aliquotaPisSt;
        /// <summary>
        /// Both CFOP fields are nullable, so an item may carry an entry code, an exit code, both or
        /// neither, and null is distinct from 0.
        /// </summary>
        private int? _cfopEntrada;
        private int? _cfopSaida;
        private string _codigoDoProduto;
        /// <summary>
        /// The CST fields are strings, so a code such as 060 keeps its leading zero. ICMS has
        /// separate origin and destination codes, while PIS and COFINS have one each.
        /// </summary>
        private string _cstCofins;
        private string _cstIcmsDestino;
        private string _cstIcmsOrigem;
        private string _cstPis;
        private string _destino;
        private string _especialidade;
        private string _especificacoes;
        /// <summary>
        /// The GeraCredito* flags are plain bools, false on a new instance, and are not linked to
        /// the matching rate or amount fields.
        /// </summary>
        private bool _geraCreditoIcms;
        private bool _geraCreditoIcmsSt;
        private bool _geraCreditoIpi;
        /// <summary>
        /// The nullable Id* fields are optional references in which null means no link.
        /// </summary>
        private int? _idClassificacaoDeProduto;
        private int? _idItem;
        private int? _idItemDeImobilizado;
        private int? _idItemDeOrdemDeCompra;
        /// <summary>
        /// IdLocalDeArmazenagem and IdLocalDeArmazenagemDeOrigem are two independent nullable
        /// references, so an item can name one place without the other.
        /// </summary>
        private int? _idLocalDeArmazenagem;
        private int? _idLocalDeArmazenagemDeOrigem;
        /// <summary>
        /// IdNota is the only non-nullable reference here, so an item whose IdNota was never set
        /// reads 0.
        /// </summary>
        private int _idNota;
        private int? _idUnidade;
        /// <summary>
        /// LeituraHorimetro is a non-nullable decimal, so an item with no reading stores 0 rather
        /// than null.
        /// </summary>
        private decimal _leituraHorimetro;
        private string _numeroDoLote;
        /// <summary>
        /// Three quantity fields are stored side by side; this class does not compute
        /// QuantidadeLiquida from Quantidade and QuantidadeDescontos.
        /// </summary>
        private decimal _quantidade;
        private decimal _quantidadeDescontos;
        private decimal _quantidadeLiquida;
        /// <summary>
        /// The Valor* fields are all non-nullable decimals that start at 0, and the class keeps
        /// each one as given, with no totals or rounding.
        /// </summary>
        private decimal _valor;
        private decimal _valorAcrescimosEDescontos;
        private decimal _valorBcCofins;
        private decimal _valorBcCofinsSt;
        private decimal _valorBcIcms;
        private decimal _valorBcIcmsSt;
        private decimal _valorBcPis;
        private decimal _valorBcPisSt;
        private decimal _valorCofins;
        private decimal _valorCofinsSt;
        private decimal _valorDesconto;
        private decimal _valorFinalLiquido;
        private decimal _valorFrete;
        private decimal _valorIcms;
        private decimal _valorIcmsSt;
        private decimal _valorIpi;
        private decimal _valorLiquido;
        private decimal _valorNaoReembolsavel;
        private decimal _valorOutrasDespesas;
        private decimal _valorPis;
        private decimal _valorPisSt;
        private decimal _valorRateioFrete;
        private decimal _valorSeguro;
        private decimal _valorUnitario;

        /// <summary>
        /// Id is compared with != and the change is reported under ID_PROPERTY_ENTITY from the base
        /// class. IsDbGenerated keeps Id out of the INSERT, so a value set before the insert is
        /// replaced.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// IsVersion makes this byte array the optimistic-concurrency check on UPDATE and DELETE.
        /// The setter's Equals compares array references, so a fresh array with identical bytes
        /// still fires both events.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Rates are compared by decimal value, so 18 and 18.00 are equal: the setter returns early
        /// and the stored scale stays as before.
        /// </summary>
        [Column] public decimal AliquotaCofins { get => _aliquotaCofins; set { if (!Equals(_aliquotaCofins, value)) { SendPropertyChanging(); _aliquotaCofins = value; OnPropertyChanged(nameof(AliquotaCofins)); } } }
        [Column] public decimal AliquotaCofinsSt { get => _aliquotaCofinsSt; set { if (!Equals(_aliquotaCofinsSt, value)) { SendPropertyChanging(); _aliquotaCofinsSt = value; OnPropertyChanged(nameof(AliquotaCofinsSt)); } } }
        [Column] public decimal AliquotaIcms { get => _aliquotaIcms; set { if (!Equals(_aliquotaIcms, value)) { SendPropertyChanging(); _aliquotaIcms = value; OnPropertyChanged(nameof(AliquotaIcms)); } } }
        [Column] public decimal AliquotaIcmsSt { get => _aliquotaIcmsSt; set { if (!Equals(_aliquotaIcmsSt, value)) { SendPropertyChanging(); _aliquotaIcmsSt = value; OnPropertyChanged(nameof(AliquotaIcmsSt)); } } }
        [Column] public decimal AliquotaPis { get => _aliquotaPis; set { if (!Equals(_aliquotaPis, value)) { SendPropertyChanging(); _aliquotaPis = value; OnPropertyChanged(nameof(AliquotaPis)); } } }
        [Column] public decimal AliquotaPisSt { get => _aliquotaPisSt; set { if (!Equals(_aliquotaPisSt, value)) { SendPropertyChanging(); _aliquotaPisSt = value; OnPropertyChanged(nameof(AliquotaPisSt)); } } }
        /// <summary>
        /// Equals on nullable ints treats null and null as equal, so clearing an already empty CFOP
        /// raises nothing, whereas 0 over null raises both events.
        /// </summary>
        [Column] public int? CfopEntrada { get => _cfopEntrada; set { if (!Equals(_cfopEntrada, value)) { SendPropertyChanging(); _cfopEntrada = value; OnPropertyChanged(nameof(CfopEntrada)); } } }
        [Column] public int? CfopSaida { get => _cfopSaida; set { if (!Equals(_cfopSaida, value)) { SendPropertyChanging(); _cfopSaida = value; OnPropertyChanged(nameof(CfopSaida)); } } }
        [Column] public string CodigoDoProduto { get => _codigoDoProduto; set { if (!Equals(_codigoDoProduto, value)) { SendPropertyChanging(); _codigoDoProduto = value; OnPropertyChanged(nameof(CodigoDoProduto)); } } }
        /// <summary>
        /// Strings compare ordinally and case-sensitively. Null and empty are different, so
        /// replacing null with an empty string counts as a change.
        /// </summary>
        [Column] public string CstCofins { get => _cstCofins; set { if (!Equals(_cstCofins, value)) { SendPropertyChanging(); _cstCofins = value; OnPropertyChanged(nameof(CstCofins)); } } }
        [Column] public string CstIcmsDestino { get => _cstIcmsDestino; set { if (!Equals(_cstIcmsDestino, value)) { SendPropertyChanging(); _cstIcmsDestino = value; OnPropertyChanged(nameof(CstIcmsDestino)); } } }
        [Column] public string CstIcmsOrigem { get => _cstIcmsOrigem; set { if (!Equals(_cstIcmsOrigem, value)) { SendPropertyChanging(); _cstIcmsOrigem = value; OnPropertyChanged(nameof(CstIcmsOrigem)); } } }
        [Column] public string CstPis { get => _cstPis; set { if (!Equals(_cstPis, value)) { SendPropertyChanging(); _cstPis = value; OnPropertyChanged(nameof(CstPis)); } } }
        [Column] public string Destino { get => _destino; set { if (!Equals(_destino, value)) { SendPropertyChanging(); _destino = value; OnPropertyChanged(nameof(Destino)); } } }
        /// <summary>
        /// Especialidade and Especificacoes are free text, with no length or content check in this
        /// class.
        /// </summary>
        [Column] public string Especialidade { get => _especialidade; set { if (!Equals(_especialidade, value)) { SendPropertyChanging(); _especialidade = value; OnPropertyChanged(nameof(Especialidade)); } } }
        [Column] public string Especificacoes { get => _especificacoes; set { if (!Equals(_especificacoes, value)) { SendPropertyChanging(); _especificacoes = value; OnPropertyChanged(nameof(Especificacoes)); } } }
        /// <summary>
        /// Equal booleans box to equal values, so events fire only when the flag really flips.
        /// </summary>
        [Column] public bool GeraCreditoIcms { get => _geraCreditoIcms; set { if (!Equals(_geraCreditoIcms, value)) { SendPropertyChanging(); _geraCreditoIcms = value; OnPropertyChanged(nameof(GeraCreditoIcms)); } } }
        [Column] public bool GeraCreditoIcmsSt { get => _geraCreditoIcmsSt; set { if (!Equals(_geraCreditoIcmsSt, value)) { SendPropertyChanging(); _geraCreditoIcmsSt = value; OnPropertyChanged(nameof(GeraCreditoIcmsSt)); } } }
        [Column] public bool GeraCreditoIpi { get => _geraCreditoIpi; set { if (!Equals(_geraCreditoIpi, value)) { SendPropertyChanging(); _geraCreditoIpi = value; OnPropertyChanged(nameof(GeraCreditoIpi)); } } }
        /// <summary>
        /// The Column attribute names no Storage field, so LINQ to SQL loads this column through
        /// the property; materializing a row therefore runs the setter and its notifications.
        /// </summary>
        [Column] public int? IdClassificacaoDeProduto { get => _idClassificacaoDeProduto; set { if (!Equals(_idClassificacaoDeProduto, value)) { SendPropertyChanging(); _idClassificacaoDeProduto = value; OnPropertyChanged(nameof(IdClassificacaoDeProduto)); } } }
        [Column] public int? IdItem { get => _idItem; set { if (!Equals(_idItem, value)) { SendPropertyChanging(); _idItem = value; OnPropertyChanged(nameof(IdItem)); } } }
        [Column] public int? IdItemDeImobilizado { get => _idItemDeImobilizado; set { if (!Equals(_idItemDeImobilizado, value)) { SendPropertyChanging(); _idItemDeImobilizado = value; OnPropertyChanged(nameof(IdItemDeImobilizado)); } } }
        [Column] public int? IdItemDeOrdemDeCompra { get => _idItemDeOrdemDeCompra; set { if (!Equals(_idItemDeOrdemDeCompra, value)) { SendPropertyChanging(); _idItemDeOrdemDeCompra = value; OnPropertyChanged(nameof(IdItemDeOrdemDeCompra)); } } }
        [Column] public int? IdLocalDeArmazenagem { get => _idLocalDeArmazenagem; set { if (!Equals(_idLocalDeArmazenagem, value)) { SendPropertyChanging(); _idLocalDeArmazenagem = value; OnPropertyChanged(nameof(IdLocalDeArmazenagem)); } } }
        [Column] public int? IdLocalDeArmazenagemDeOrigem { get => _idLocalDeArmazenagemDeOrigem; set { if (!Equals(_idLocalDeArmazenagemDeOrigem, value)) { SendPropertyChanging(); _idLocalDeArmazenagemDeOrigem = value; OnPropertyChanged(nameof(IdLocalDeArmazenagemDeOrigem)); } } }
        [Column] public int IdNota { get => _idNota; set { if (!Equals(_idNota, value)) { SendPropertyChanging(); _idNota = value; OnPropertyChanged(nameof(IdNota)); } } }
        [Column] public int? IdUnidade { get => _idUnidade; set { if (!Equals(_idUnidade, value)) { SendPropertyChanging(); _idUnidade = value; OnPropertyChanged(nameof(IdUnidade)); } } }
        [Column] public decimal LeituraHorimetro { get => _leituraHorimetro; set { if (!Equals(_leituraHorimetro, value)) { SendPropertyChanging(); _leituraHorimetro = value; OnPropertyChanged(nameof(LeituraHorimetro)); } } }
        [Column] public string NumeroDoLote { get => _numeroDoLote; set { if (!Equals(_numeroDoLote, value)) { SendPropertyChanging(); _numeroDoLote = value; OnPropertyChanged(nameof(NumeroDoLote)); } } }
        /// <summary>
        /// Quantidade, QuantidadeDescontos and QuantidadeLiquida are set independently; after
        /// Quantidade changes, QuantidadeLiquida still holds its old value until it is assigned.
        /// </summary>
        [Column] public decimal Quantidade { get => _quantidade; set { if (!Equals(_quantidade, value)) { SendPropertyChanging(); _quantidade = value; OnPropertyChanged(nameof(Quantidade)); } } }
        [Column] public decimal QuantidadeDescontos { get => _quantidadeDescontos; set { if (!Equals(_quantidadeDescontos, value)) { SendPropertyChanging(); _quantidadeDescontos = value; OnPropertyChanged(nameof(QuantidadeDescontos)); } } }
        [Column] public decimal QuantidadeLiquida { get => _quantidadeLiquida; set { if (!Equals(_quantidadeLiquida, value)) { SendPropertyChanging(); _quantidadeLiquida = value; OnPropertyChanged(nameof(QuantidadeLiquida)); } } }
        /// <summary>
        /// Valor and ValorUnitario are likewise independent: setting Quantidade to 10 and
        /// ValorUnitario to 5 leaves Valor unchanged rather than making it 50.
        /// </summary>
        [Column] public decimal Valor { get => _valor; set { if (!Equals(_valor, value)) { SendPropertyChanging(); _valor = value; OnPropertyChanged(nameof(Valor)); } } }
        [Column] public decimal ValorAcrescimosEDescontos { get => _valorAcrescimosEDescontos; set { if (!Equals(_valorAcrescimosEDescontos, value)) { SendPropertyChanging(); _valorAcrescimosEDescontos = value; OnPropertyChanged(nameof(ValorAcrescimosEDescontos)); } } }
        [Column] public decimal ValorBcCofins { get => _valorBcCofins; set { if (!Equals(_valorBcCofins, value)) { SendPropertyChanging(); _valorBcCofins = value; OnPropertyChanged(nameof(ValorBcCofins)); } } }
        [Column] public decimal ValorBcCofinsSt { get => _valorBcCofinsSt; set { if (!Equals(_valorBcCofinsSt, value)) { SendPropertyChanging(); _valorBcCofinsSt = value; OnPropertyChanged(nameof(ValorBcCofinsSt)); } } }
        /// <summary>
        /// Each tax keeps its own base column. ValorBcIcms and the other bases are stored as given,
        /// not derived from Valor or the rates.
        /// </summary>
        [Column] public decimal ValorBcIcms { get => _valorBcIcms; set { if (!Equals(_valorBcIcms, value)) { SendPropertyChanging(); _valorBcIcms = value; OnPropertyChanged(nameof(ValorBcIcms)); } } }
        [Column] public decimal ValorBcIcmsSt { get => _valorBcIcmsSt; set { if (!Equals(_valorBcIcmsSt, value)) { SendPropertyChanging(); _valorBcIcmsSt = value; OnPropertyChanged(nameof(ValorBcIcmsSt)); } } }
        [Column] public decimal ValorBcPis { get => _valorBcPis; set { if (!Equals(_valorBcPis, value)) { SendPropertyChanging(); _valorBcPis = value; OnPropertyChanged(nameof(ValorBcPis)); } } }
        [Column] public decimal ValorBcPisSt { get => _valorBcPisSt; set { if (!Equals(_valorBcPisSt, value)) { SendPropertyChanging(); _valorBcPisSt = value; OnPropertyChanged(nameof(ValorBcPisSt)); } } }
        [Column] public decimal ValorCofins { get => _valorCofins; set { if (!Equals(_valorCofins, value)) { SendPropertyChanging(); _valorCofins = value; OnPropertyChanged(nameof(ValorCofins)); } } }
        [Column] public decimal ValorCofinsSt { get => _valorCofinsSt; set { if (!Equals(_valorCofinsSt, value)) { SendPropertyChanging(); _valorCofinsSt = value; OnPropertyChanged(nameof(ValorCofinsSt)); } } }
        [Column] public decimal ValorDesconto { get => _valorDesconto; set { if (!Equals(_valorDesconto, value)) { SendPropertyChanging(); _valorDesconto = value; OnPropertyChanged(nameof(ValorDesconto)); } } }
        /// <summary>
        /// ValorFinalLiquido and ValorLiquido are separate columns, and this class does not link
        /// them.
        /// </summary>
        [Column] public decimal ValorFinalLiquido { get => _valorFinalLiquido; set { if (!Equals(_valorFinalLiquido, value)) { SendPropertyChanging(); _valorFinalLiquido = value; OnPropertyChanged(nameof(ValorFinalLiquido)); } } }
        [Column] public decimal ValorFrete { get => _valorFrete; set { if (!Equals(_valorFrete, value)) { SendPropertyChanging(); _valorFrete = value; OnPropertyChanged(nameof(ValorFrete)); } } }
        [Column] public decimal ValorIcms { get => _valorIcms; set { if (!Equals(_valorIcms, value)) { SendPropertyChanging(); _valorIcms = value; OnPropertyChanged(nameof(ValorIcms)); } } }
        [Column] public decimal ValorIcmsSt { get => _valorIcmsSt; set { if (!Equals(_valorIcmsSt, value)) { SendPropertyChanging(); _valorIcmsSt = value; OnPropertyChanged(nameof(ValorIcmsSt)); } } }
        [Column] public decimal ValorIpi { get => _valorIpi; set { if (!Equals(_valorIpi, value)) { SendPropertyChanging(); _valorIpi = value; OnPropertyChanged(nameof(ValorIpi)); } } }
        [Column] public decimal ValorLiquido { get => _valorLiquido; set { if (!Equals(_valorLiquido, value)) { SendPropertyChanging(); _valorLiquido = value; OnPropertyChanged(nameof(ValorLiquido)); } } }
        [Column] public decimal ValorNaoReembolsavel { get => _valorNaoReembolsavel; set { if (!Equals(_valorNaoReembolsavel, value)) { SendPropertyChanging(); _valorNaoReembolsavel = value; OnPropertyChanged(nameof(ValorNaoReembolsavel)); } } }
        [Column] public decimal ValorOutrasDespesas { get => _valorOutrasDespesas; set { if (!Equals(_valorOutrasDespesas, value)) { SendPropertyChanging(); _valorOutrasDespesas = value; OnPropertyChanged(nameof(ValorOutrasDespesas)); } } }
        [Column] public decimal ValorPis { get => _valorPis; set { if (!Equals(_valorPis, value)) { SendPropertyChanging(); _valorPis = value; OnPropertyChanged(nameof(ValorPis)); } } }
        [Column] public decimal ValorPisSt { get => _valorPisSt; set { if (!Equals(_valorPisSt, value)) { SendPropertyChanging(); _valorPisSt = value; OnPropertyChanged(nameof(ValorPisSt)); } } }
        /// <summary>
        /// ValorRateioFrete sits beside ValorFrete, and neither setter touches the other.
        /// </summary>
        [Column] public decimal ValorRateioFrete { get => _valorRateioFrete; set { if (!Equals(_valorRateioFrete, value)) { SendPropertyChanging(); _valorRateioFrete = value; OnPropertyChanged(nameof(ValorRateioFrete)); } } }
        [Column] public decimal ValorSeguro { get => _valorSeguro; set { if (!Equals(_valorSeguro, value)) { SendPropertyChanging(); _valorSeguro = value; OnPropertyChanged(nameof(ValorSeguro)); } } }
        [Column] public decimal ValorUnitario { get => _valorUnitario; set { if (!Equals(_valorUnitario, value)) { SendPropertyChanging(); _valorUnitario = value; OnPropertyChanged(nameof(ValorUnitario)); } } }

        /// <summary>
        /// BOChanged matches the PropertyChangedEventHandler signature, so it can be subscribed to
        /// another object's PropertyChanged event. Each raised event is forwarded to
        /// PropertyCopier.Copia, with this entity as the third argument. While the handler is
        /// attached, the source object's event keeps a reference to this entity.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => PropertyCopier.Copia(sender, e, this);
    }
}

/*
 * Maps ItemDeNotaFiscalDeSaida rows for LINQ to SQL with the same field-plus-notifying-property
 * pattern as the other entities. A setter returns early when the new value equals the old one;
 * otherwise it calls SendPropertyChanging, stores the value and calls OnPropertyChanged, all from
 * BasicEntity. Besides the tax columns, the entity holds nullable references for account,
 * cost-centre and business-unit links, each with a separate Debito variant. BOChanged lets the
 * entity listen to another object's PropertyChanged events and hand each one to
 * PropertyCopier.Copia, and no setter computes a value from other fields.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ItemDeNotaFiscalDeSaida: an item of an outgoing invoice, with its taxes and accounting codes.</summary>
    [Table(Name = "ItemDeNotaFiscalDeSaida")]
    public class ItemDeNotaFiscalDeSaidaEntity : BasicEntity
    {
        /// <summary>
        /// Backing field of the key; it is 0 on a new instance until LINQ to SQL copies back the
        /// generated key after the insert.
        /// </summary>
        private int _id;
        private byte[] _timeStamp;
        /// <summary>
        /// The rates are decimals. Unlike the supplier item, this one also keeps IPI and
        /// desonerated ICMS rates.
        /// </summary>
        private decimal _aliquotaCofins;
        private decimal _aliquotaCofinsSt;
        private decimal _aliquotaIcms;
        /// <summary>
        /// Desonerated ICMS has its own rate, base and value fields, kept apart from the regular
        /// ICMS trio.
        /// </summary>
        private decimal _aliquotaIcmsDesonerado;
        private decimal _aliquotaIcmsSt;
        private decimal _aliquotaIpi;
        private decimal _aliquotaPis;
        private decimal _aliquotaPisSt;
        /// <summary>
        /// CEnqIpi, Csosn and the Cst* codes are strings, so leading zeros survive. Csosn and
        /// CstIcms are both kept, and the class does not choose between them.
        /// </summary>
        private string _cEnqIpi;
        /// <summary>
        /// Only an exit CFOP exists here; it is nullable, so null and 0 are distinct values.
        /// </summary>
        private int? _cfopSaida;
        private string _codigoBeneficioFiscalUF;
        private string _csosn;
        private string _cstCofins;
        private string _cstIcms;
        private string _cstIpi;
        private string _cstPis;
        private string _especificacoes;
        /// <summary>
        /// The debit references sit beside their plain counterparts (IdCentroDeCustoDebito,
        /// IdContaDebito, IdUnidadeDeNegocioDebito). Each pair is independent, and any of them may
        /// be null.
        /// </summary>
        private int? _idCentroDeCusto;
        private int? _idCentroDeCustoDebito;
        private int? _idContaDebito;
        /// <summary>
        /// IdContratoDeServicos and IdContratoDeVendaDeGraos are both nullable, and nothing here
        /// stops both, or neither, from being set.
        /// </summary>
        private int? _idContaDeReceita;
        private int? _idContratoDeServicos;
        private int? _idContratoDeVendaDeGraos;
        /// <summary>
        /// IdImovelRural, IdItem and IdLocalDeArmazenagem are optional, and a null leaves the link
        /// empty.
        /// </summary>
        private int? _idImovelRural;
        private int? _idItem;
        private int? _idLocalDeArmazenagem;
        /// <summary>
        /// IdNota is the one reference that is not nullable, so an item whose invoice was never
        /// assigned reads 0.
        /// </summary>
        private int _idNota;
        private int? _idRomaneio;
        private int? _idUnidadeDeMedida;
        private int? _idUnidadeDeNegocio;
        private int? _idUnidadeDeNegocioDebito;
        /// <summary>
        /// IsIsentoDeRetencoes is false on a new instance.
        /// </summary>
        private bool _isIsentoDeRetencoes;
        /// <summary>
        /// The Modalidade* and Motivo* fields store codes as strings, without validation.
        /// </summary>
        private string _modalidadeBcIcms;
        private string _modalidadeBcIcmsSt;
        private string _motivoDesoneracaoIcms;
        private string _numeroDoLote;
        /// <summary>
        /// PercDiferimentoIcms and PercReducaoBcIcms are stored as given; nothing here applies them
        /// to ValorBcIcms or ValorIcms.
        /// </summary>
        private decimal _percDiferimentoIcms;
        private decimal _percReducaoBcIcms;
        /// <summary>
        /// Quantidade is a decimal here, unlike ContratoEntity where it is an int.
        /// </summary>
        private decimal _quantidade;
        private decimal _valorAcrescimosEDescontos;
        private decimal _valorBcCofins;
        private decimal _valorBcCofinsSt;
        private decimal _valorBcIcms;
        private decimal _valorBcIcmsDesonerado;
        private decimal _valorBcIcmsSt;
        private decimal _valorBcPis;
        private decimal _valorBcPisSt;
        private decimal _valorCofins;
        private decimal _valorCofinsSt;
        private decimal _valorDesconto;
        /// <summary>
        /// The Valor* fields are non-nullable decimals, so every unset amount is 0 rather than
        /// null.
        /// </summary>
        private decimal _valorFrete;
        private decimal _valorIcms;
        private decimal _valorIcmsDesonerado;
        private decimal _valorIcmsSt;
        private decimal _valorIpi;
        private decimal _valorLiquido;
        private decimal _valorOutrasDespesas;
        private decimal _valorPis;
        private decimal _valorPisSt;
        private decimal _valorSeguro;
        /// <summary>
        /// This class does not keep ValorTotal equal to Quantidade times ValorUnitario: setting 3
        /// and 20 through the two setters leaves ValorTotal at whatever it held before.
        /// </summary>
        private decimal _valorTotal;
        private decimal _valorUnitario;

        /// <summary>
        /// Id is compared with != and reported under ID_PROPERTY_ENTITY. IsDbGenerated keeps Id out
        /// of the INSERT, so whatever a new item holds is overwritten by the generated key.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// This is the version column for LINQ to SQL's concurrency check: if another save changed
        /// the row since it was loaded, SubmitChanges throws a ChangeConflictException. The setter
        /// compares array references, so a new array with equal content still raises events.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Decimal equality ignores scale: assigning 12.00 when 12 is stored returns early, fires
        /// no event and keeps the stored 12.
        /// </summary>
        [Column] public decimal AliquotaCofins { get => _aliquotaCofins; set { if (!Equals(_aliquotaCofins, value)) { SendPropertyChanging(); _aliquotaCofins = value; OnPropertyChanged(nameof(AliquotaCofins)); } } }
        [Column] public decimal AliquotaCofinsSt { get => _aliquotaCofinsSt; set { if (!Equals(_aliquotaCofinsSt, value)) { SendPropertyChanging(); _aliquotaCofinsSt = value; OnPropertyChanged(nameof(AliquotaCofinsSt)); } } }
        [Column] public decimal AliquotaIcms { get => _aliquotaIcms; set { if (!Equals(_aliquotaIcms, value)) { SendPropertyChanging(); _aliquotaIcms = value; OnPropertyChanged(nameof(AliquotaIcms)); } } }
        /// <summary>
        /// Setting the desonerated rate does not touch ValorIcmsDesonerado or
        /// ValorBcIcmsDesonerado.
        /// </summary>
        [Column] public decimal AliquotaIcmsDesonerado { get => _aliquotaIcmsDesonerado; set { if (!Equals(_aliquotaIcmsDesonerado, value)) { SendPropertyChanging(); _aliquotaIcmsDesonerado = value; OnPropertyChanged(nameof(AliquotaIcmsDesonerado)); } } }
        [Column] public decimal AliquotaIcmsSt { get => _aliquotaIcmsSt; set { if (!Equals(_aliquotaIcmsSt, value)) { SendPropertyChanging(); _aliquotaIcmsSt = value; OnPropertyChanged(nameof(AliquotaIcmsSt)); } } }
        [Column] public decimal AliquotaIpi { get => _aliquotaIpi; set { if (!Equals(_aliquotaIpi, value)) { SendPropertyChanging(); _aliquotaIpi = value; OnPropertyChanged(nameof(AliquotaIpi)); } } }
        [Column] public decimal AliquotaPis { get => _aliquotaPis; set { if (!Equals(_aliquotaPis, value)) { SendPropertyChanging(); _aliquotaPis = value; OnPropertyChanged(nameof(AliquotaPis)); } } }
        [Column] public decimal AliquotaPisSt { get => _aliquotaPisSt; set { if (!Equals(_aliquotaPisSt, value)) { SendPropertyChanging(); _aliquotaPisSt = value; OnPropertyChanged(nameof(AliquotaPisSt)); } } }
        /// <summary>
        /// String setters compare ordinally, so a change of case only, or null to empty, counts as
        /// a change and fires both events.
        /// </summary>
        [Column] public string CEnqIpi { get => _cEnqIpi; set { if (!Equals(_cEnqIpi, value)) { SendPropertyChanging(); _cEnqIpi = value; OnPropertyChanged(nameof(CEnqIpi)); } } }
        /// <summary>
        /// With nullable comparison, null over null raises nothing, while 0 over null raises both
        /// events.
        /// </summary>
        [Column] public int? CfopSaida { get => _cfopSaida; set { if (!Equals(_cfopSaida, value)) { SendPropertyChanging(); _cfopSaida = value; OnPropertyChanged(nameof(CfopSaida)); } } }
        [Column] public string CodigoBeneficioFiscalUF { get => _codigoBeneficioFiscalUF; set { if (!Equals(_codigoBeneficioFiscalUF, value)) { SendPropertyChanging(); _codigoBeneficioFiscalUF = value; OnPropertyChanged(nameof(CodigoBeneficioFiscalUF)); } } }
        /// <summary>
        /// The Csosn and CstIcms setters are independent; assigning one neither clears nor checks
        /// the other.
        /// </summary>
        [Column] public string Csosn { get => _csosn; set { if (!Equals(_csosn, value)) { SendPropertyChanging(); _csosn = value; OnPropertyChanged(nameof(Csosn)); } } }
        [Column] public string CstCofins { get => _cstCofins; set { if (!Equals(_cstCofins, value)) { SendPropertyChanging(); _cstCofins = value; OnPropertyChanged(nameof(CstCofins)); } } }
        [Column] public string CstIcms { get => _cstIcms; set { if (!Equals(_cstIcms, value)) { SendPropertyChanging(); _cstIcms = value; OnPropertyChanged(nameof(CstIcms)); } } }
        [Column] public string CstIpi { get => _cstIpi; set { if (!Equals(_cstIpi, value)) { SendPropertyChanging(); _cstIpi = value; OnPropertyChanged(nameof(CstIpi)); } } }
        [Column] public string CstPis { get => _cstPis; set { if (!Equals(_cstPis, value)) { SendPropertyChanging(); _cstPis = value; OnPropertyChanged(nameof(CstPis)); } } }
        [Column] public string Especificacoes { get => _especificacoes; set { if (!Equals(_especificacoes, value)) { SendPropertyChanging(); _especificacoes = value; OnPropertyChanged(nameof(Especificacoes)); } } }
        /// <summary>
        /// The Column attribute names no Storage field, so LINQ to SQL loads through this property,
        /// and reading a row from the database runs each setter and its notifications.
        /// </summary>
        [Column] public int? IdCentroDeCusto { get => _idCentroDeCusto; set { if (!Equals(_idCentroDeCusto, value)) { SendPropertyChanging(); _idCentroDeCusto = value; OnPropertyChanged(nameof(IdCentroDeCusto)); } } }
        [Column] public int? IdCentroDeCustoDebito { get => _idCentroDeCustoDebito; set { if (!Equals(_idCentroDeCustoDebito, value)) { SendPropertyChanging(); _idCentroDeCustoDebito = value; OnPropertyChanged(nameof(IdCentroDeCustoDebito)); } } }
        [Column] public int? IdContaDebito { get => _idContaDebito; set { if (!Equals(_idContaDebito, value)) { SendPropertyChanging(); _idContaDebito = value; OnPropertyChanged(nameof(IdContaDebito)); } } }
        /// <summary>
        /// IdContaDeReceita and IdContaDebito are independent nullable references, and either may
        /// be set without the other.
        /// </summary>
        [Column] public int? IdContaDeReceita { get => _idContaDeReceita; set { if (!Equals(_idContaDeReceita, value)) { SendPropertyChanging(); _idContaDeReceita = value; OnPropertyChanged(nameof(IdContaDeReceita)); } } }
        [Column] public int? IdContratoDeServicos { get => _idContratoDeServicos; set { if (!Equals(_idContratoDeServicos, value)) { SendPropertyChanging(); _idContratoDeServicos = value; OnPropertyChanged(nameof(IdContratoDeServicos)); } } }
        [Column] public int? IdContratoDeVendaDeGraos { get => _idContratoDeVendaDeGraos; set { if (!Equals(_idContratoDeVendaDeGraos, value)) { SendPropertyChanging(); _idContratoDeVendaDeGraos = value; OnPropertyChanged(nameof(IdContratoDeVendaDeGraos)); } } }
        [Column] public int? IdImovelRural { get => _idImovelRural; set { if (!Equals(_idImovelRural, value)) { SendPropertyChanging(); _idImovelRural = value; OnPropertyChanged(nameof(IdImovelRural)); } } }
        [Column] public int? IdItem { get => _idItem; set { if (!Equals(_idItem, value)) { SendPropertyChanging(); _idItem = value; OnPropertyChanged(nameof(IdItem)); } } }
        [Column] public int? IdLocalDeArmazenagem { get => _idLocalDeArmazenagem; set { if (!Equals(_idLocalDeArmazenagem, value)) { SendPropertyChanging(); _idLocalDeArmazenagem = value; OnPropertyChanged(nameof(IdLocalDeArmazenagem)); } } }
        [Column] public int IdNota { get => _idNota; set { if (!Equals(_idNota, value)) { SendPropertyChanging(); _idNota = value; OnPropertyChanged(nameof(IdNota)); } } }
        /// <summary>
        /// IdRomaneio is an optional link whose setter changes only its own field.
        /// </summary>
        [Column] public int? IdRomaneio { get => _idRomaneio; set { if (!Equals(_idRomaneio, value)) { SendPropertyChanging(); _idRomaneio = value; OnPropertyChanged(nameof(IdRomaneio)); } } }
        [Column] public int? IdUnidadeDeMedida { get => _idUnidadeDeMedida; set { if (!Equals(_idUnidadeDeMedida, value)) { SendPropertyChanging(); _idUnidadeDeMedida = value; OnPropertyChanged(nameof(IdUnidadeDeMedida)); } } }
        [Column] public int? IdUnidadeDeNegocio { get => _idUnidadeDeNegocio; set { if (!Equals(_idUnidadeDeNegocio, value)) { SendPropertyChanging(); _idUnidadeDeNegocio = value; OnPropertyChanged(nameof(IdUnidadeDeNegocio)); } } }
        [Column] public int? IdUnidadeDeNegocioDebito { get => _idUnidadeDeNegocioDebito; set { if (!Equals(_idUnidadeDeNegocioDebito, value)) { SendPropertyChanging(); _idUnidadeDeNegocioDebito = value; OnPropertyChanged(nameof(IdUnidadeDeNegocioDebito)); } } }
        /// <summary>
        /// Equal booleans box to equal values, so the events fire only when the flag actually
        /// flips.
        /// </summary>
        [Column] public bool IsIsentoDeRetencoes { get => _isIsentoDeRetencoes; set { if (!Equals(_isIsentoDeRetencoes, value)) { SendPropertyChanging(); _isIsentoDeRetencoes = value; OnPropertyChanged(nameof(IsIsentoDeRetencoes)); } } }
        [Column] public string ModalidadeBcIcms { get => _modalidadeBcIcms; set { if (!Equals(_modalidadeBcIcms, value)) { SendPropertyChanging(); _modalidadeBcIcms = value; OnPropertyChanged(nameof(ModalidadeBcIcms)); } } }
        [Column] public string ModalidadeBcIcmsSt { get => _modalidadeBcIcmsSt; set { if (!Equals(_modalidadeBcIcmsSt, value)) { SendPropertyChanging(); _modalidadeBcIcmsSt = value; OnPropertyChanged(nameof(ModalidadeBcIcmsSt)); } } }
        [Column] public string MotivoDesoneracaoIcms { get => _motivoDesoneracaoIcms; set { if (!Equals(_motivoDesoneracaoIcms, value)) { SendPropertyChanging(); _motivoDesoneracaoIcms = value; OnPropertyChanged(nameof(MotivoDesoneracaoIcms)); } } }
        [Column] public string NumeroDoLote { get => _numeroDoLote; set { if (!Equals(_numeroDoLote, value)) { SendPropertyChanging(); _numeroDoLote = value; OnPropertyChanged(nameof(NumeroDoLote)); } } }
        /// <summary>
        /// The percentages are plain decimals, and the class does not restrict them to 0 to 100.
        /// </summary>
        [Column] public decimal PercDiferimentoIcms { get => _percDiferimentoIcms; set { if (!Equals(_percDiferimentoIcms, value)) { SendPropertyChanging(); _percDiferimentoIcms = value; OnPropertyChanged(nameof(PercDiferimentoIcms)); } } }
        [Column] public decimal PercReducaoBcIcms { get => _percReducaoBcIcms; set { if (!Equals(_percReducaoBcIcms, value)) { SendPropertyChanging(); _percReducaoBcIcms = value; OnPropertyChanged(nameof(PercReducaoBcIcms)); } } }
        /// <summary>
        /// Changing Quantidade leaves ValorTotal, ValorLiquido and every tax amount as they were
        /// until each one is assigned.
        /// </summary>
        [Column] public decimal Quantidade { get => _quantidade; set { if (!Equals(_quantidade, value)) { SendPropertyChanging(); _quantidade = value; OnPropertyChanged(nameof(Quantidade)); } } }
        [Column] public decimal ValorAcrescimosEDescontos { get => _valorAcrescimosEDescontos; set { if (!Equals(_valorAcrescimosEDescontos, value)) { SendPropertyChanging(); _valorAcrescimosEDescontos = value; OnPropertyChanged(nameof(ValorAcrescimosEDescontos)); } } }
        [Column] public decimal ValorBcCofins { get => _valorBcCofins; set { if (!Equals(_valorBcCofins, value)) { SendPropertyChanging(); _valorBcCofins = value; OnPropertyChanged(nameof(ValorBcCofins)); } } }
        [Column] public decimal ValorBcCofinsSt { get => _valorBcCofinsSt; set { if (!Equals(_valorBcCofinsSt, value)) { SendPropertyChanging(); _valorBcCofinsSt = value; OnPropertyChanged(nameof(ValorBcCofinsSt)); } } }
        /// <summary>
        /// Each tax base is its own column, set and compared independently of Quantidade,
        /// ValorUnitario and the rates.
        /// </summary>
        [Column] public decimal ValorBcIcms { get => _valorBcIcms; set { if (!Equals(_valorBcIcms, value)) { SendPropertyChanging(); _valorBcIcms = value; OnPropertyChanged(nameof(ValorBcIcms)); } } }
        [Column] public decimal ValorBcIcmsDesonerado { get => _valorBcIcmsDesonerado; set { if (!Equals(_valorBcIcmsDesonerado, value)) { SendPropertyChanging(); _valorBcIcmsDesonerado = value; OnPropertyChanged(nameof(ValorBcIcmsDesonerado)); } } }
        [Column] public decimal ValorBcIcmsSt { get => _valorBcIcmsSt; set { if (!Equals(_valorBcIcmsSt, value)) { SendPropertyChanging(); _valorBcIcmsSt = value; OnPropertyChanged(nameof(ValorBcIcmsSt)); } } }
        [Column] public decimal ValorBcPis { get => _valorBcPis; set { if (!Equals(_valorBcPis, value)) { SendPropertyChanging(); _valorBcPis = value; OnPropertyChanged(nameof(ValorBcPis)); } } }
        [Column] public decimal ValorBcPisSt { get => _valorBcPisSt; set { if (!Equals(_valorBcPisSt, value)) { SendPropertyChanging(); _valorBcPisSt = value; OnPropertyChanged(nameof(ValorBcPisSt)); } } }
        [Column] public decimal ValorCofins { get => _valorCofins; set { if (!Equals(_valorCofins, value)) { SendPropertyChanging(); _valorCofins = value; OnPropertyChanged(nameof(ValorCofins)); } } }
        [Column] public decimal ValorCofinsSt { get => _valorCofinsSt; set { if (!Equals(_valorCofinsSt, value)) { SendPropertyChanging(); _valorCofinsSt = value; OnPropertyChanged(nameof(ValorCofinsSt)); } } }
        /// <summary>
        /// ValorDesconto, ValorFrete, ValorSeguro and ValorOutrasDespesas are separate columns, and
        /// ValorLiquido is not recomputed from them.
        /// </summary>
        [Column] public decimal ValorDesconto { get => _valorDesconto; set { if (!Equals(_valorDesconto, value)) { SendPropertyChanging(); _valorDesconto = value; OnPropertyChanged(nameof(ValorDesconto)); } } }
        [Column] public decimal ValorFrete { get => _valorFrete; set { if (!Equals(_valorFrete, value)) { SendPropertyChanging(); _valorFrete = value; OnPropertyChanged(nameof(ValorFrete)); } } }
        [Column] public decimal ValorIcms { get => _valorIcms; set { if (!Equals(_valorIcms, value)) { SendPropertyChanging(); _valorIcms = value; OnPropertyChanged(nameof(ValorIcms)); } } }
        [Column] public decimal ValorIcmsDesonerado { get => _valorIcmsDesonerado; set { if (!Equals(_valorIcmsDesonerado, value)) { SendPropertyChanging(); _valorIcmsDesonerado = value; OnPropertyChanged(nameof(ValorIcmsDesonerado)); } } }
        [Column] public decimal ValorIcmsSt { get => _valorIcmsSt; set { if (!Equals(_valorIcmsSt, value)) { SendPropertyChanging(); _valorIcmsSt = value; OnPropertyChanged(nameof(ValorIcmsSt)); } } }
        [Column] public decimal ValorIpi { get => _valorIpi; set { if (!Equals(_valorIpi, value)) { SendPropertyChanging(); _valorIpi = value; OnPropertyChanged(nameof(ValorIpi)); } } }
        /// <summary>
        /// ValorLiquido is stored, not derived, so reading it after ValorDesconto changes still
        /// gives the previous figure.
        /// </summary>
        [Column] public decimal ValorLiquido { get => _valorLiquido; set { if (!Equals(_valorLiquido, value)) { SendPropertyChanging(); _valorLiquido = value; OnPropertyChanged(nameof(ValorLiquido)); } } }
        [Column] public decimal ValorOutrasDespesas { get => _valorOutrasDespesas; set { if (!Equals(_valorOutrasDespesas, value)) { SendPropertyChanging(); _valorOutrasDespesas = value; OnPropertyChanged(nameof(ValorOutrasDespesas)); } } }
        [Column] public decimal ValorPis { get => _valorPis; set { if (!Equals(_valorPis, value)) { SendPropertyChanging(); _valorPis = value; OnPropertyChanged(nameof(ValorPis)); } } }
        [Column] public decimal ValorPisSt { get => _valorPisSt; set { if (!Equals(_valorPisSt, value)) { SendPropertyChanging(); _valorPisSt = value; OnPropertyChanged(nameof(ValorPisSt)); } } }
        [Column] public decimal ValorSeguro { get => _valorSeguro; set { if (!Equals(_valorSeguro, value)) { SendPropertyChanging(); _valorSeguro = value; OnPropertyChanged(nameof(ValorSeguro)); } } }
        /// <summary>
        /// ValorTotal starts at 0 on a new instance, like every other decimal here.
        /// </summary>
        [Column] public decimal ValorTotal { get => _valorTotal; set { if (!Equals(_valorTotal, value)) { SendPropertyChanging(); _valorTotal = value; OnPropertyChanged(nameof(ValorTotal)); } } }
        [Column] public decimal ValorUnitario { get => _valorUnitario; set { if (!Equals(_valorUnitario, value)) { SendPropertyChanging(); _valorUnitario = value; OnPropertyChanged(nameof(ValorUnitario)); } } }

        /// <summary>
        /// BOChanged has the PropertyChangedEventHandler signature, so it can be attached to
        /// another object's PropertyChanged event. Each event is passed to PropertyCopier.Copia,
        /// with this entity as the third argument. While the handler is attached, the source
        /// object's event keeps a reference to this entity.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => PropertyCopier.Copia(sender, e, this);
    }
}

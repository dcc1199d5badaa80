/*
 * Maps one row of the NaturezaDeOperacao table to an object for LINQ to SQL. Beyond a name and
 * description, the row holds five boolean flags stored as smallint columns and an optional Cfop
 * number. It also holds eight code strings (CEnqIpi, four Cst fields, Csosn and two base
 * modalities), eight optional decimals for rates and a reduction, and two trailing strings. Each
 * setter writes its private field and calls NotifyPropertyChanged with the property name only when
 * the value differs, so reassigning the same value is silent. The class itself checks no relations
 * between codes and rates; every property is set independently.
 */
namespace DataAccess.Entity
{
    using System;
    using System.Data.Linq.Mapping;
    using Domain.entity;

    [Table(Name="NaturezaDeOperacao")]
    public class NaturezaDeOperacaoEntity : BasicEntity
    {

        private int _Id;

        private byte[] _TimeStamp;

        private string _Nome;

        private string _Descricao;

        private bool _IsAtiva;

        private bool _IsHabilitadoParaNFe;

        private bool _IsMovimentacaoDeMercadorias;

        private bool _IsContabilizavel;

        private bool _IsContratoDeVendaObrigatorio;

        private Nullable<int> _Cfop;

        private string _CEnqIpi;

        private string _CstIcms;

        private string _CstPis;

        private string _CstCofins;

        private string _CstIpi;

        private string _Csosn;

        private string _ModalidadeBcIcms;

        private string _ModalidadeBcIcmsSt;

        private Nullable<decimal> _PercReducaoBcIcms;

        private Nullable<decimal> _AliquotaIcms;

        private Nullable<decimal> _AliquotaIcmsSt;

        private Nullable<decimal> _AliquotaPis;

        private Nullable<decimal> _AliquotaPisSt;

        private Nullable<decimal> _AliquotaCofins;

        private Nullable<decimal> _AliquotaCofinsSt;

        private Nullable<decimal> _AliquotaIpi;

        private string _CodigoBeneficioFiscalUF;

        private string _InformacoesAdicionaisFisco;

        /// <summary>
        /// The database generates this key on insert, and LINQ to SQL reads it back after submit. A
        /// new instance keeps 0 until then unless assigned.
        /// </summary>
        [Column(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if ((this._Id != value))
                {
                    this._Id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// This version column is part of LINQ to SQL's optimistic concurrency check on update and
        /// delete. object.Equals on byte arrays compares references, so assigning a fresh copy with
        /// the same bytes still notifies.
        /// </summary>
        [Column(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._TimeStamp;
            }
            set
            {
                if ((object.Equals(this._TimeStamp, value) == false))
                {
                    this._TimeStamp = value;
                    NotifyPropertyChanged("TimeStamp");
                }
            }
        }

        [Column]
        public string Nome
        {
            get
            {
                return this._Nome;
            }
            set
            {
                // Ordinal comparison makes the check case sensitive: renaming "Venda" to "VENDA"
                // notifies. Null and "" are treated as different values.
                if (string.Equals(_Nome, value, StringComparison.Ordinal) == false)
                {
                    this._Nome = value;
                    NotifyPropertyChanged("Nome");
                }
            }
        }

        [Column]
        public string Descricao
        {
            get
            {
                return this._Descricao;
            }
            set
            {
                if (string.Equals(_Descricao, value, StringComparison.Ordinal) == false)
                {
                    this._Descricao = value;
                    NotifyPropertyChanged("Descricao");
                }
            }
        }

        /// <summary>
        /// DbType smallint makes LINQ to SQL convert the bool to and from a smallint column instead
        /// of bit. The same mapping is repeated on the four flags that follow.
        /// </summary>
        [Column(DbType="smallint")]
        public bool IsAtiva
        {
            get
            {
                return this._IsAtiva;
            }
            set
            {
                if ((this._IsAtiva != value))
                {
                    this._IsAtiva = value;
                    NotifyPropertyChanged("IsAtiva");
                }
            }
        }

        /// <summary>
        /// Like IsAtiva, this flag is an independent bool. Setting it does not change or check any
        /// other property.
        /// </summary>
        [Column(DbType="smallint")]
        public bool IsHabilitadoParaNFe
        {
            get
            {
                return this._IsHabilitadoParaNFe;
            }
            set
            {
                if ((this._IsHabilitadoParaNFe != value))
                {
                    this._IsHabilitadoParaNFe = value;
                    NotifyPropertyChanged("IsHabilitadoParaNFe");
                }
            }
        }

        [Column(DbType="smallint")]
        public bool IsMovimentacaoDeMercadorias
        {
            get
            {
                return this._IsMovimentacaoDeMercadorias;
            }
            set
            {
                if ((this._IsMovimentacaoDeMercadorias != value))
                {
                    this._IsMovimentacaoDeMercadorias = value;
                    NotifyPropertyChanged("IsMovimentacaoDeMercadorias");
                }
            }
        }

        [Column(DbType="smallint")]
        public bool IsContabilizavel
        {
            get
            {
                return this._IsContabilizavel;
            }
            set
            {
                if ((this._IsContabilizavel != value))
                {
                    this._IsContabilizavel = value;
                    NotifyPropertyChanged("IsContabilizavel");
                }
            }
        }

        /// <summary>
        /// The setter follows the same pattern as the other flags: true to true raises nothing, and
        /// true to false notifies once.
        /// </summary>
        [Column(DbType="smallint")]
        public bool IsContratoDeVendaObrigatorio
        {
            get
            {
                return this._IsContratoDeVendaObrigatorio;
            }
            set
            {
                if ((this._IsContratoDeVendaObrigatorio != value))
                {
                    this._IsContratoDeVendaObrigatorio = value;
                    NotifyPropertyChanged("IsContratoDeVendaObrigatorio");
                }
            }
        }

        /// <summary>
        /// Being nullable, an absent Cfop is stored as a database null and not as 0. Null to null
        /// raises nothing, and null to 0 is a change.
        /// </summary>
        [Column]
        public Nullable<int> Cfop
        {
            get
            {
                return this._Cfop;
            }
            set
            {
                if ((this._Cfop != value))
                {
                    this._Cfop = value;
                    NotifyPropertyChanged("Cfop");
                }
            }
        }

        /// <summary>
        /// Kept as a string, so any leading zeros or padding in the code are preserved and compared
        /// exactly.
        /// </summary>
        [Column]
        public string CEnqIpi
        {
            get
            {
                return this._CEnqIpi;
            }
            set
            {
                if (string.Equals(_CEnqIpi, value, StringComparison.Ordinal) == false)
                {
                    this._CEnqIpi = value;
                    NotifyPropertyChanged("CEnqIpi");
                }
            }
        }

        /// <summary>
        /// The Cst codes are strings compared ordinally, so "00" and "0" are different values and
        /// switching between them notifies.
        /// </summary>
        [Column]
        public string CstIcms
        {
            get
            {
                return this._CstIcms;
            }
            set
            {
                if (string.Equals(_CstIcms, value, StringComparison.Ordinal) == false)
                {
                    this._CstIcms = value;
                    NotifyPropertyChanged("CstIcms");
                }
            }
        }

        [Column]
        public string CstPis
        {
            get
            {
                return this._CstPis;
            }
            set
            {
                if (string.Equals(_CstPis, value, StringComparison.Ordinal) == false)
                {
                    this._CstPis = value;
                    NotifyPropertyChanged("CstPis");
                }
            }
        }

        [Column]
        public string CstCofins
        {
            get
            {
                return this._CstCofins;
            }
            set
            {
                if (string.Equals(_CstCofins, value, StringComparison.Ordinal) == false)
                {
                    this._CstCofins = value;
                    NotifyPropertyChanged("CstCofins");
                }
            }
        }

        [Column]
        public string CstIpi
        {
            get
            {
                return this._CstIpi;
            }
            set
            {
                if (string.Equals(_CstIpi, value, StringComparison.Ordinal) == false)
                {
                    this._CstIpi = value;
                    NotifyPropertyChanged("CstIpi");
                }
            }
        }

        /// <summary>
        /// Csosn is stored independently of CstIcms. Nothing here prevents both being filled or
        /// both being null.
        /// </summary>
        [Column]
        public string Csosn
        {
            get
            {
                return this._Csosn;
            }
            set
            {
                if (string.Equals(_Csosn, value, StringComparison.Ordinal) == false)
                {
                    this._Csosn = value;
                    NotifyPropertyChanged("Csosn");
                }
            }
        }

        /// <summary>
        /// Both base modality codes are plain strings with ordinal comparison. The class applies no
        /// range or allowed-value check to them.
        /// </summary>
        [Column]
        public string ModalidadeBcIcms
        {
            get
            {
                return this._ModalidadeBcIcms;
            }
            set
            {
                if (string.Equals(_ModalidadeBcIcms, value, StringComparison.Ordinal) == false)
                {
                    this._ModalidadeBcIcms = value;
                    NotifyPropertyChanged("ModalidadeBcIcms");
                }
            }
        }

        [Column]
        public string ModalidadeBcIcmsSt
        {
            get
            {
                return this._ModalidadeBcIcmsSt;
            }
            set
            {
                if (string.Equals(_ModalidadeBcIcmsSt, value, StringComparison.Ordinal) == false)
                {
                    this._ModalidadeBcIcmsSt = value;
                    NotifyPropertyChanged("ModalidadeBcIcmsSt");
                }
            }
        }

        /// <summary>
        /// Nullable decimal comparison uses decimal equality, which ignores scale. Setting 10.00
        /// when 10.0 is stored raises nothing, and the field keeps 10.0. Null to 0 is a change.
        /// </summary>
        [Column]
        public Nullable<decimal> PercReducaoBcIcms
        {
            get
            {
                return this._PercReducaoBcIcms;
            }
            set
            {
                if ((this._PercReducaoBcIcms != value))
                {
                    this._PercReducaoBcIcms = value;
                    NotifyPropertyChanged("PercReducaoBcIcms");
                }
            }
        }

        /// <summary>
        /// Each rate below is an independent nullable decimal. A null rate and a rate of 0 are
        /// distinct stored values, and moving between them notifies.
        /// </summary>
        [Column]
        public Nullable<decimal> AliquotaIcms
        {
            get
            {
                return this._AliquotaIcms;
            }
            set
            {
                if ((this._AliquotaIcms != value))
                {
                    this._AliquotaIcms = value;
                    NotifyPropertyChanged("AliquotaIcms");
                }
            }
        }

        /// <summary>
        /// The St rate has its own column and is not derived from AliquotaIcms, so both must be set
        /// separately.
        /// </summary>
        [Column]
        public Nullable<decimal> AliquotaIcmsSt
        {
            get
            {
                return this._AliquotaIcmsSt;
            }
            set
            {
                if ((this._AliquotaIcmsSt != value))
                {
                    this._AliquotaIcmsSt = value;
                    NotifyPropertyChanged("AliquotaIcmsSt");
                }
            }
        }

        [Column]
        public Nullable<decimal> AliquotaPis
        {
            get
            {
                return this._AliquotaPis;
            }
            set
            {
                if ((this._AliquotaPis != value))
                {
                    this._AliquotaPis = value;
                    NotifyPropertyChanged("AliquotaPis");
                }
            }
        }

        [Column]
        public Nullable<decimal> AliquotaPisSt
        {
            get
            {
                return this._AliquotaPisSt;
            }
            set
            {
                if ((this._AliquotaPisSt != value))
                {
                    this._AliquotaPisSt = value;
                    NotifyPropertyChanged("AliquotaPisSt");
                }
            }
        }

        [Column]
        public Nullable<decimal> AliquotaCofins
        {
            get
            {
                return this._AliquotaCofins;
            }
            set
            {
                if ((this._AliquotaCofins != value))
                {
                    this._AliquotaCofins = value;
                    NotifyPropertyChanged("AliquotaCofins");
                }
            }
        }

        [Column]
        public Nullable<decimal> AliquotaCofinsSt
        {
            get
            {
                return this._AliquotaCofinsSt;
            }
            set
            {
                if ((this._AliquotaCofinsSt != value))
                {
                    this._AliquotaCofinsSt = value;
                    NotifyPropertyChanged("AliquotaCofinsSt");
                }
            }
        }

        /// <summary>
        /// As with the other rates, no sign or upper bound is enforced here, and any decimal value
        /// is accepted and stored.
        /// </summary>
        [Column]
        public Nullable<decimal> AliquotaIpi
        {
            get
            {
                return this._AliquotaIpi;
            }
            set
            {
                if ((this._AliquotaIpi != value))
                {
                    this._AliquotaIpi = value;
                    NotifyPropertyChanged("AliquotaIpi");
                }
            }
        }

        /// <summary>
        /// Compared ordinally like the other strings, so case or whitespace changes count as
        /// changes.
        /// </summary>
        [Column]
        public string CodigoBeneficioFiscalUF
        {
            get
            {
                return this._CodigoBeneficioFiscalUF;
            }
            set
            {
                if (string.Equals(_CodigoBeneficioFiscalUF, value, StringComparison.Ordinal) == false)
                {
                    this._CodigoBeneficioFiscalUF = value;
                    NotifyPropertyChanged("CodigoBeneficioFiscalUF");
                }
            }
        }

        [Column]
        public string InformacoesAdicionaisFisco
        {
            get
            {
                return this._InformacoesAdicionaisFisco;
            }
            set
            {
                // Null and "" differ under this comparison, so clearing the text from null to
                // empty still raises a notification.
                if (string.Equals(_InformacoesAdicionaisFisco, value, StringComparison.Ordinal) == false)
                {
                    this._InformacoesAdicionaisFisco = value;
                    NotifyPropertyChanged("InformacoesAdicionaisFisco");
                }
            }
        }
    }
}

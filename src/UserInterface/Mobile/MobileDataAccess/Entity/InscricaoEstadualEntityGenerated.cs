/*
 * Maps the InscricaoEstadual table for LINQ to SQL as a flat set of column properties, each over
 * its own debugger-hidden field. The first two override BasicEntity's Id and TimeStamp to attach
 * the key and version mapping. The rest are plain columns: groups of settings for NF, NFe, MDFe
 * and CTe, plus several id and flag columns. Every setter compares the new value with the stored
 * one using an equality suited to its type. Only when they differ does it assign and call
 * OnPropertyChanged with the Change member named like the property. No column is validated or
 * derived here.
 */
namespace DataAccess.Entity
{
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="InscricaoEstadual")]
    public class InscricaoEstadualEntity : Domain.entity.BasicEntity
    {
        /// <summary>
        /// Fields are hidden from the debugger's variable views, so watch the properties instead;
        /// they show what LINQ to SQL loaded.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Numero;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdEmpresa;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Nome;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _Ativa;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdEndereco;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _SerieNF;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _IsNumeracaoAutomatica;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _IsEmissaoDeNFeHabilitada;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _AmbienteNFe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ModoNFe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<System.DateTime> _DataEHoraContingencia;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _PerfilEFD;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdContabilista;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _PossuiDireitoCreditoIcms;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IndicadorAtividadeSped;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _SerieMDFe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _IsNumeracaoAutomaticaMDFe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _AmbienteMDFe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _SerieCTe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _IsNumeracaoAutomaticaCTe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _AmbienteCTe;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ModoCTe;

        /// <summary>
        /// The database supplies the key on insert. Because no Storage is named, LINQ to SQL writes
        /// it back through this setter, which then reports the change.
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
                if (this._Id != value)
                {
                    this._Id = value;
                    this.OnPropertyChanged(Change.Id);
                }
            }
        }

        /// <summary>
        /// The IsVersion column is what LINQ to SQL compares on update and delete to detect a
        /// concurrent edit. Equality here is by array reference, so a new array with identical
        /// bytes still assigns and notifies.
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
                if (System.Object.Equals(this._TimeStamp, value) == false)
                {
                    this._TimeStamp = value;
                    this.OnPropertyChanged(Change.TimeStamp);
                }
            }
        }

        /// <summary>
        /// Numero is a string here, unlike the int Numero in ExcecaoFrotasEntity, so every
        /// character set is kept as given. string.Equals is ordinal and null-safe, so going from
        /// null to an empty string counts as a change.
        /// </summary>
        [Column]
        public string Numero
        {
            get
            {
                return this._Numero;
            }
            set
            {
                if (string.Equals(this._Numero, value) == false)
                {
                    this._Numero = value;
                    this.OnPropertyChanged(Change.Numero);
                }
            }
        }

        /// <summary>
        /// A plain int, so an instance never given an IdEmpresa carries 0.
        /// </summary>
        [Column]
        public int IdEmpresa
        {
            get
            {
                return this._IdEmpresa;
            }
            set
            {
                if (this._IdEmpresa != value)
                {
                    this._IdEmpresa = value;
                    this.OnPropertyChanged(Change.IdEmpresa);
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
                if (string.Equals(this._Nome, value) == false)
                {
                    this._Nome = value;
                    this.OnPropertyChanged(Change.Nome);
                }
            }
        }

        /// <summary>
        /// The bool maps to a smallint column through DbType, and LINQ to SQL converts it on read
        /// and write. The other smallint-typed bool columns below work the same way.
        /// </summary>
        [Column(DbType="smallint")]
        public bool Ativa
        {
            get
            {
                return this._Ativa;
            }
            set
            {
                if (this._Ativa != value)
                {
                    this._Ativa = value;
                    this.OnPropertyChanged(Change.Ativa);
                }
            }
        }

        /// <summary>
        /// Nullable ids are compared with Object.Equals, which boxes both sides. Null to null is
        /// silent; null to 0 notifies.
        /// </summary>
        [Column]
        public System.Nullable<int> IdEndereco
        {
            get
            {
                return this._IdEndereco;
            }
            set
            {
                if (System.Object.Equals(this._IdEndereco, value) == false)
                {
                    this._IdEndereco = value;
                    this.OnPropertyChanged(Change.IdEndereco);
                }
            }
        }

        /// <summary>
        /// SerieNF, like SerieMDFe and SerieCTe below, is stored as given, with no trimming or
        /// format check in this class.
        /// </summary>
        [Column]
        public string SerieNF
        {
            get
            {
                return this._SerieNF;
            }
            set
            {
                if (string.Equals(this._SerieNF, value) == false)
                {
                    this._SerieNF = value;
                    this.OnPropertyChanged(Change.SerieNF);
                }
            }
        }

        /// <summary>
        /// Compared with != on bool, so setting true twice in a row notifies only once.
        /// </summary>
        [Column(DbType="smallint")]
        public bool IsNumeracaoAutomatica
        {
            get
            {
                return this._IsNumeracaoAutomatica;
            }
            set
            {
                if (this._IsNumeracaoAutomatica != value)
                {
                    this._IsNumeracaoAutomatica = value;
                    this.OnPropertyChanged(Change.IsNumeracaoAutomatica);
                }
            }
        }

        /// <summary>
        /// Nothing in this class ties this flag to AmbienteNFe, ModoNFe or DataEHoraContingencia.
        /// Each is set, notified and stored on its own.
        /// </summary>
        [Column(DbType="smallint")]
        public bool IsEmissaoDeNFeHabilitada
        {
            get
            {
                return this._IsEmissaoDeNFeHabilitada;
            }
            set
            {
                if (this._IsEmissaoDeNFeHabilitada != value)
                {
                    this._IsEmissaoDeNFeHabilitada = value;
                    this.OnPropertyChanged(Change.IsEmissaoDeNFeHabilitada);
                }
            }
        }

        /// <summary>
        /// The comparison is ordinal, so a change only in letter case, such as "a" to "A", still
        /// counts as a change and notifies.
        /// </summary>
        [Column]
        public string AmbienteNFe
        {
            get
            {
                return this._AmbienteNFe;
            }
            set
            {
                if (string.Equals(this._AmbienteNFe, value) == false)
                {
                    this._AmbienteNFe = value;
                    this.OnPropertyChanged(Change.AmbienteNFe);
                }
            }
        }

        [Column]
        public string ModoNFe
        {
            get
            {
                return this._ModoNFe;
            }
            set
            {
                if (string.Equals(this._ModoNFe, value) == false)
                {
                    this._ModoNFe = value;
                    this.OnPropertyChanged(Change.ModoNFe);
                }
            }
        }

        /// <summary>
        /// Boxed DateTime values are compared by tick count and not by Kind. Replacing a value with
        /// one of the same ticks but a different Kind is therefore treated as no change. Null to
        /// null is also silent.
        /// </summary>
        [Column]
        public System.Nullable<System.DateTime> DataEHoraContingencia
        {
            get
            {
                return this._DataEHoraContingencia;
            }
            set
            {
                if (System.Object.Equals(this._DataEHoraContingencia, value) == false)
                {
                    this._DataEHoraContingencia = value;
                    this.OnPropertyChanged(Change.DataEHoraContingencia);
                }
            }
        }

        /// <summary>
        /// PerfilEFD is a free string here, and this class enforces no set of allowed values.
        /// </summary>
        [Column]
        public string PerfilEFD
        {
            get
            {
                return this._PerfilEFD;
            }
            set
            {
                if (string.Equals(this._PerfilEFD, value) == false)
                {
                    this._PerfilEFD = value;
                    this.OnPropertyChanged(Change.PerfilEFD);
                }
            }
        }

        /// <summary>
        /// Nullable like IdEndereco and compared the same way.
        /// </summary>
        [Column]
        public System.Nullable<int> IdContabilista
        {
            get
            {
                return this._IdContabilista;
            }
            set
            {
                if (System.Object.Equals(this._IdContabilista, value) == false)
                {
                    this._IdContabilista = value;
                    this.OnPropertyChanged(Change.IdContabilista);
                }
            }
        }

        /// <summary>
        /// Another smallint-backed bool; a new instance starts as false until it is set or loaded.
        /// </summary>
        [Column(DbType="smallint")]
        public bool PossuiDireitoCreditoIcms
        {
            get
            {
                return this._PossuiDireitoCreditoIcms;
            }
            set
            {
                if (this._PossuiDireitoCreditoIcms != value)
                {
                    this._PossuiDireitoCreditoIcms = value;
                    this.OnPropertyChanged(Change.PossuiDireitoCreditoIcms);
                }
            }
        }

        /// <summary>
        /// A nullable int mapped to smallint. The setter accepts values outside the smallint range
        /// of -32768 to 32767, so for example 40000 is stored in the property although it does not
        /// fit the column.
        /// </summary>
        [Column(DbType="smallint")]
        public System.Nullable<int> IndicadorAtividadeSped
        {
            get
            {
                return this._IndicadorAtividadeSped;
            }
            set
            {
                if (System.Object.Equals(this._IndicadorAtividadeSped, value) == false)
                {
                    this._IndicadorAtividadeSped = value;
                    this.OnPropertyChanged(Change.IndicadorAtividadeSped);
                }
            }
        }

        [Column]
        public string SerieMDFe
        {
            get
            {
                return this._SerieMDFe;
            }
            set
            {
                if (string.Equals(this._SerieMDFe, value) == false)
                {
                    this._SerieMDFe = value;
                    this.OnPropertyChanged(Change.SerieMDFe);
                }
            }
        }

        /// <summary>
        /// The MDFe settings follow the NFe ones: a series string, an automatic-numbering flag
        /// stored as smallint, and an environment string, each notified separately.
        /// </summary>
        [Column(DbType="smallint")]
        public bool IsNumeracaoAutomaticaMDFe
        {
            get
            {
                return this._IsNumeracaoAutomaticaMDFe;
            }
            set
            {
                if (this._IsNumeracaoAutomaticaMDFe != value)
                {
                    this._IsNumeracaoAutomaticaMDFe = value;
                    this.OnPropertyChanged(Change.IsNumeracaoAutomaticaMDFe);
                }
            }
        }

        [Column]
        public string AmbienteMDFe
        {
            get
            {
                return this._AmbienteMDFe;
            }
            set
            {
                if (string.Equals(this._AmbienteMDFe, value) == false)
                {
                    this._AmbienteMDFe = value;
                    this.OnPropertyChanged(Change.AmbienteMDFe);
                }
            }
        }

        [Column]
        public string SerieCTe
        {
            get
            {
                return this._SerieCTe;
            }
            set
            {
                if (string.Equals(this._SerieCTe, value) == false)
                {
                    this._SerieCTe = value;
                    this.OnPropertyChanged(Change.SerieCTe);
                }
            }
        }

        /// <summary>
        /// The CTe settings mirror the MDFe ones, with ModoCTe added after the environment string.
        /// </summary>
        [Column(DbType="smallint")]
        public bool IsNumeracaoAutomaticaCTe
        {
            get
            {
                return this._IsNumeracaoAutomaticaCTe;
            }
            set
            {
                if (this._IsNumeracaoAutomaticaCTe != value)
                {
                    this._IsNumeracaoAutomaticaCTe = value;
                    this.OnPropertyChanged(Change.IsNumeracaoAutomaticaCTe);
                }
            }
        }

        [Column]
        public string AmbienteCTe
        {
            get
            {
                return this._AmbienteCTe;
            }
            set
            {
                if (string.Equals(this._AmbienteCTe, value) == false)
                {
                    this._AmbienteCTe = value;
                    this.OnPropertyChanged(Change.AmbienteCTe);
                }
            }
        }

        /// <summary>
        /// Following the same pattern, a further column here would take a hidden field, a [Column]
        /// property and a matching Change member for its notification.
        /// </summary>
        [Column]
        public string ModoCTe
        {
            get
            {
                return this._ModoCTe;
            }
            set
            {
                if (string.Equals(this._ModoCTe, value) == false)
                {
                    this._ModoCTe = value;
                    this.OnPropertyChanged(Change.ModoCTe);
                }
            }
        }
    }
}

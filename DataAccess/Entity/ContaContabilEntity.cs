/*
 * Maps ContaContabil rows for LINQ to SQL: a node of an account tree with its classification
 * strings, reduced code, level, nature, report groupings and links to other accounts. The links
 * IdContaMae, IdContaDaDfc and IdContaIRPF are int? and may be NULL. Nothing in this class checks
 * that they point at existing rows or that Grau matches the depth. Every setter returns early when
 * the value is unchanged and otherwise notifies before and after storing.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ContaContabil: an account of the chart of accounts (IdContaMae empty at the roots).</summary>
    [Table(Name = "ContaContabil")]
    public class ContaContabilEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private bool _ativa;
        private string _classificacao;
        private string _classificacaoDestino;
        private int _codigoReduzido;
        private int _grau;
        private string _grupoDeOrcamentoAgricola;
        private string _grupoDoDRE;
        private int? _idContaDaDfc;
        private int? _idContaIRPF;
        private int? _idContaMae;
        private bool _isEbitda;
        private string _natureza;
        private string _nome;
        private string _sequenciaClassificacao;
        private string _tipoDeCustoVariavel;

        /// <summary>
        /// The database assigns Id on insert (IsDbGenerated), and LINQ to SQL reads it back.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// IsVersion means LINQ to SQL uses this column to detect concurrent updates. Equals on
        /// byte[] compares references, so a fresh array with identical bytes still counts as a
        /// change.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Bool columns default to false on a new entity, so Ativa and IsEbitda start as false
        /// until set.
        /// </summary>
        [Column] public bool Ativa { get => _ativa; set { if (!Equals(_ativa, value)) { SendPropertyChanging(); _ativa = value; OnPropertyChanged(nameof(Ativa)); } } }
        /// <summary>
        /// Strings compare with ordinal, case-sensitive Equals. Setting "1.01" over "1.01" does
        /// nothing, while setting null over "" does raise the notifications.
        /// </summary>
        [Column] public string Classificacao { get => _classificacao; set { if (!Equals(_classificacao, value)) { SendPropertyChanging(); _classificacao = value; OnPropertyChanged(nameof(Classificacao)); } } }
        [Column] public string ClassificacaoDestino { get => _classificacaoDestino; set { if (!Equals(_classificacaoDestino, value)) { SendPropertyChanging(); _classificacaoDestino = value; OnPropertyChanged(nameof(ClassificacaoDestino)); } } }
        /// <summary>
        /// CodigoReduzido and Grau are plain int and start at 0 until set.
        /// </summary>
        [Column] public int CodigoReduzido { get => _codigoReduzido; set { if (!Equals(_codigoReduzido, value)) { SendPropertyChanging(); _codigoReduzido = value; OnPropertyChanged(nameof(CodigoReduzido)); } } }
        [Column] public int Grau { get => _grau; set { if (!Equals(_grau, value)) { SendPropertyChanging(); _grau = value; OnPropertyChanged(nameof(Grau)); } } }
        [Column] public string GrupoDeOrcamentoAgricola { get => _grupoDeOrcamentoAgricola; set { if (!Equals(_grupoDeOrcamentoAgricola, value)) { SendPropertyChanging(); _grupoDeOrcamentoAgricola = value; OnPropertyChanged(nameof(GrupoDeOrcamentoAgricola)); } } }
        [Column] public string GrupoDoDRE { get => _grupoDoDRE; set { if (!Equals(_grupoDoDRE, value)) { SendPropertyChanging(); _grupoDoDRE = value; OnPropertyChanged(nameof(GrupoDoDRE)); } } }
        [Column] public int? IdContaDaDfc { get => _idContaDaDfc; set { if (!Equals(_idContaDaDfc, value)) { SendPropertyChanging(); _idContaDaDfc = value; OnPropertyChanged(nameof(IdContaDaDfc)); } } }
        [Column] public int? IdContaIRPF { get => _idContaIRPF; set { if (!Equals(_idContaIRPF, value)) { SendPropertyChanging(); _idContaIRPF = value; OnPropertyChanged(nameof(IdContaIRPF)); } } }
        /// <summary>
        /// Two null int? values are equal under Equals, so setting null over null raises nothing.
        /// Setting 0 is a different value from null.
        /// </summary>
        [Column] public int? IdContaMae { get => _idContaMae; set { if (!Equals(_idContaMae, value)) { SendPropertyChanging(); _idContaMae = value; OnPropertyChanged(nameof(IdContaMae)); } } }
        [Column] public bool IsEbitda { get => _isEbitda; set { if (!Equals(_isEbitda, value)) { SendPropertyChanging(); _isEbitda = value; OnPropertyChanged(nameof(IsEbitda)); } } }
        [Column] public string Natureza { get => _natureza; set { if (!Equals(_natureza, value)) { SendPropertyChanging(); _natureza = value; OnPropertyChanged(nameof(Natureza)); } } }
        [Column] public string Nome { get => _nome; set { if (!Equals(_nome, value)) { SendPropertyChanging(); _nome = value; OnPropertyChanged(nameof(Nome)); } } }
        [Column] public string SequenciaClassificacao { get => _sequenciaClassificacao; set { if (!Equals(_sequenciaClassificacao, value)) { SendPropertyChanging(); _sequenciaClassificacao = value; OnPropertyChanged(nameof(SequenciaClassificacao)); } } }
        [Column] public string TipoDeCustoVariavel { get => _tipoDeCustoVariavel; set { if (!Equals(_tipoDeCustoVariavel, value)) { SendPropertyChanging(); _tipoDeCustoVariavel = value; OnPropertyChanged(nameof(TipoDeCustoVariavel)); } } }
    }
}

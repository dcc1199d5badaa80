/*
 * Gives LINQ to SQL an object shape for rows of ContaIRPF. Each private field backs one mapped
 * property. Every setter skips equal values, calls SendPropertyChanging before the field is
 * overwritten and calls OnPropertyChanged afterwards, both inherited from BasicEntity. Id and
 * TimeStamp override base members, so code written against BasicEntity also reaches this table's
 * key and row version.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ContaIRPF: an account of the income-tax (IRPF) chart (IdContaMae empty at the roots).</summary>
    [Table(Name = "ContaIRPF")]
    public class ContaIRPFEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private bool _ativa;
        private string _classificacao;
        private string _classificacaoDestino;
        private int _codigoReduzido;
        private int _grau;
        private string _grupoDoDRE;
        /// <summary>
        /// Nullable, and Equals(null, null) is true, so setting null over null raises nothing,
        /// while null to 0 counts as a change and fires both events.
        /// </summary>
        private int? _idContaMae;
        private string _natureza;
        private string _nome;
        private string _sequenciaClassificacao;

        /// <summary>
        /// IsDbGenerated makes LINQ to SQL leave Id out of the INSERT and copy the
        /// database-generated key back after SubmitChanges, so a value set on a new entity is not
        /// the one stored.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// LINQ to SQL checks the version column on UPDATE and DELETE for optimistic concurrency.
        /// Equals on two byte arrays compares references, so assigning a new array with the same
        /// bytes still raises both notifications.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public bool Ativa { get => _ativa; set { if (!Equals(_ativa, value)) { SendPropertyChanging(); _ativa = value; OnPropertyChanged(nameof(Ativa)); } } }
        [Column] public string Classificacao { get => _classificacao; set { if (!Equals(_classificacao, value)) { SendPropertyChanging(); _classificacao = value; OnPropertyChanged(nameof(Classificacao)); } } }
        [Column] public string ClassificacaoDestino { get => _classificacaoDestino; set { if (!Equals(_classificacaoDestino, value)) { SendPropertyChanging(); _classificacaoDestino = value; OnPropertyChanged(nameof(ClassificacaoDestino)); } } }
        [Column] public int CodigoReduzido { get => _codigoReduzido; set { if (!Equals(_codigoReduzido, value)) { SendPropertyChanging(); _codigoReduzido = value; OnPropertyChanged(nameof(CodigoReduzido)); } } }
        [Column] public int Grau { get => _grau; set { if (!Equals(_grau, value)) { SendPropertyChanging(); _grau = value; OnPropertyChanged(nameof(Grau)); } } }
        [Column] public string GrupoDoDRE { get => _grupoDoDRE; set { if (!Equals(_grupoDoDRE, value)) { SendPropertyChanging(); _grupoDoDRE = value; OnPropertyChanged(nameof(GrupoDoDRE)); } } }
        [Column] public int? IdContaMae { get => _idContaMae; set { if (!Equals(_idContaMae, value)) { SendPropertyChanging(); _idContaMae = value; OnPropertyChanged(nameof(IdContaMae)); } } }
        [Column] public string Natureza { get => _natureza; set { if (!Equals(_natureza, value)) { SendPropertyChanging(); _natureza = value; OnPropertyChanged(nameof(Natureza)); } } }
        [Column] public string Nome { get => _nome; set { if (!Equals(_nome, value)) { SendPropertyChanging(); _nome = value; OnPropertyChanged(nameof(Nome)); } } }
        [Column] public string SequenciaClassificacao { get => _sequenciaClassificacao; set { if (!Equals(_sequenciaClassificacao, value)) { SendPropertyChanging(); _sequenciaClassificacao = value; OnPropertyChanged(nameof(SequenciaClassificacao)); } } }
    }
}

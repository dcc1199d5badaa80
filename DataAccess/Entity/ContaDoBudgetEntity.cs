/*
 * Maps ContaDoBudget rows for LINQ to SQL: a budget account with a level, a parent link, a nature,
 * a name and an ordering key. Setters skip unchanged values and otherwise notify before and after
 * storing.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ContaDoBudget: an account of the budget's hierarchy (IdContaMae empty at the roots).</summary>
    [Table(Name = "ContaDoBudget")]
    public class ContaDoBudgetEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _grau;
        private int? _idContaMae;
        private string _natureza;
        private string _nome;
        private string _ordem;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Grau is a plain int, 0 until set. Nothing here keeps it in step with the depth implied
        /// by IdContaMae.
        /// </summary>
        [Column] public int Grau { get => _grau; set { if (!Equals(_grau, value)) { SendPropertyChanging(); _grau = value; OnPropertyChanged(nameof(Grau)); } } }
        /// <summary>
        /// Two null int? values are equal under Equals, so setting null on a root again raises
        /// nothing. Note that 0 and null are different values.
        /// </summary>
        [Column] public int? IdContaMae { get => _idContaMae; set { if (!Equals(_idContaMae, value)) { SendPropertyChanging(); _idContaMae = value; OnPropertyChanged(nameof(IdContaMae)); } } }
        [Column] public string Natureza { get => _natureza; set { if (!Equals(_natureza, value)) { SendPropertyChanging(); _natureza = value; OnPropertyChanged(nameof(Natureza)); } } }
        [Column] public string Nome { get => _nome; set { if (!Equals(_nome, value)) { SendPropertyChanging(); _nome = value; OnPropertyChanged(nameof(Nome)); } } }
        /// <summary>
        /// Ordem is a string, so sorting on it is textual: "10" comes before "9".
        /// </summary>
        [Column] public string Ordem { get => _ordem; set { if (!Equals(_ordem, value)) { SendPropertyChanging(); _ordem = value; OnPropertyChanged(nameof(Ordem)); } } }
    }
}

/*
 * Maps CorrespondenciaCfop rows for LINQ to SQL as a lookup record of four columns plus key and
 * version. Each column sits behind a setter that raises BasicEntity's changing and changed
 * notifications only when the value actually differs.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table CorrespondenciaCfop: the entry CFOP that answers an exit CFOP, by activity and origin.</summary>
    [Table(Name = "CorrespondenciaCfop")]
    public class CorrespondenciaCfopEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private string _atividade;
        private int _cfop;
        private int _cfopCorrespondente;
        private string _procedencia;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// The setter accepts any string, including null, and compares ordinally and
        /// case-sensitively.
        /// </summary>
        [Column] public string Atividade { get => _atividade; set { if (!Equals(_atividade, value)) { SendPropertyChanging(); _atividade = value; OnPropertyChanged(nameof(Atividade)); } } }
        /// <summary>
        /// Both codes are ints, so any formatting such as a separator is lost, and an unset code
        /// reads as 0.
        /// </summary>
        [Column] public int Cfop { get => _cfop; set { if (!Equals(_cfop, value)) { SendPropertyChanging(); _cfop = value; OnPropertyChanged(nameof(Cfop)); } } }
        [Column] public int CfopCorrespondente { get => _cfopCorrespondente; set { if (!Equals(_cfopCorrespondente, value)) { SendPropertyChanging(); _cfopCorrespondente = value; OnPropertyChanged(nameof(CfopCorrespondente)); } } }
        [Column] public string Procedencia { get => _procedencia; set { if (!Equals(_procedencia, value)) { SendPropertyChanging(); _procedencia = value; OnPropertyChanged(nameof(Procedencia)); } } }
    }
}

/*
 * Maps CustoDeArmazenagem rows for LINQ to SQL. Each row carries an item, a storage place, a
 * period given by Ano, Mes and Quinzena, and quantity and cost figures as decimals. The class
 * stores these values as set: no setter derives Estoque from Entradas and Saidas or a cost from
 * BaseDeCalculo, and none checks ranges.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table CustoDeArmazenagem: the storage cost of an item in a warehouse in a fortnight.</summary>
    [Table(Name = "CustoDeArmazenagem")]
    public class CustoDeArmazenagemEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        /// <summary>
        /// Ano, Mes and Quinzena are ints with no range check here, so a month of 13 or a Quinzena
        /// of 0 is stored as given.
        /// </summary>
        private int _ano;
        private decimal _baseDeCalculo;
        private decimal _custoArmazenagem;
        private decimal _custoRecepcao;
        private decimal _entradas;
        private decimal _estoque;
        private int _idItemDeEstoque;
        private int _idLocalDeArmazenagem;
        private int _mes;
        private decimal _quebraTecnica;
        private int _quinzena;
        private decimal _saidas;

        /// <summary>
        /// A new instance starts with Id 0, the int default, and LINQ to SQL replaces it with the
        /// generated key after SubmitChanges.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// TimeStamp stays null on a new instance until LINQ to SQL reads the version back after
        /// the insert.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public int Ano { get => _ano; set { if (!Equals(_ano, value)) { SendPropertyChanging(); _ano = value; OnPropertyChanged(nameof(Ano)); } } }
        /// <summary>
        /// Decimal Equals compares numeric value, not scale, so setting 10.50 over 10.5 raises no
        /// notification and the field keeps 10.5.
        /// </summary>
        [Column] public decimal BaseDeCalculo { get => _baseDeCalculo; set { if (!Equals(_baseDeCalculo, value)) { SendPropertyChanging(); _baseDeCalculo = value; OnPropertyChanged(nameof(BaseDeCalculo)); } } }
        [Column] public decimal CustoArmazenagem { get => _custoArmazenagem; set { if (!Equals(_custoArmazenagem, value)) { SendPropertyChanging(); _custoArmazenagem = value; OnPropertyChanged(nameof(CustoArmazenagem)); } } }
        [Column] public decimal CustoRecepcao { get => _custoRecepcao; set { if (!Equals(_custoRecepcao, value)) { SendPropertyChanging(); _custoRecepcao = value; OnPropertyChanged(nameof(CustoRecepcao)); } } }
        [Column] public decimal Entradas { get => _entradas; set { if (!Equals(_entradas, value)) { SendPropertyChanging(); _entradas = value; OnPropertyChanged(nameof(Entradas)); } } }
        /// <summary>
        /// Estoque is not recalculated when Entradas, Saidas or QuebraTecnica change, because each
        /// setter touches only its own field.
        /// </summary>
        [Column] public decimal Estoque { get => _estoque; set { if (!Equals(_estoque, value)) { SendPropertyChanging(); _estoque = value; OnPropertyChanged(nameof(Estoque)); } } }
        [Column] public int IdItemDeEstoque { get => _idItemDeEstoque; set { if (!Equals(_idItemDeEstoque, value)) { SendPropertyChanging(); _idItemDeEstoque = value; OnPropertyChanged(nameof(IdItemDeEstoque)); } } }
        [Column] public int IdLocalDeArmazenagem { get => _idLocalDeArmazenagem; set { if (!Equals(_idLocalDeArmazenagem, value)) { SendPropertyChanging(); _idLocalDeArmazenagem = value; OnPropertyChanged(nameof(IdLocalDeArmazenagem)); } } }
        [Column] public int Mes { get => _mes; set { if (!Equals(_mes, value)) { SendPropertyChanging(); _mes = value; OnPropertyChanged(nameof(Mes)); } } }
        [Column] public decimal QuebraTecnica { get => _quebraTecnica; set { if (!Equals(_quebraTecnica, value)) { SendPropertyChanging(); _quebraTecnica = value; OnPropertyChanged(nameof(QuebraTecnica)); } } }
        [Column] public int Quinzena { get => _quinzena; set { if (!Equals(_quinzena, value)) { SendPropertyChanging(); _quinzena = value; OnPropertyChanged(nameof(Quinzena)); } } }
        [Column] public decimal Saidas { get => _saidas; set { if (!Equals(_saidas, value)) { SendPropertyChanging(); _saidas = value; OnPropertyChanged(nameof(Saidas)); } } }
    }
}

/*
 * Maps ContaCorrenteDeClienteFornecedor rows for LINQ to SQL: a bank id and a customer/supplier
 * id, plus the account's agency code, number, operation, type, variation and payee name, all held
 * as text. BOChanged can be subscribed to another object's PropertyChanged event and forwards each
 * notification to PropertyCopier.Copia, passing this entity along. Setters skip unchanged values
 * and otherwise notify before and after storing.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ContaCorrenteDeClienteFornecedor: a bank account of a customer/supplier.</summary>
    [Table(Name = "ContaCorrenteDeClienteFornecedor")]
    public class ContaCorrenteDeClienteFornecedorEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private string _codigoAgencia;
        private int _idBanco;
        private int _idClienteFornecedor;
        private string _nomeDoFavorecido;
        private string _numero;
        private string _operacao;
        private string _tipoDeConta;
        private string _variacao;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// The version column lets LINQ to SQL raise a change conflict if the row changed since it
        /// was read.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Agency code and number are strings, so leading zeros are kept. The setters compare them
        /// ordinally and case-sensitively.
        /// </summary>
        [Column] public string CodigoAgencia { get => _codigoAgencia; set { if (!Equals(_codigoAgencia, value)) { SendPropertyChanging(); _codigoAgencia = value; OnPropertyChanged(nameof(CodigoAgencia)); } } }
        /// <summary>
        /// The two ids are plain int and start at 0 on a new entity until set.
        /// </summary>
        [Column] public int IdBanco { get => _idBanco; set { if (!Equals(_idBanco, value)) { SendPropertyChanging(); _idBanco = value; OnPropertyChanged(nameof(IdBanco)); } } }
        [Column] public int IdClienteFornecedor { get => _idClienteFornecedor; set { if (!Equals(_idClienteFornecedor, value)) { SendPropertyChanging(); _idClienteFornecedor = value; OnPropertyChanged(nameof(IdClienteFornecedor)); } } }
        [Column] public string NomeDoFavorecido { get => _nomeDoFavorecido; set { if (!Equals(_nomeDoFavorecido, value)) { SendPropertyChanging(); _nomeDoFavorecido = value; OnPropertyChanged(nameof(NomeDoFavorecido)); } } }
        [Column] public string Numero { get => _numero; set { if (!Equals(_numero, value)) { SendPropertyChanging(); _numero = value; OnPropertyChanged(nameof(Numero)); } } }
        [Column] public string Operacao { get => _operacao; set { if (!Equals(_operacao, value)) { SendPropertyChanging(); _operacao = value; OnPropertyChanged(nameof(Operacao)); } } }
        [Column] public string TipoDeConta { get => _tipoDeConta; set { if (!Equals(_tipoDeConta, value)) { SendPropertyChanging(); _tipoDeConta = value; OnPropertyChanged(nameof(TipoDeConta)); } } }
        [Column] public string Variacao { get => _variacao; set { if (!Equals(_variacao, value)) { SendPropertyChanging(); _variacao = value; OnPropertyChanged(nameof(Variacao)); } } }

        /// <summary>
        /// Matches PropertyChangedEventHandler, so it can be added with += to a PropertyChanged
        /// event.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => PropertyCopier.Copia(sender, e, this);
    }
}

/*
 * Maps one row of the AlteracaoItemSped table to an object for LINQ to SQL. The row holds a stock
 * item id, a change date, the previous description, a start and end date, and an optional export
 * date. Each property keeps its value in a private field. A setter writes the field and calls
 * NotifyPropertyChanged with the property's name only when the new value differs, so assigning an
 * equal value raises nothing. Id and TimeStamp override BasicEntity members and act as the
 * generated key and the row version.
 */
namespace DataAccess.Entity
{
    using System;
    using System.Data.Linq.Mapping;
    using Domain.entity;

    [Table(Name="AlteracaoItemSped")]
    public class AlteracaoItemSpedEntity : BasicEntity
    {

        private int _Id;

        private byte[] _TimeStamp;

        private int _IdItemDeEstoque;

        private System.DateTime _DataAlteracao;

        private string _DescricaoAnterior;

        private System.DateTime _DataInicial;

        private System.DateTime _DataFinal;

        private Nullable<System.DateTime> _DataExportacao;

        /// <summary>
        /// The database assigns this key on insert, and LINQ to SQL copies it back into the entity
        /// after submit. A new instance holds 0 until then unless set.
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
        /// This row version column lets LINQ to SQL check concurrency on update and delete. The
        /// setter's object.Equals compares array references, so a new array with identical bytes
        /// still counts as a change and notifies.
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
        public int IdItemDeEstoque
        {
            get
            {
                return this._IdItemDeEstoque;
            }
            set
            {
                if ((this._IdItemDeEstoque != value))
                {
                    this._IdItemDeEstoque = value;
                    NotifyPropertyChanged("IdItemDeEstoque");
                }
            }
        }

        [Column]
        public System.DateTime DataAlteracao
        {
            get
            {
                return this._DataAlteracao;
            }
            set
            {
                // DateTime inequality compares ticks only, so a value differing only in Kind
                // raises no notification.
                if ((this._DataAlteracao != value))
                {
                    this._DataAlteracao = value;
                    NotifyPropertyChanged("DataAlteracao");
                }
            }
        }

        [Column]
        public string DescricaoAnterior
        {
            get
            {
                return this._DescricaoAnterior;
            }
            set
            {
                // With ordinal comparison, "Abc" to "abc" is a change, null to null is not, and
                // null to "" is.
                if (string.Equals(_DescricaoAnterior, value, StringComparison.Ordinal) == false)
                {
                    this._DescricaoAnterior = value;
                    NotifyPropertyChanged("DescricaoAnterior");
                }
            }
        }

        [Column]
        public System.DateTime DataInicial
        {
            get
            {
                return this._DataInicial;
            }
            set
            {
                if ((this._DataInicial != value))
                {
                    this._DataInicial = value;
                    NotifyPropertyChanged("DataInicial");
                }
            }
        }

        [Column]
        public System.DateTime DataFinal
        {
            get
            {
                return this._DataFinal;
            }
            set
            {
                if ((this._DataFinal != value))
                {
                    this._DataFinal = value;
                    NotifyPropertyChanged("DataFinal");
                }
            }
        }

        [Column]
        public Nullable<System.DateTime> DataExportacao
        {
            get
            {
                return this._DataExportacao;
            }
            set
            {
                // Under the lifted comparison, null to null is no change, while null to a date, or
                // a date to null, notifies.
                if ((this._DataExportacao != value))
                {
                    this._DataExportacao = value;
                    NotifyPropertyChanged("DataExportacao");
                }
            }
        }
    }
}

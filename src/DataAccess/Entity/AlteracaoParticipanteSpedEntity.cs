/*
 * Maps one row of the AlteracaoParticipanteSped table for LINQ to SQL. The row holds a client or
 * supplier record id, a change date, a field number kept as a string, and the previous content of
 * that field. Setters store a value and call NotifyPropertyChanged only when it actually differs
 * from the current one. Id and TimeStamp override BasicEntity members and serve as the
 * database-generated key and the row version.
 */
namespace DataAccess.Entity
{
    using System.Data.Linq.Mapping;
    using System;
    using Domain.entity;

    [Table(Name="AlteracaoParticipanteSped")]
    public class AlteracaoParticipanteSpedEntity : BasicEntity
    {

        private int _Id;

        private byte[] _TimeStamp;

        private int _IdClienteFornecedor;

        private System.DateTime _DataAlteracao;

        private string _NumeroDoCampo;

        private string _ConteudoAnterior;

        /// <summary>
        /// The database generates this key on insert, and LINQ to SQL writes it back into the
        /// entity after submit.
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
        /// LINQ to SQL uses this version column for optimistic concurrency. The setter compares
        /// array references, so a new array with equal content still raises a notification.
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
        public int IdClienteFornecedor
        {
            get
            {
                return this._IdClienteFornecedor;
            }
            set
            {
                if ((this._IdClienteFornecedor != value))
                {
                    this._IdClienteFornecedor = value;
                    NotifyPropertyChanged("IdClienteFornecedor");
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
                if ((this._DataAlteracao != value))
                {
                    this._DataAlteracao = value;
                    NotifyPropertyChanged("DataAlteracao");
                }
            }
        }

        [Column]
        public string NumeroDoCampo
        {
            get
            {
                return this._NumeroDoCampo;
            }
            set
            {
                // Because the field number is a string, "07" and "7" are distinct values, and
                // ordinal comparison also treats any case change as a change.
                if (string.Equals(_NumeroDoCampo, value, StringComparison.Ordinal) == false)
                {
                    this._NumeroDoCampo = value;
                    NotifyPropertyChanged("NumeroDoCampo");
                }
            }
        }

        [Column]
        public string ConteudoAnterior
        {
            get
            {
                return this._ConteudoAnterior;
            }
            set
            {
                // Null and "" count as different here, so clearing the previous content either way
                // notifies.
                if (string.Equals(_ConteudoAnterior, value, StringComparison.Ordinal) == false)
                {
                    this._ConteudoAnterior = value;
                    NotifyPropertyChanged("ConteudoAnterior");
                }
            }
        }
    }
}

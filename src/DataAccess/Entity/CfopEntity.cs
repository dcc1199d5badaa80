/*
 * Maps rows of the Cfop table to objects for LINQ to SQL: a key, a row version, the Nome and
 * Natureza text columns and six flag columns. Every setter follows one pattern. If the incoming
 * value equals the stored one, it returns at once. Otherwise it stores the value and calls
 * OnPropertyChanged from BasicEntity, so listeners hear only of real changes. Unlike the other
 * entities here, the key is not marked as generated by the database.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "Cfop")]
    public class CfopEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private string _nome;
        private bool _foraDoEstado;
        private bool _utilizavelEmNFSe;
        private bool _utilizavelEmCTe;
        private bool _creditoIcms;
        private bool _creditoIcmsST;
        private bool _creditoIpi;
        private string _natureza;

        /// <summary>
        /// With IsPrimaryKey but no IsDbGenerated, LINQ to SQL sends this value on insert, so the
        /// caller must assign a unique Id before submitting. The value lives in this class's own
        /// field, not in the base class.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public override int Id
        {
            get => _id;
            set
            {
                if (_id == value) return;
                _id = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Id)));
            }
        }
        /// <summary>
        /// Equals(object, object) on arrays compares references. A new array with the same bytes
        /// therefore still counts as a change and raises the notification. As the version column,
        /// LINQ to SQL uses it to detect concurrent edits on update.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => _timeStamp;
            set
            {
                if (Equals(_timeStamp, value)) return;
                _timeStamp = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TimeStamp)));
            }
        }
        /// <summary>
        /// The comparison is ordinal and case-sensitive: changing "abc" to "ABC" raises a
        /// notification, while null to null or "abc" to "abc" does not.
        /// </summary>
        [Column]
        public string Nome
        {
            get => _nome;
            set
            {
                if (string.Equals(_nome, value, StringComparison.Ordinal)) return;
                _nome = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Nome)));
            }
        }

        /// <summary>
        /// The database column is declared smallint while the property is a bool. DbType tells LINQ
        /// to SQL which column type it maps to, and the same holds for the five flags that follow.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool ForaDoEstado
        {
            get => _foraDoEstado;
            set
            {
                if (_foraDoEstado == value) return;
                _foraDoEstado = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ForaDoEstado)));
            }
        }

        [Column(DbType = "smallint")]
        public bool UtilizavelEmNFSe
        {
            get => _utilizavelEmNFSe; set
            {
                if (_utilizavelEmNFSe == value) return;
                _utilizavelEmNFSe = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(UtilizavelEmNFSe)));
            }
        }

        [Column(DbType = "smallint")]
        public bool UtilizavelEmCTe
        {
            get => _utilizavelEmCTe; set
            {
                if (_utilizavelEmCTe == value) return;
                _utilizavelEmCTe = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(UtilizavelEmCTe)));
            }
        }

        [Column(DbType = "smallint")]
        public bool CreditoIcms
        {
            get => _creditoIcms;
            set
            {
                if (_creditoIcms == value) return;
                _creditoIcms = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CreditoIcms)));
            }
        }

        [Column(DbType = "smallint")]
        public bool CreditoIcmsST
        {
            get => _creditoIcmsST;
            set
            {
                if (_creditoIcmsST == value) return;
                _creditoIcmsST = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CreditoIcmsST)));
            }
        }

        /// <summary>
        /// Like the other flags, assigning the current value again is a no-op with no event.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool CreditoIpi
        {
            get => _creditoIpi;
            set
            {
                if (_creditoIpi == value) return;
                _creditoIpi = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CreditoIpi)));
            }
        }

        /// <summary>
        /// Uses the same ordinal rule as Nome, so only a case or character difference triggers
        /// OnPropertyChanged.
        /// </summary>
        [Column]
        public string Natureza
        {
            get => _natureza;
            set
            {
                if (string.Equals(_natureza, value, StringComparison.Ordinal)) return;
                _natureza = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Natureza)));
            }
        }
    }
}

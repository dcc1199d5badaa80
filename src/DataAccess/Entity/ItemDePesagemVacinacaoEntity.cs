/*
 * Maps rows of the ItemDePesagemVacinacao table for LINQ to SQL: one animal within a
 * PesagemVacinacao record, with its weight, an optional destination location and two text codes.
 * Setters assign the field and notify through the BasicEntity helper only on a real change, each
 * using an equality test suited to its type. PesagemVacinacaoBOChanged copies the parent business
 * object's Id into IdPesagemVacinacao whenever that Id changes, so the foreign key follows it.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using Domain.entity;
using Domain;

namespace DataAccess.Entity
{
    [Table(Name = "ItemDePesagemVacinacao")]
    public class ItemDePesagemVacinacaoEntity : BasicEntity
    {
        #region Fields

        private int _id;

        private byte[] _rowVersion;

        private int _idPesagemVacinacao;

        private int _idAnimal;

        private int? _idLocalDeDestino;

        private decimal _peso;

        private string _codigoAnimal;

        private string _codigoAntigo;

        #endregion

        #region Columns

        /// <summary>
        /// Generated by the database on insert. Until LINQ to SQL reads it back, it holds whatever
        /// was set, which is 0 by default.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    NotifyPropertyChanging("Id");
                }
            }
        }

        /// <summary>
        /// Row version used for concurrency checks. Arrays compare by reference here, so equal
        /// bytes in a new array still notify.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return _rowVersion; }
            set
            {
                if (!Object.Equals(_rowVersion, value))
                {
                    _rowVersion = value;
                    NotifyPropertyChanging("TimeStamp");
                }
            }
        }

        [Column]
        public int IdPesagemVacinacao
        {
            get { return _idPesagemVacinacao; }
            set
            {
                if (_idPesagemVacinacao != value)
                {
                    _idPesagemVacinacao = value;
                    NotifyPropertyChanging("IdPesagemVacinacao");
                }
            }
        }

        [Column]
        public int IdAnimal
        {
            get { return _idAnimal; }
            set
            {
                if (_idAnimal != value)
                {
                    _idAnimal = value;
                    NotifyPropertyChanging("IdAnimal");
                }
            }
        }

        /// <summary>
        /// The lifted != treats two nulls as equal and null against 3 as different, so clearing a
        /// value that is already empty raises nothing.
        /// </summary>
        [Column]
        public int? IdLocalDeDestino
        {
            get { return _idLocalDeDestino; }
            set
            {
                if (_idLocalDeDestino != value)
                {
                    _idLocalDeDestino = value;
                    NotifyPropertyChanging("IdLocalDeDestino");
                }
            }
        }

        /// <summary>
        /// Decimal.Equals compares numeric value, so changing 80.0 to 80.00 keeps the stored value
        /// and raises no notification.
        /// </summary>
        [Column]
        public decimal Peso
        {
            get { return _peso; }
            set
            {
                if (!Decimal.Equals(_peso, value))
                {
                    _peso = value;
                    NotifyPropertyChanging("Peso");
                }
            }
        }

        /// <summary>
        /// Static string.Equals is ordinal, case-sensitive and accepts null. Changing "A1" to "a1"
        /// notifies, and so does changing null to an empty string.
        /// </summary>
        [Column]
        public string CodigoAnimal
        {
            get { return _codigoAnimal; }
            set
            {
                if (!string.Equals(_codigoAnimal, value))
                {
                    _codigoAnimal = value;
                    NotifyPropertyChanging("CodigoAnimal");
                }
            }
        }

        [Column]
        public string CodigoAntigo
        {
            get { return _codigoAntigo; }
            set
            {
                if (!string.Equals(_codigoAntigo, value))
                {
                    _codigoAntigo = value;
                    NotifyPropertyChanging("CodigoAntigo");
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// An unexpected sender type makes the as cast return null. The resulting exception is
        /// swallowed, and IdPesagemVacinacao stays as it was.
        /// </summary>
        public void PesagemVacinacaoBOChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "Id")
                    IdPesagemVacinacao = ((sender as global::Domain.Pecuaria.PesagemVacinacaoBO).Id);
            }
            catch { }
        }
        #endregion
    }
}

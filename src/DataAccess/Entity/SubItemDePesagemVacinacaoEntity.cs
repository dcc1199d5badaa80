/*
 * Maps rows of SubItemDePesagemVacinacao for LINQ to SQL: a quantity tied to one item and one
 * insumo of a PesagemVacinacao record. Each of its two foreign keys is kept in step with a
 * different business object by its own handler, one for the Item and one for the Insumo nested in
 * PesagemVacinacaoBO. Setters notify through BasicEntity only when the value differs.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using Domain.entity;
using Domain;
using Infra;

namespace DataAccess.Entity
{
    [Table(Name = "SubItemDePesagemVacinacao")]
    public class SubItemDePesagemVacinacaoEntity : BasicEntity
    {
        #region Fields

        private int _id;

        private byte[] _rowVersion;

        private int _idItemDePesagemVacinacao;

        private int _idInsumoDePesagemVacinacao;

        private decimal _quantidade;

        #endregion

        #region Columns

        /// <summary>
        /// Database-generated key, written back by LINQ to SQL after insert.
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
        /// Version column. A new array instance always counts as a change, even if its bytes are
        /// equal.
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
        public int IdItemDePesagemVacinacao
        {
            get { return _idItemDePesagemVacinacao; }
            set
            {
                if (_idItemDePesagemVacinacao != value)
                {
                    _idItemDePesagemVacinacao = value;
                    NotifyPropertyChanging("IdItemDePesagemVacinacao");
                }
            }
        }

        [Column]
        public int IdInsumoDePesagemVacinacao
        {
            get { return _idInsumoDePesagemVacinacao; }
            set
            {
                if (_idInsumoDePesagemVacinacao != value)
                {
                    _idInsumoDePesagemVacinacao = value;
                    NotifyPropertyChanging("IdInsumoDePesagemVacinacao");
                }
            }
        }

        /// <summary>
        /// Compared by numeric value, so changing 2.5 to 2.50 keeps the stored value and raises
        /// nothing.
        /// </summary>
        [Column]
        public decimal Quantidade
        {
            get { return _quantidade; }
            set
            {
                if (!Decimal.Equals(_quantidade, value))
                {
                    _quantidade = value;
                    NotifyPropertyChanging("Quantidade");
                }
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// For subscribing to an Item's property changes. A sender of another type yields null from
        /// the as cast, the exception is swallowed, and the old key is kept.
        /// </summary>
        public void ItemDePesagemVacinacaoBOChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "Id")
                    IdItemDePesagemVacinacao = ((sender as global::Domain.Pecuaria.PesagemVacinacaoBO.Item).Id);
            }
            catch { }
        }

        /// <summary>
        /// Same pattern for the Insumo link. The two handlers are independent, so each key changes
        /// only when its own source's Id does.
        /// </summary>
        public void InsumoDePesagemVacinacaoBOChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "Id")
                    IdInsumoDePesagemVacinacao = ((sender as global::Domain.Pecuaria.PesagemVacinacaoBO.Insumo).Id);
            }
            catch { }
        }
        #endregion
    }
}

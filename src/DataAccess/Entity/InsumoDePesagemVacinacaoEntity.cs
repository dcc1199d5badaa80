/*
 * Maps rows of the InsumoDePesagemVacinacao table for LINQ to SQL, linking one PesagemVacinacao
 * record to one stock item through integer keys. Each column setter stores the value and calls
 * NotifyPropertyChanging from BasicEntity only when it differs from the stored one, so assigning
 * the same value again raises nothing. PesagemVacinacaoBOChanged keeps IdPesagemVacinacao equal to
 * the Id of a business object it is subscribed to.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using Domain.entity;
using Domain;

namespace DataAccess.Entity
{
    [Table(Name = "InsumoDePesagemVacinacao")]
    public class InsumoDePesagemVacinacaoEntity : BasicEntity
    {
        #region Fields

        private int _id;

        private byte[] _rowVersion;

        private int _idPesagemVacinacao;

        private int _idItemDeEstoque;

        #endregion

        #region Columns

        /// <summary>
        /// The database assigns this key on insert and LINQ to SQL writes it back here.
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
        /// Version column checked by LINQ to SQL on update and delete. Object.Equals on arrays
        /// compares references, so a new array holding equal bytes still counts as a change.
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
        public int IdItemDeEstoque
        {
            get { return _idItemDeEstoque; }
            set
            {
                if (_idItemDeEstoque != value)
                {
                    _idItemDeEstoque = value;
                    NotifyPropertyChanging("IdItemDeEstoque");
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// If sender is not a PesagemVacinacaoBO, the as cast gives null and reading Id throws. The
        /// empty catch then leaves the key unchanged.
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

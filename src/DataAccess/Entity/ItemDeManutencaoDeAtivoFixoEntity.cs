/*
 * Maps one row of the ItemDeManutencaoAtivoFixo table for LINQ to SQL. Each column property stores
 * into a private backing field and calls the inherited NotifyPropertyChanged only when the
 * assigned value differs from the stored one. BOChanged is a property-changed handler that copies
 * IdManutencao from whatever object raised the event, so the item can follow another object's key.
 */
using Domain.entity;
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    [Table(Name = "ItemDeManutencaoAtivoFixo")]
    public class ItemDeManutencaoDeAtivoFixoEntity : BasicEntity
    {
        private int _Id;
        private Byte[] _TimeStamp;
        private int _IdManutencao;
        private string _Descricao;
        private decimal _Quantidade;
        private string _Unidade;
        private decimal _Valor;

        /// <summary>
        /// The database generates this key on insert, so a new item holds the int default of 0
        /// until LINQ to SQL reads the generated value back.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => _Id;
            set
            {
                if (_Id != value)
                {
                    _Id = value;
                    NotifyPropertyChanged(ID_PROPERTY_ENTITY);
                }
            }
        }

        /// <summary>
        /// LINQ to SQL uses this version column for concurrency checks on update. The != test
        /// compares array references, so a new array with the same bytes still raises the
        /// notification.
        /// </summary>
        [Column(IsVersion = true)]
        public override Byte[] TimeStamp
        {
            get => _TimeStamp;
            set
            {
                if (_TimeStamp != value)
                {
                    _TimeStamp = value;
                    NotifyPropertyChanged(TIMESTAMP_PROPERTY_ENTITY);
                }
            }
        }

        [Column]
        public int IdManutencao
        {
            get => _IdManutencao;
            set
            {
                if (_IdManutencao != value)
                {
                    _IdManutencao = value;
                    NotifyPropertyChanged("IdManutencao");
                }
            }
        }

        [Column]
        public string Descricao
        {
            get => _Descricao;
            set
            {
                if (_Descricao != value)
                {
                    _Descricao = value;
                    NotifyPropertyChanged("Descricao");
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale, so setting 2.0 over a stored 2.00 raises no
        /// notification.
        /// </summary>
        [Column]
        public decimal Quantidade
        {
            get => _Quantidade;
            set
            {
                if (_Quantidade != value)
                {
                    _Quantidade = value;
                    NotifyPropertyChanged("Quantidade");
                }
            }
        }

        [Column]
        public string Unidade
        {
            get => _Unidade;
            set
            {
                if (_Unidade != value)
                {
                    _Unidade = value;
                    NotifyPropertyChanged("Unidade");
                }
            }
        }

        [Column]
        public decimal Valor
        {
            get => _Valor;
            set
            {
                if (_Valor != value)
                {
                    _Valor = value;
                    NotifyPropertyChanged("Valor");
                }
            }
        }

        /// <summary>
        /// Acts only on a change named IdManutencao and ignores every other property name. It reads
        /// the sender's property by reflection and casts it to int. If the sender has no such
        /// property, or its value is not a boxed int, the exception is caught and IdManutencao
        /// keeps its old value.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IdManutencao") return;
            try
            {
                IdManutencao = (int)sender.GetType().GetProperty("IdManutencao").GetValue(sender, null);
            }
            catch { }
        }
    }
}

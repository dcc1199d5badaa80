/*
 * Maps one row of the ManutencaoAtivoFixo table for LINQ to SQL, with a database-generated Id and
 * a row-version TimeStamp beside plain data columns. Every setter compares the new value with its
 * private backing field and calls the inherited NotifyPropertyChanged with the property's name
 * only when they differ. Assigning the same value twice therefore produces a single notification,
 * and the equality used depends on each field's type.
 */
using Domain.entity;
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    [Table(Name = "ManutencaoAtivoFixo")]
    public class ManutencaoDeAtivoFixoEntity : BasicEntity
    {
        private int _Id;
        private Byte[] _TimeStamp;
        private string _Tipo;
        private int _IdItemDeImobilizado;
        private DateTime _DataReferencia;
        private string _Notas;
        private int? _HorimetroOdometro;
        private int _IdAnoAgricola;
        private int? _IdFornecedor;
   
        /// <summary>
        /// The key is generated by the database on insert. It stays 0 on a new instance until LINQ
        /// to SQL writes the generated value back.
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
        /// This is the row version used for concurrency checks. The != test compares array
        /// references rather than contents, so assigning a fresh array with identical bytes still
        /// notifies.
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
        public string Tipo
        {
            get => _Tipo;
            set
            {
                if (_Tipo != value)
                {
                    _Tipo = value;
                    NotifyPropertyChanged("Tipo");
                }
            }
        }

        [Column]
        public int IdItemDeImobilizado
        {
            get => _IdItemDeImobilizado;
            set
            {
                if (_IdItemDeImobilizado != value)
                {
                    _IdItemDeImobilizado = value;
                    NotifyPropertyChanged("IdItemDeImobilizado");
                }
            }
        }

        /// <summary>
        /// DateTime != compares ticks only, so replacing a Local value with a Utc value of the same
        /// ticks raises no notification.
        /// </summary>
        [Column]
        public DateTime DataReferencia
        {
            get => _DataReferencia;
            set
            {
                if (_DataReferencia != value)
                {
                    _DataReferencia = value;
                    NotifyPropertyChanged("DataReferencia");
                }
            }
        }

        /// <summary>
        /// String != compares contents, so assigning an equal string raises no notification. Null
        /// and an empty string count as different.
        /// </summary>
        [Column]
        public string Notas
        {
            get => _Notas;
            set
            {
                if (_Notas != value)
                {
                    _Notas = value;
                    NotifyPropertyChanged("Notas");
                }
            }
        }

        /// <summary>
        /// The lifted != treats null as unequal to any value, so going from null to 0 counts as a
        /// change and notifies.
        /// </summary>
        [Column]
        public int? HorimetroOdometro
        {
            get => _HorimetroOdometro;
            set
            {
                if (_HorimetroOdometro != value)
                {
                    _HorimetroOdometro = value;
                    NotifyPropertyChanged("HorimetroOdometro");
                }
            }
        }

        [Column]
        public int IdAnoAgricola
        {
            get => _IdAnoAgricola;
            set
            {
                if (_IdAnoAgricola != value)
                {
                    _IdAnoAgricola = value;
                    NotifyPropertyChanged("IdAnoAgricola");
                }
            }
        }

       /// <summary>
       /// This column is nullable like HorimetroOdometro, so it may hold no value. IdAnoAgricola
       /// above is a plain int and is 0 when never set.
       /// </summary>
       [Column]
        public int? IdFornecedor
        {
            get => _IdFornecedor;
            set
            {
                if (_IdFornecedor != value)
                {
                    _IdFornecedor = value;
                    NotifyPropertyChanged("IdFornecedor");
                }
            }
        }
    }
}

/*
 * Maps one row of the ItemDeTributoSobreFolha table for LINQ to SQL. The row holds a link to a
 * TributoSobreFolha row, a link to a ReceitaESocial row and an amount. The backed properties store
 * a new value only when it differs from the current one, then call OnPropertyChanged with the
 * matching NomesDePropriedades name. BOChanged lets this item take its IdTributoSobreFolha from
 * another object whose change notifications are routed to it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
using DataAccess.Entity;

namespace DataAccess.Entity
{
    [Table(Name = "ItemDeTributoSobreFolha")]
    public class ItemDeTributoSobreFolhaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idTributoSobreFolha;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idReceitaESocial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valor;

        #region Base Atributes
        /// <summary>
        /// The database generates this key on insert, and LINQ to SQL writes the generated value
        /// back through this setter.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return this.id; }
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                    this.OnPropertyChanged(NomesDePropriedades.Id);
                }
            }
        }

        /// <summary>
        /// LINQ to SQL compares this version column in update and delete statements for optimistic
        /// concurrency. Object.Equals compares array references, so a new array with the same bytes
        /// still counts as a change and raises the notification.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return this.timeStamp; }
            set
            {
                if (Object.Equals(this.timeStamp, value) == false)
                {
                    this.timeStamp = value;
                    this.OnPropertyChanged(NomesDePropriedades.TimeStamp);
                }
            }
        }
        #endregion

        [Column]
        public int IdTributoSobreFolha
        {
            get { return this.idTributoSobreFolha; }
            set
            {
                if (this.idTributoSobreFolha != value)
                {
                    this.idTributoSobreFolha = value;
                    this.OnPropertyChanged(NomesDePropriedades.IdTributoSobreFolha);
                }
            }
        }

        [Column]
        public int IdReceitaESocial
        {
            get { return this.idReceitaESocial; }
            set
            {
                if (this.idReceitaESocial != value)
                {
                    this.idReceitaESocial = value;
                    this.OnPropertyChanged(NomesDePropriedades.IdReceitaESocial);
                }
            }
        }

        [Column]
        public Decimal Valor
        {
            get { return this.valor; }
            set
            {
                if (decimal.Equals(this.valor, value) == false)
                {
                    this.valor = value;
                    this.OnPropertyChanged(NomesDePropriedades.Valor);
                }
            }
        }

        /// <summary>
        /// These three are auto-properties, so assigning them never calls OnPropertyChanged.
        /// </summary>
        [Column] public string Codigo { get; set; }
        [Column] public string TipoItemTributoSobreFolha { get; set; }
        [Column] public bool DescontarDosVencimentos { get; set; }

        /// <summary>
        /// Only the notification named IdTributoSobreFolha is acted on; any other name is ignored.
        /// The sender's property of that name is read by reflection and cast to int, so a sender
        /// with IdTributoSobreFolha = 42 sets this item's value to 42. If the sender has no such
        /// property or the value is not an int, the exception is swallowed and the current value is
        /// kept.
        /// </summary>
        public void BOChanged(Object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IdTributoSobreFolha": 
                    try
                    {
                        this.IdTributoSobreFolha =
                            (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null);
                    }
                    catch
                    {
                        // ignored
                    };
                    break;
            }
        }
    }
}

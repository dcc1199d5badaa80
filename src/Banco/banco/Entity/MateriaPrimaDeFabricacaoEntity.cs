/*
 * Maps one row of the MateriaPrimaDeFabricacao table for LINQ to SQL: a quantity of a stock item
 * with a storage location and a lot number, tied to a Fabricacao row. Each backed property stores
 * a new value only when it differs from the current one, then calls OnPropertyChanged with its
 * NomesDePropriedades name, so assigning an equal value stays silent. BOChanged copies
 * IdFabricacao from another object whose change notifications it receives.
 */
using Domain.entity;
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "MateriaPrimaDeFabricacao")]
    public class MateriaPrimaDeFabricacaoEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idFabricacao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idItemDeEstoque;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idLocalDeArmazenagem;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDoLote;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal quantidade;

        #region Base Atributes
        /// <summary>
        /// The database fills this key on insert and LINQ to SQL reads it back, so a newly
        /// constructed instance holds 0 until it is saved.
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
        /// LINQ to SQL uses this version column for concurrency checks. The reference comparison
        /// means any new array instance raises the notification, even when its bytes are equal.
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
        public int IdFabricacao
        {
            get { return this.idFabricacao; }
            set
            {
                if (this.idFabricacao != value)
                {
                    this.idFabricacao = value;
                    this.OnPropertyChanged(NomesDePropriedades.IdFabricacao);
                }
            }
        }

        [Column]
        public int IdItemDeEstoque
        {
            get { return this.idItemDeEstoque; }
            set
            {
                if (this.idItemDeEstoque != value)
                {
                    this.idItemDeEstoque = value;
                    this.OnPropertyChanged(NomesDePropriedades.IdItemDeEstoque);
                }
            }
        }

        [Column]
        public int IdLocalDeArmazenagem
        {
            get { return this.idLocalDeArmazenagem; }
            set
            {
                if (this.idLocalDeArmazenagem != value)
                {
                    this.idLocalDeArmazenagem = value;
                    this.OnPropertyChanged(NomesDePropriedades.IdLocalDeArmazenagem);
                }
            }
        }

        /// <summary>
        /// string.Equals is ordinal and case-sensitive, so changing a lot "a1" to "A1" raises the
        /// notification, and going from null to any text is also a change.
        /// </summary>
        [Column]
        public String NumeroDoLote
        {
            get { return this.numeroDoLote; }
            set
            {
                if (string.Equals(this.numeroDoLote, value) == false)
                {
                    this.numeroDoLote = value;
                    this.OnPropertyChanged(NomesDePropriedades.NumeroDoLote);
                }
            }
        }

        /// <summary>
        /// decimal.Equals compares the numeric value and not the scale, so changing 2.5 to 2.50
        /// counts as no change and raises nothing.
        /// </summary>
        [Column]
        public Decimal Quantidade
        {
            get { return this.quantidade; }
            set
            {
                if (decimal.Equals(this.quantidade, value) == false)
                {
                    this.quantidade = value;
                    this.OnPropertyChanged(NomesDePropriedades.Quantidade);
                }
            }
        }
        #region Auditory Events
        /// <summary>
        /// Only a notification named IdFabricacao is handled. The sender's property of that name is
        /// read by reflection and unboxed to int, so a sender holding IdFabricacao = 7 sets this
        /// row's IdFabricacao to 7 through the setter above. A missing property or a non-int value
        /// throws inside the try; the exception is swallowed and the value stays as it was.
        /// </summary>
        public void BOChanged(Object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IdFabricacao": try { IdFabricacao = (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null); } catch { }; break;
            }
        }
        #endregion
    }
}

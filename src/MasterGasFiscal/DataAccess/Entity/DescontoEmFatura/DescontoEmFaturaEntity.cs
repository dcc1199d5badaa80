/*
 * Maps one row of the DescontoEmFatura table for LINQ to SQL, holding a discount's invoice id,
 * account id, name, percentage and amount. Each column setter calls OnPropertyChanged only when
 * the new value differs from the stored one. BOChanged, hooked to another object's
 * PropertyChanged, copies that object's IdFatura here whenever it changes.
 */
using Domain;
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="DescontoEmFatura")]
    public class DescontoEmFaturaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idFatura;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idContaContabil;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nomeDoDesconto;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal percentagem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valor;
        
        /// <summary>
        /// The database assigns this key on insert and LINQ to SQL reads the generated value back
        /// into the entity.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return base.Id;
            }
            set { base.Id = value; }
        }
        
        /// <summary>
        /// As a version column, LINQ to SQL checks it on update and delete, so a row changed
        /// elsewhere since it was loaded raises a change conflict.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return base.TimeStamp;
            }
            set { base.TimeStamp = value; }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdFatura
        {
            get
            {
                return this.idFatura;
            }
            set
            {
                if ((this.idFatura != value))
                {
                    this.idFatura = value;
                    OnPropertyChanged("IdFatura");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdContaContabil
        {
            get
            {
                return this.idContaContabil;
            }
            set
            {
                if ((this.idContaContabil != value))
                {
                    this.idContaContabil = value;
                    OnPropertyChanged("IdContaContabil");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NomeDoDesconto
        {
            get
            {
                return this.nomeDoDesconto;
            }
            set
            {
                // Ordinal comparison is case-sensitive, so "abc" to "ABC" raises a notification,
                // while null to null does not.
                if ((string.Equals(this.nomeDoDesconto, value, System.StringComparison.Ordinal) == false))
                {
                    this.nomeDoDesconto = value;
                    OnPropertyChanged("NomeDoDesconto");
                }
            }
        }
        
        /// <summary>
        /// Decimal(12,6) keeps six integer and six fractional digits, so 12.5 is stored as
        /// 12.500000 and the largest value is 999999.999999.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="Decimal(12,6)")]
        public decimal Percentagem
        {
            get
            {
                return this.percentagem;
            }
            set
            {
                if ((decimal.Equals(this.percentagem, value) == false))
                {
                    this.percentagem = value;
                    OnPropertyChanged("Percentagem");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Valor
        {
            get
            {
                return this.valor;
            }
            set
            {
                if ((decimal.Equals(this.valor, value) == false))
                {
                    this.valor = value;
                    OnPropertyChanged("Valor");
                }
            }
        }

        /// <summary>
        /// Events for any property other than IdFatura are ignored.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IdFatura")
                return;

            try
            {
                // Reflection lets any sender with an int IdFatura property drive this; a missing
                // property or non-int value throws, the catch swallows it and IdFatura keeps its
                // old value.
                IdFatura = (int)sender.GetType().GetProperty("IdFatura").GetValue(sender, null);
            }
            catch { }
        }
    }
}

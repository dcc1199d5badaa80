/*
 * Maps one row of the VerbaDeBudget table for LINQ to SQL. The row holds an identity key, a
 * row-version stamp, the integer keys IdBudget and IdConta, and thirteen decimal amounts:
 * ValorInicial, then Valor01 through Valor12. Every column setter compares the new value with the
 * stored one and calls SendPropertyChanged only on a real change, so assigning an equal value does
 * nothing. BOChanged can be attached as a PropertyChanged handler on another object. Whenever that
 * object reports IdBudget changed, it copies the value into this entity through the same setter.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using Domain.DataBaseAttribute;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>
    /// Binds the class to the VerbaDeBudget table. Each Column member below has no Name, so it maps
    /// to a column named like the property.
    /// </summary>
    [Table(Name = "VerbaDeBudget")]
    public class VerbaDeBudgetEntity : BasicEntity
    {
               
        /// <summary>
        /// Overridden only to carry the mapping: it is the primary key, and the database fills it
        /// on insert. The value itself is stored by BasicEntity.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return base.Id; }
            set { base.Id = value; }
        }

        /// <summary>
        /// IsVersion makes this the row-version column. LINQ to SQL compares it on update and
        /// delete to detect a row changed since it was read. Storage again stays in BasicEntity.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return base.TimeStamp; }
            set { base.TimeStamp = value; }
        }

        private int _idBudget;
        [Column()]
        public int IdBudget
        {
            get { return this._idBudget; }
            set
            {
                // Plain integer comparison, so assigning the value already held raises no
                // notification. That includes assigning 0 to a fresh entity.
                if ((this._idBudget != value))
                {
                    this._idBudget = value;
                    this.SendPropertyChanged(PropertyNames.IdBudget);
                }
            }
        }

        private int _idConta;
        [Column()]
        public int IdConta
        {
            get { return this._idConta; }
            set
            {
                if ((this._idConta != value))
                {
                    this._idConta = value;
                    this.SendPropertyChanged(PropertyNames.IdConta);
                }
            }
        }

        private decimal _valorInicial;
        [Column()]
        public decimal ValorInicial
        {
            get { return this._valorInicial; }
            set
            {
                // decimal.Equals compares numeric value and ignores scale. With 1.0 stored,
                // assigning 1.00 counts as equal, so the field keeps 1.0 and nothing is notified.
                // Valor01 to Valor12 below use the same test.
                if ((decimal.Equals(this._valorInicial, value) == false))
                {
                    this._valorInicial = value;
                    this.SendPropertyChanged(PropertyNames.ValorInicial);
                }
            }
        }

        private decimal _valor01;
        [Column()]
        public decimal Valor01
        {
            get { return this._valor01; }
            set
            {
                if ((decimal.Equals(this._valor01, value) == false))
                {
                    this._valor01 = value;
                    this.SendPropertyChanged(PropertyNames.Valor01);
                }
            }
        }

        private decimal _valor02;
        [Column()]
        public decimal Valor02
        {
            get { return this._valor02; }
            set
            {
                if ((decimal.Equals(this._valor02, value) == false))
                {
                    this._valor02 = value;
                    this.SendPropertyChanged(PropertyNames.Valor02);
                }
            }
        }

        private decimal _valor03;
        [Column()]
        public decimal Valor03
        {
            get { return this._valor03; }
            set
            {
                if ((decimal.Equals(this._valor03, value) == false))
                {
                    this._valor03 = value;
                    this.SendPropertyChanged(PropertyNames.Valor03);
                }
            }
        }

        private decimal _valor04;
        [Column()]
        public decimal Valor04
        {
            get { return this._valor04; }
            set
            {
                if ((decimal.Equals(this._valor04, value) == false))
                {
                    this._valor04 = value;
                    this.SendPropertyChanged(PropertyNames.Valor04);
                }
            }
        }

        private decimal _valor05;
        [Column()]
        public decimal Valor05
        {
            get { return this._valor05; }
            set
            {
                if ((decimal.Equals(this._valor05, value) == false))
                {
                    this._valor05 = value;
                    this.SendPropertyChanged(PropertyNames.Valor05);
                }
            }
        }

        private decimal _valor06;
        [Column()]
        public decimal Valor06
        {
            get { return this._valor06; }
            set
            {
                if ((decimal.Equals(this._valor06, value) == false))
                {
                    this._valor06 = value;
                    this.SendPropertyChanged(PropertyNames.Valor06);
                }
            }
        }

        private decimal _valor07;
        [Column()]
        public decimal Valor07
        {
            get { return this._valor07; }
            set
            {
                if ((decimal.Equals(this._valor07, value) == false))
                {
                    this._valor07 = value;
                    this.SendPropertyChanged(PropertyNames.Valor07);
                }
            }
        }

        private decimal _valor08;
        [Column()]
        public decimal Valor08
        {
            get { return this._valor08; }
            set
            {
                if ((decimal.Equals(this._valor08, value) == false))
                {
                    this._valor08 = value;
                    this.SendPropertyChanged(PropertyNames.Valor08);
                }
            }
        }

        private decimal _valor09;
        [Column()]
        public decimal Valor09
        {
            get { return this._valor09; }
            set
            {
                if ((decimal.Equals(this._valor09, value) == false))
                {
                    this._valor09 = value;
                    this.SendPropertyChanged(PropertyNames.Valor09);
                }
            }
        }

        private decimal _valor10;
        [Column()]
        public decimal Valor10
        {
            get { return this._valor10; }
            set
            {
                if ((decimal.Equals(this._valor10, value) == false))
                {
                    this._valor10 = value;
                    this.SendPropertyChanged(PropertyNames.Valor10);
                }
            }
        }

        private decimal _valor11;
        [Column()]
        public decimal Valor11
        {
            get { return this._valor11; }
            set
            {
                if ((decimal.Equals(this._valor11, value) == false))
                {
                    this._valor11 = value;
                    this.SendPropertyChanged(PropertyNames.Valor11);
                }
            }
        }

        private decimal _valor12;
        [Column()]
        public decimal Valor12
        {
            get { return this._valor12; }
            set
            {
                if ((decimal.Equals(this._valor12, value) == false))
                {
                    this._valor12 = value;
                    // None of the amount setters checks sign or range, so zero and negative
                    // amounts are stored as given.
                    this.SendPropertyChanged(PropertyNames.Valor12);
                }
            }
        }

        /// <summary>
        /// Has the PropertyChangedEventHandler shape, so it can be subscribed to another object's
        /// PropertyChanged event. Only the name IdBudget is acted on, and every other name falls
        /// through the switch.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null sender or e throws here and the catch swallows it, leaving IdBudget as it
            // was. So does a sender with no public IdBudget property, where GetProperty returns
            // null, or one whose value is not a boxed int.
            try
            {
                switch (e.PropertyName)
                {
                    case "IdBudget":
                        // Reads the sender's IdBudget by reflection, so the sender can be any type
                        // exposing that property. Example: the sender's IdBudget becomes 42, 42 is
                        // read and assigned, and the setter stores it and notifies. If this entity
                        // already held 42, nothing is notified.
                        IdBudget = (int)sender.GetType().GetProperty("IdBudget").GetValue(sender, null);
                        break;
                }
            }
            catch (Exception er)
            {
            }
        }
    }
}

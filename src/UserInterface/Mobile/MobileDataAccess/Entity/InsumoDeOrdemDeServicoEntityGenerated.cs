/*
 * Maps the InsumoDeOrdemDeServico table for LINQ to SQL: three decimal quantity columns and two
 * int ids, kept in private fields whose setters notify through OnPropertyChanged only on a real
 * change. Unlike the other entities, Id and TimeStamp keep no local fields and pass straight
 * through to BasicEntity, so their storage and any change reporting come from there. BOChanged
 * lets the entity follow another object's IdOrdemDeServico when attached to that object's
 * PropertyChanged event.
 */
namespace DataAccess.Entity
{
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="InsumoDeOrdemDeServico")]
    public class InsumoDeOrdemDeServicoEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdOrdemDeServico;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdItemDeEstoque;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Dose;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _QuantidadeTotal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _DosePorTanque;

        /// <summary>
        /// Only the mapping attributes are added here; get and set defer entirely to BasicEntity's
        /// Id.
        /// </summary>
        [Column(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return base.Id;
            }
            set { base.Id = value; }
        }

        [Column(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return base.TimeStamp;
            }
            set { base.TimeStamp = value; }
        }

        [Column]
        public int IdOrdemDeServico
        {
            get
            {
                return this._IdOrdemDeServico;
            }
            set
            {
                if (this._IdOrdemDeServico != value)
                {
                    this._IdOrdemDeServico = value;
                    this.OnPropertyChanged(Change.IdOrdemDeServico);
                }
            }
        }

        [Column]
        public int IdItemDeEstoque
        {
            get
            {
                return this._IdItemDeEstoque;
            }
            set
            {
                if (this._IdItemDeEstoque != value)
                {
                    this._IdItemDeEstoque = value;
                    this.OnPropertyChanged(Change.IdItemDeEstoque);
                }
            }
        }

        /// <summary>
        /// decimal.Equals ignores scale, so changing 2.5m to 2.50m raises nothing. This class
        /// neither computes nor checks any relation among Dose, QuantidadeTotal and DosePorTanque.
        /// </summary>
        [Column]
        public decimal Dose
        {
            get
            {
                return this._Dose;
            }
            set
            {
                if (decimal.Equals(this._Dose, value) == false)
                {
                    this._Dose = value;
                    this.OnPropertyChanged(Change.Dose);
                }
            }
        }

        [Column]
        public decimal QuantidadeTotal
        {
            get
            {
                return this._QuantidadeTotal;
            }
            set
            {
                if (decimal.Equals(this._QuantidadeTotal, value) == false)
                {
                    this._QuantidadeTotal = value;
                    this.OnPropertyChanged(Change.QuantidadeTotal);
                }
            }
        }

        [Column]
        public decimal DosePorTanque
        {
            get
            {
                return this._DosePorTanque;
            }
            set
            {
                if (decimal.Equals(this._DosePorTanque, value) == false)
                {
                    this._DosePorTanque = value;
                    this.OnPropertyChanged(Change.DosePorTanque);
                }
            }
        }

        /// <summary>
        /// The name check sits inside the try, so a null e is swallowed, as are a null sender, a
        /// missing property or a non-int value. In every failure IdOrdemDeServico keeps its current
        /// value, and a copied equal value raises no notification.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName != "IdOrdemDeServico")
                {
                    return;
                }

                this.IdOrdemDeServico = (int)sender.GetType().GetProperty("IdOrdemDeServico").GetValue(sender, null);
            }
            catch
            {
            }
        }
    }
}

/*
 * Maps the FaixaDePrazoDePagamento table for LINQ to SQL: a database-generated key, a version
 * column and one decimal column, ValorLimite. Each is kept in a private field whose setter calls
 * OnPropertyChanged with the matching Change member only when the value actually differs.
 */
namespace DataAccess.Entity
{
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="FaixaDePrazoDePagamento")]
    public class FaixaDePrazoDePagamentoEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _ValorLimite;

        [Column(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this._Id = value;
                    this.OnPropertyChanged(Change.Id);
                }
            }
        }

        /// <summary>
        /// Arrays are compared by reference, so a freshly read version array always counts as
        /// changed, even with identical bytes.
        /// </summary>
        [Column(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._TimeStamp;
            }
            set
            {
                if (System.Object.Equals(this._TimeStamp, value) == false)
                {
                    this._TimeStamp = value;
                    this.OnPropertyChanged(Change.TimeStamp);
                }
            }
        }

        /// <summary>
        /// decimal.Equals compares numeric value and ignores scale, so replacing 10.0m with 10.00m
        /// is treated as no change and raises no notification.
        /// </summary>
        [Column]
        public decimal ValorLimite
        {
            get
            {
                return this._ValorLimite;
            }
            set
            {
                if (decimal.Equals(this._ValorLimite, value) == false)
                {
                    this._ValorLimite = value;
                    this.OnPropertyChanged(Change.ValorLimite);
                }
            }
        }
    }
}

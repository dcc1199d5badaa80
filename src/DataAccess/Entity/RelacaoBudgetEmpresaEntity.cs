/*
 * Maps the RelacaoBudgetEmpresa link row, holding IdBudget and IdEmpresa, for LINQ to SQL. Setters
 * notify only on real changes. BudgetChanged has the PropertyChanged handler shape. Once attached
 * to another object's PropertyChanged event, it copies that object's Id into IdBudget whenever Id
 * changes. It must be subscribed before the Id changes, or that update is missed.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "RelacaoBudgetEmpresa")]
    public class RelacaoBudgetEmpresaEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _idBudget;
        private int _idEmpresa;

        /// <summary>
        /// The key is generated by the database and written back through this setter.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => _id; set
            {
                if (_id == value) return;
                _id = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Id)));
            }
        }
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => _timeStamp; set
            {
                // Reference comparison: a new array with equal bytes counts as a change.
                if (Equals(_timeStamp, value)) return;
                _timeStamp = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TimeStamp)));
            }
        }
        [Column]
        public int IdBudget
        {
            get => _idBudget; set
            {
                if (_idBudget == value) return;
                _idBudget = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IdBudget)));
            }
        }
        [Column]
        public int IdEmpresa
        {
            get => _idEmpresa; set
            {
                if (_idEmpresa == value) return;
                _idEmpresa = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IdEmpresa)));
            }
        }

        /// <summary>
        /// Only a property name of exactly "Id" is handled, and other names fall through. For
        /// example, if the sender raises "Id" while its Id is 42, IdBudget becomes 42 and raises
        /// its own change. If IdBudget is already 42, nothing is raised.
        /// </summary>
        public void BudgetChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any exception is swallowed and IdBudget keeps its old value. This includes a null
            // sender, a sender without a public Id property (GetProperty then returns null) or an
            // Id that does not unbox to int.
            try
            {
                switch (e.PropertyName)
                {
                    case "Id":
                        IdBudget = (int)sender.GetType().GetProperty("Id").GetValue(sender, null);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

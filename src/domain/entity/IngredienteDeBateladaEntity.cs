/*
 * Maps rows of the IngredienteDeBatelada table through LINQ to SQL, each holding a product's
 * quantity and average cost within a batch, and keeps its batch id in step with a business object
 * through BOChanged.
 */
using System.Data.Linq.Mapping;
using Domain.entity;
using System.ComponentModel;

namespace DataAccess.Entity
{
    [Table(Name="IngredienteDeBatelada")]
    public class IngredienteDeBateladaEntity : BasicEntity
    {
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get; set; }

        /// <summary>
        /// Version column that LINQ to SQL compares on update to detect concurrent changes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion = true)]
        public override byte[] TimeStamp { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdBatelada { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdProduto { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Quantidade { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal CustoMedio { get; set; }

        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IdBatelada")
                return;

            try
            {
                // Reads IdBatelada from the sender by reflection. A missing property, a null value
                // or a non-int result throws, the catch swallows it, and the current value stays
                // unchanged.
                this.IdBatelada = (int)sender.GetType().GetProperty("IdBatelada").GetValue((object)sender, (object[])null);
            }
            catch { }
        }
    }
}

/*
 * Maps rows of the UnidadeDeTransporteDeNFDeCTe table through LINQ to SQL, each describing a
 * transport unit with its identification and seal numbers under the record given by IdNFDeCTe, and
 * keeps that id in step with a business object through BOChanged.
 */
using System.Data.Linq.Mapping;
using Domain.entity;
using System.ComponentModel;

namespace DataAccess.Entity
{
    [Table(Name="UnidadeDeTransporteDeNFDeCTe")]
    public class UnidadeDeTransporteDeNFDeCTeEntity : BasicEntity
    {
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion = true)]
        public override byte[] TimeStamp { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdNFDeCTe { get; set; }

        /// <summary>
        /// Stored as smallint in the database but exposed as int, so values outside the smallint
        /// range cannot be saved.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public int TipoDeUnidade { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Identificacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumerosDosLacres { get; set; }

        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IdNFDeCTe")
                return;

            try
            {
                // Copies IdNFDeCTe from the sender by reflection. A missing property, a null value
                // or a non-int result throws, the catch swallows it, and the current value stays
                // unchanged.
                this.IdNFDeCTe = (int)sender.GetType().GetProperty("IdNFDeCTe").GetValue((object)sender, (object[])null);
            }
            catch { }
        }
    }
}

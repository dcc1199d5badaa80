/*
 * Maps rows of the UnidadeDeTransporteDeNFeDeCTe table through LINQ to SQL, each describing a
 * transport unit with its identification and seal numbers under the record given by IdNFeDeCTe,
 * and keeps that id in step with a business object through BOChanged.
 */
using System.Data.Linq.Mapping;
using Domain.entity;
using System.ComponentModel;

namespace DataAccess.Entity
{
    [Table(Name="UnidadeDeTransporteDeNFeDeCTe")]
    public class UnidadeDeTransporteDeNFeDeCTeEntity : BasicEntity
    {
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion = true)]
        public override byte[] TimeStamp { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdNFeDeCTe { get; set; }

        /// <summary>
        /// The database column is smallint while the property is int, so a value above 32767 or
        /// below -32768 cannot be written back.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public int TipoDeUnidade { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Identificacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumerosDosLacres { get; set; }

        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IdNFeDeCTe")
                return;

            try
            {
                // Runs only for change events of IdNFeDeCTe and copies that property from the
                // sender by reflection. Any failure is swallowed and leaves the current value as
                // it was.
                this.IdNFeDeCTe = (int)sender.GetType().GetProperty("IdNFeDeCTe").GetValue((object)sender, (object[])null);
            }
            catch { }
        }
    }
}

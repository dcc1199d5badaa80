/*
 * Maps rows of the NFeDeCTe table through LINQ to SQL, linking an access key, a Suframa PIN and an
 * optional expected delivery date to a CTe id, and keeps that id in step with a business object
 * through BOChanged.
 */
using System.Data.Linq.Mapping;
using Domain.entity;
using System;
using System.ComponentModel;

namespace DataAccess.Entity
{
    [Table(Name="NFeDeCTe")]
    public class NFeDeCTeEntity : BasicEntity
    {
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => base.Id; set => base.Id = value; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion = true)]
        public override byte[] TimeStamp { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdCTe { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string ChaveDeAcesso { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string PinSuframa { get; set; }

        /// <summary>
        /// Nullable, so a NULL column value loads as no date.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<global::System.DateTime> DataPrevistaDeEntrega { get; set; }

        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IdCTe")
                return;

            try
            {
                // Copies IdCTe from the sender by reflection, but only for change events of that
                // property. Any failure is swallowed and leaves the current value unchanged.
                this.IdCTe = (int)sender.GetType().GetProperty("IdCTe").GetValue((object)sender, (object[])null);
            }
            catch { }
        }
    }
}

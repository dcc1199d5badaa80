/*
 * Maps rows of the ModeloDeEmail table through LINQ to SQL: an email template with a subject and
 * body text, labelled by a type string and tied to a company id and an account id.
 */
using System.Data.Linq.Mapping;
using Domain;
using Domain.entity;

namespace DataAccess.entity
{
    [Table(Name="ModeloDeEmail")]
    public class ModeloDeEmailEntity : BasicEntity
	{
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id { get; set; }
		
		/// <summary>
		/// Version column that LINQ to SQL compares on update, so a row changed elsewhere since
		/// loading makes the update fail.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override byte[] TimeStamp { get; set; }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Tipo { get; set; }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdEmpresa { get; set; }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdConta { get; set; }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Assunto { get; set; }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Texto { get; set; }
    }
}

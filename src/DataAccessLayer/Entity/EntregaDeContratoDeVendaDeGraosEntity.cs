using System;
using System.Data.Linq.Mapping;
using static Domain.Vendas.ContratoDeVendaDeGraosBO;

namespace DataAccess.Entity
{
	// This attribute associates this class with a table in the database
	[Table(Name = "EntregaDeContratoDeVendaDeGraos")]
	public class EntregaDeContratoDeVendaDeGraosEntity : Domain.entity.BasicEntity
	{
		/// <summary>
    	/// Chave primária da tabela EntregaDeContratoDeVendaDeGraosEntity.
    	/// </summary>
		[Column(IsPrimaryKey = true, IsDbGenerated = true)]
		public override int Id { get; set; }

    	/// <summary>
		/// Timestamp da Classe EntregaDeContratoDeVendaDeGraosEntity.
		/// </summary>
		[Column(IsVersion=true)]
		public override Byte[] TimeStamp { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade IdContratoDeVenda da Tabela EntregaDeContratoDeVendaDeGraosEntity.
		/// </summary>
		[Column] 
		public Int32 IdContratoDeVenda { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade DataInicial da Tabela EntregaDeContratoDeVendaDeGraosEntity.
		/// </summary>
		[Column] 
		public System.DateTime DataInicial { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade DataFinal da Tabela EntregaDeContratoDeVendaDeGraosEntity.
		/// </summary>
		[Column] 
		public System.DateTime DataFinal { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade Quantidade da Tabela EntregaDeContratoDeVendaDeGraosEntity.
		/// </summary>
		[Column] 
		public Int32 Quantidade { get; set; }

		/// <summary>
		/// Keeps this entity's IdContratoDeVenda in step with the Entrega that raised the event.
		/// The sender must be an Entrega; any other sender makes the cast yield null and the access
		/// throw. Every other property change is ignored.
		/// </summary>
		public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e){
        	// Matched by literal name, so renaming the property on Entrega silently stops this
        	// copy.
        	if (e.PropertyName == "IdContratoDeVenda")
        		IdContratoDeVenda = (sender as Entrega).IdContratoDeVenda;
      	}
	}
}

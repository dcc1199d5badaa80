/*
 * Maps each row of view_romaneio onto an object for LINQ to SQL queries. The row joins identifiers
 * with display columns such as client, producer, place, plot, crop and variety names, so one read
 * yields both the ids and the text. Every column uses UpdateCheck.Never, and none is a primary
 * key, so the type cannot be used to insert, update or delete.
 */
namespace DataAccess.DBView {
	using System;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_romaneio")]
	public class RomaneioDBView {
		
		/// <summary>
		/// Id is a plain column, not marked IsPrimaryKey, so LINQ to SQL gives it no identity role.
		/// Two rows with the same Id are not merged by this mapping.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int Id
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnoAgricola
        {
            get;
            set;
        }
		
		/// <summary>
		/// Safra is a string read beside the numeric IdAnoAgricola. This type does not check that
		/// the two agree.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string Safra
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdItemDeEstoque
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDoLote
        {
            get;
            set;
        }
		
		/// <summary>
		/// From here, the ids are nullable, so rows without these links materialize with null
		/// instead of failing. IdItemDeEstoque and IdAnoAgricola above are plain int and must never
		/// be NULL in the view.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdProdutor
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdLocalOrigem
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdLocalDestino
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdTalhao
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdCultura
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdVariedade
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdContrato
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdCliente
        {
            get;
            set;
        }
		
		/// <summary>
		/// The romaneio numbers are nullable ints, while the nota fiscal numbers further down are
		/// strings. Comparing a romaneio number with a nota fiscal number needs a conversion.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> NumeroRomaneioOrigem
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> NumeroRomaneioDestino
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDoContrato
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDoContratoDoCliente
        {
            get;
            set;
        }
		
		/// <summary>
		/// Both dates are non-nullable DateTime. A NULL in either column makes LINQ to SQL throw
		/// while reading the row.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public System.DateTime DataDaEntrada
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public System.DateTime DataDaSaida
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string Finalidade
        {
            get;
            set;
        }
		
		/// <summary>
		/// These three nullable ids let a row exist without a freight authorization, an invoice or
		/// a moisture determination attached.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdAutorizacaoDePagamentoDoFrete
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdFatura
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> IdDeterminacaoDeUmidade
        {
            get;
            set;
        }
		
		/// <summary>
		/// The name columns come in the same row as their ids, so displaying them needs no extra
		/// query.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoCliente
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoLocalDeDestino
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoProdutor
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroNotaFiscalOrigem
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroNotaFiscalDestino
        {
            get;
            set;
        }
		
		/// <summary>
		/// The weights are plain ints, so they hold whole units only. Each origin/destination pair
		/// is read separately, and no difference between them is computed here.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int PesoLiquidoOrigem
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int PesoLiquidoDestino
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int PesoLiquidoFinalOrigem
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int PesoLiquidoFinalDestino
        {
            get;
            set;
        }
		
		/// <summary>
		/// Only one plate column is mapped, under this name.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string PlacaDoVeiculo1
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string TipoDeOrigem
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoLocalDeOrigem
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string CodigoDoTalhao
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoTalhao
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaCultura
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaVariedade
        {
            get;
            set;
        }
		
		/// <summary>
		/// DbType smallint declares a small integer column in the database behind a bool property.
		/// LINQ to SQL converts the value on read.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never, DbType="smallint")]
        public bool DeclarouSojaIntacta
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroTesteSojaIntacta
        {
            get;
            set;
        }
		
		/// <summary>
		/// Same smallint-to-bool mapping as DeclarouSojaIntacta. This flag is read independently of
		/// NumeroTesteSojaIntacta.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never, DbType="smallint")]
        public bool TesteSojaIntactaPositivo
        {
            get;
            set;
        }
		
		/// <summary>
		/// Nullable, so rows without a ticket number read as null.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public Nullable<int> NumeroDoTicket
        {
            get;
            set;
        }
	}
}

/*
 * Maps view_saldoAEntregarVendaDeGraos rows for LINQ to SQL. Each row groups volumes by crop,
 * business unit and company, and carries those names too. One property, SaldoAEntregar, is
 * computed in memory from three mapped volume columns, so it is available only after rows are
 * loaded.
 */
namespace DataAccess.DBView {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="view_saldoAEntregarVendaDeGraos")]
	public class SaldoAEntregarVendaDeGraosDBView {
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCultura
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
        public int IdUnidadeDeNegocio
        {
            get;
            set;
        }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDaUnidadeDeNegocio
		{
			get;
			set;
		}

		[Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa
        {
            get;
            set;
        }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDaEmpresa
		{
			get;
			set;
		}

		/// <summary>
		/// The volumes are int columns, so the balance below is whole-unit integer arithmetic.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int VolumeNegociado
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int VolumeEntregue
        {
            get;
            set;
        }
		
		[Column(UpdateCheck = UpdateCheck.Never)]
        public int VolumeEmTransito
        {
            get;
            set;
        }
		
		/// <summary>
		/// Has no Column attribute, so it is not mapped. LINQ to SQL cannot translate it into SQL,
		/// and filtering or sorting by it must happen on loaded objects. Example: 1000 negotiated,
		/// 600 delivered and 150 in transit give 1000 - 600 - 150 = 250. Delivered plus in transit
		/// above the negotiated volume yields a negative balance.
		/// </summary>
		public int SaldoAEntregar
		{
			get
			{
				// o saldo a entregar é a diferença entre o que foi negociado e o que já foi entregue ou está em trânsito
				return (VolumeNegociado - VolumeEntregue - VolumeEmTransito);
			}
		}

	}
}

/*
 * Lists projected harvest rows for one agricultural year and crop season, limited to the permitted
 * companies and sorted by crop, business unit and company name.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Extension;

namespace DataAccess.Reader {
	public class ColheitaProjetadaReader : BasicReader {
		private readonly Repositorio repositorio = new Repositorio();

		public List<ColheitaProjetadaDBView> Lista(int idAnoAgricola, string safra) {
			// This id list feeds the Contains filter below, so an empty list yields no rows.
			List<int> idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

			IOrderedQueryable<ColheitaProjetadaDBView> dadosDeColheitaProjetada =
				from colheita in Db.GetTable<ColheitaProjetadaDBView>()
				where idsEmpresas.Contains(colheita.IdEmpresa) && colheita.IdAnoAgricola == idAnoAgricola && colheita.Safra == safra
				orderby colheita.NomeDaCultura, colheita.NomeDaUnidadeDeNegocio, colheita.NomeDaEmpresa
				select colheita;

			return dadosDeColheitaProjetada.ToList();
		}
	}
}

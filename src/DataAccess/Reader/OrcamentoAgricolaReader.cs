/*
 * Builds an agricultural budget for one crop year and safra. ConsultaOrcamento stores the filter
 * and a new DTO in properties that the later steps read, so those steps depend on it running
 * first. carregaCustosVariaveis fills the items, and calculaOrcamento then divides each item's
 * value by the total planted area. Reading a budget can write to the database, because a missing
 * version is created and saved.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Enum;
using Domain;
using Domain.entity;
using Domain.interfaces;
using Domain.PlanejamentoAgricola;

namespace DataAccess.Reader
{
	public partial class OrcamentoAgricolaReader : BasicReader
	{
		private readonly IRepositorio repositorio = new Repositorio();
		private int maiorGrau;

		/// <summary>
		/// Caches the highest account degree. Zero counts as not loaded, so a result of 0 is
		/// queried again on every access.
		/// </summary>
		private int MaiorGrau
		{
			get
			{
				if (maiorGrau > 0)
					return maiorGrau;

				maiorGrau = repositorio.ContasContabeis.ConsultaMaiorGrau();
				return maiorGrau;
			}
		}

		private FiltroOrcamentoAgricolaDTO Filtro { get; set; }
		private OrcamentoAgricolaDTO Orcamento { get; set; }
		public OrcamentoAgricolaDTO ConsultaOrcamento(FiltroOrcamentoAgricolaDTO filtro)
		{
			Filtro = filtro;
			Orcamento = new OrcamentoAgricolaDTO
			{
				Itens = new List<OrcamentoAgricolaDTO.ItemDTO>(),
				UnidadeDeArea = repositorio.ParametrosDeSistema.ValorDeParametro("UNIDADE_DE_AREA"),
				UnidadeDeProducao = repositorio.ParametrosDeSistema.ValorDeParametro("UNIDADE_DE_PRODUCAO"),
				IdVersao = obtemVersao(filtro.IdAnoAgricola, filtro.Safra).Id,
			};

			carregaCustosVariaveis();
			calculaOrcamento();

			return Orcamento;
		}

		private VersaoDeOrcamentoAgricolaBO obtemVersao(int idAnoAgricola, string safra)
		{
			var versao = repositorio.VersoesDeOrcamentosAgricolas.ConsultaVersao(idAnoAgricola, safra);
			if (versao != null)
				return versao;

			versao = new VersaoDeOrcamentoAgricolaBO
			{
				IdAnoAgricola = idAnoAgricola,
				Safra = safra,
			};

			// Submits the new version before returning it, because the caller reads its Id right
			// away.
			repositorio.VersoesDeOrcamentosAgricolas.SalvaVersao(versao);
			repositorio.SubmitChanges();

			return versao;
		}

		private void calculaOrcamento()
		{
			var areaTotal = recuperaAreaTotal();
			foreach (var item in Orcamento.Itens)
			{
				// For example, a value of 10000 over an area of 250 gives 40 per unit. When the
				// total area is 0, the value per unit is 0 instead of a division by zero.
				item.ValorPorUnidade = areaTotal > 0 ? item.Valor / areaTotal : 0;
			}
		}

		private decimal recuperaAreaTotal()
		{
			// The inner join on talhao leaves out any lavoura that has no matching talhao.
			var query = from lavoura in Db.GetTable<Lavoura>()
						join talhao in Db.GetTable<Talhao>() on lavoura.IdTalhao equals talhao.Id
						where lavoura.IdAnoAgricola == Filtro.IdAnoAgricola &&
						lavoura.Safra == Filtro.Safra
						select lavoura.Area;

			// Returns 0 when no lavoura matches the crop year and safra.
			return query.Any() ? query.Sum() : 0;
		}
	}
}

/*
 * Lists order items filtered by emission period and by shipment and delivery status, then
 * normalizes the result. It also lists distinct non-empty driver names and vehicle plates taken
 * from the order table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DTO = DataTransfer.DTO;

namespace DataAccess.Reader
{
	public partial class OrdensDeCarregamentoDeRacoesReader : BasicReader
	{

		public DTO.OrdensDeCarregamentoDeRacoesDTO ListaOrdens(DTO.FiltroDeOrdensDeCarregamentoDeRacoesDTO filtro)
		{
			var q = QueryItens;
			// Both period bounds are inclusive.
			q =	q.Where(i => i.DataDeEmissao >= filtro.PeriodoDeEmissao.DataInicial);
			q =	q.Where(i => i.DataDeEmissao <= filtro.PeriodoDeEmissao.DataFinal);
			// Each cleared flag removes one category. Clearing both shipment flags leaves no rows,
			// because they require DataDeEmbarque to be both set and null.
			if(!filtro.IsConsiderarOrdensAEmbarcar) q =	q.Where(i => i.DataDeEmbarque != null);
			if(!filtro.IsConsiderarOrdensEmbarcadas) q = q.Where(i => i.DataDeEmbarque == null);
			if(!filtro.IsConsiderarOrdensEntregues) q = q.Where(i => i.DataDeEntrega == null);
			q = q.OrderBy(i => i.DataDeEmissao).ThenBy(i => i.Id);
			DTO.OrdensDeCarregamentoDeRacoesDTO ordensDeCarregamento = new DTO.OrdensDeCarregamentoDeRacoesDTO();
			ordensDeCarregamento.Itens = q.ToList();
			// Normaliza runs only after Itens is filled.
			ordensDeCarregamento.Normaliza();
			return ordensDeCarregamento;
			
		}

		public List<String> ListaMotoristas()
		{
			var q = from ordem in this.Db.GetTable<DataAccess.Entity.OrdemDeCarregamentoDeRacaoEntity>()
					where ordem.NomeDoMotorista != null && ordem.NomeDoMotorista.Length > 0
					select ordem.NomeDoMotorista;
			// Null and empty names are filtered out before Distinct runs in the query.
			return q.Distinct().ToList();
		}

		public List<String> ListaPlacasDeVeiculos()
		{
			var q = from ordem in this.Db.GetTable<DataAccess.Entity.OrdemDeCarregamentoDeRacaoEntity>()
					where ordem.PlacaDoVeiculo != null && ordem.PlacaDoVeiculo.Length > 0
					select ordem.PlacaDoVeiculo;
			return q.Distinct().ToList();
		}

	}
}

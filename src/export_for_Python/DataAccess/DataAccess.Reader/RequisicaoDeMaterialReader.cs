/*
 * Reads material requisitions. ConsultaRequisicao loads one requisition by id and attaches its
 * items, stock movements, linked orders with their plot codes, and field rows.
 * ListaNomesDeRequisitantes lists the requester names seen recently. QueryOrdens and the other
 * Query sources used here are queries over Db, so the Where and OrderBy calls compose onto them,
 * and nothing executes until ToList or FirstOrDefault. Plot rows are grouped in memory per order
 * to build each order's plot-code text.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataTransfer.Proxy;
using DataAccess.Repository;


namespace DataAccess.Reader
{
    public partial class RequisicaoDeMaterialReader : BasicReader
    {
        private class DetalhesDeOrdemDeServico
        {
            public int IdRequisicao { get; set; }
            public int IdOrdem { get; set; }
            public string CodigoDoTalhao { get; set; }
            public string NomeDaCultura { get; set; }
        }
        /// <summary>
        /// One plot code tied to a requisition and an order. Its IdOrdem is matched against
        /// RequisicaoDeMaterialDTO.Ordem.Id.
        /// </summary>
        private class TalhaoDeOrdem
        {
            public int IdRequisicao { get; set; }
            public int IdOrdem { get; set; }
            public string Codigo { get; set; }
        }

        /// <summary>
        /// The joins are inner joins, so a link row whose service order or crop is not found is
        /// left out. Id is the link row's own id, while IdOrdemDeServico points at the service
        /// order.
        /// </summary>
        private IQueryable<RequisicaoDeMaterialDTO.Ordem> QueryOrdens
        {
            get
            {
                var ordens = Db.GetTable<OrdemDeServicoDeRequisicaoDeMaterialEntity>();
                var ordensDeServico = Db.GetTable<OrdemDeServicoEntity>();
                return from ordem in ordens
                       join ordemDeServico in ordensDeServico on ordem.IdOrdemDeServico equals ordemDeServico.Id 
                       join cultura in Db.GetTable<CulturaEntity>() on ordemDeServico.IdCultura equals cultura.Id
                       select new RequisicaoDeMaterialDTO.Ordem 
                       {
                            AreaTotal = ordemDeServico.AreaTotal,
                            DataDeEmissao = ordemDeServico.DataDeEmissao,
                            DataDeExecucaoFinal = ordemDeServico.DataExecucaoFinal,
                           DataDeExecucaoInicial = ordemDeServico.DataExecucaoInicial,                          
                           Id = ordem.Id,
                           IdOrdemDeServico = ordem.IdOrdemDeServico,
                           IdRequisicaoDeMaterial = ordem.IdRequisicaoDeMaterial,
                           NomeDaCultura = cultura.Nome,
                           NumeroDeLavouras = ordemDeServico.QuantidadeDeLavouras,
                           Situacao = ordemDeServico.Situacao,
                           TimeStamp = ordem.TimeStamp
                       };
            }
        }

		/// <summary>
		/// Returns null when no requisition has the id. Otherwise it returns the requisition with
		/// Itens, Movimentos, Ordens and Lavouras all set.
		/// </summary>
		public RequisicaoDeMaterialDTO ConsultaRequisicao(int idRequisicao)
		{
			var requisicao = QueryRequisicoes.FirstOrDefault(r => r.Id == idRequisicao);

			if (requisicao != null)
			{
				requisicao.Itens = QueryItens
					.Where(i => i.IdRequisicaoDeMaterial == idRequisicao)
					.OrderBy(i => i.Id)
					.ToList();

                // Movements are found by the origin text plus the requisition id and sorted by
                // reference date. IdMovimento breaks ties so the order is stable.
                requisicao.Movimentos = QueryMovimentos
                    .Where(m => m.Origem == "RequisicaoDeMateriais" && m.IdOrigem == idRequisicao)
                    .OrderBy(m => m.DataReferencia)
                    .ThenBy(m => m.IdMovimento)
                    .ToList();

                // Direct requisitions get empty lists rather than null, so callers can iterate
                // Ordens and Lavouras without checks.
                if (requisicao.Origem == "Direta")
				{
					requisicao.Ordens = new List<RequisicaoDeMaterialDTO.Ordem>();
					requisicao.Lavouras = new List<RequisicaoDeMaterialDTO.Lavoura>();
				}
				else
				{
					requisicao.Ordens = QueryOrdens
						.Where(o => o.IdRequisicaoDeMaterial == idRequisicao)
						.OrderBy(o=> o.Id)
						.ToList();

					List<TalhaoDeOrdem> talhoes = QueryTalhoes
						.Where(t => t.IdRequisicao == idRequisicao)
						.ToList();

					// Grouping the plot rows once avoids a query per order inside the loop.
					ILookup<int, TalhaoDeOrdem> talhoesPorOrdem = talhoes.ToLookup(t => t.IdOrdem);

					foreach (var ordem in requisicao.Ordens)
					{
						// Orders with no plot rows keep whatever CodigoDoTalhao the query gave
						// them.
						if (!talhoesPorOrdem.Contains(ordem.Id))
							continue;

						// Duplicate codes collapse before combining. For example, the codes T1, T1
						// and T2 become T1 and T2, which FromList then combines with ", ".
						List<string> codigosDosTalhoes = talhoesPorOrdem[ordem.Id]
							.Select(t => t.Codigo)
							.Distinct()
							.ToList();

						ordem.CodigoDoTalhao = codigosDosTalhoes.FromList(", ");
					}

					requisicao.Lavouras = QueryLavouras
						.Where(l => l.IdRequisicao == idRequisicao)
						.OrderBy(l=> l.CodigoDoTalhao)
						.ToList();
				}

				return requisicao;
			}

			return null;
		}

        public List<string> ListaNomesDeRequisitantes()
        {
            // Requisitions issued since midnight 180 days before today count. One issued 181 days
            // ago is excluded.
            TimeSpan periodo = new TimeSpan(180, 0, 0, 0);
            DateTime data = DateTime.Today.Subtract(periodo);

            IQueryable<string> requisitantes = Db.GetTable<RequisicaoDeMaterialEntity>()
                .Where(requisicao => requisicao.DataDeEmissao >= data)
                .Select(requisicao => requisicao.NomeRequisitante);

            // Distinct comes before OrderBy, so the sorted result holds each name once.
            return requisitantes.Distinct().OrderBy(r => r).ToList();
        }
    }
}

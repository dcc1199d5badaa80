/*
 * Builds the billing queue by querying billable records from a database view and turning them into
 * queue items. The records are filtered by companies, clients, origins, date ranges and status
 * flags. When the system parameter "DORNEVO_CUSTOMIZACAO_COMPRAS" is true, billing requirements
 * are also loaded. Supplier invoice data and justification text are then attached to each item by
 * matching its Id, and the queue goes to a normalizer. Both attach steps rely on lookups keyed by
 * IdFaturavel, so they must run after Itens has been filled.
 */
using Constants.VO;
using DataAccess.Context;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.interfaces;
using Infra.TypeExtension;
using System.Data.Linq;
using System.Linq;

namespace DataAccess.Reader {
	public partial class FilaDeFaturamentoReader : BasicReader {
		/// <summary>
		/// Supplies the system parameters and the list of permitted companies.
		/// </summary>
		readonly IRepositorio repositorio = new Repositorio();

		/// <summary>
		/// When the parameter is false, only the filtered items are returned, and requirements,
		/// invoice fields and observations stay at their defaults.
		/// </summary>
		public FilaDeFaturamentoDTO Lista (FiltroDeFaturaveisDTO filtro) {
			var fila = new FilaDeFaturamentoDTO();
			var queryFaturaveis = recuperaFaturaveis(filtro);
			// ToList runs the query once, and the later steps change these item objects in place.
			fila.Itens = queryFaturaveis.ToList();
			var consideraNotas = repositorio.ParametrosDeSistema.ValorDeParametroAsBool("DORNEVO_CUSTOMIZACAO_COMPRAS");
			if (!consideraNotas) return fila;
			fila.RequisitosParaFaturamento = new RequisitosParaFaturamentoRepository().ListaRequisitos();
			var queryItens = recuperaItensDeNotasFiscaisDeFornecedores(filtro);
			carregaItensDeNotasFiscaisDeFornecedores(fila, queryItens);
			var queryJustificativas = recuperaJustificativas(filtro);
			carregaJustificativas(fila, queryJustificativas);
			Domain.normalizer.FilaDeFaturamentoNormalizer.Normalize(fila);
			return fila;
		}

		/// <summary>
		/// Returns a query that has not yet run. An empty client or origin list turns its condition
		/// off, but an empty IdsEmpresas falls back to the permitted companies. Each date bound is
		/// inclusive and applies only when its Considerar flag is set. Unless
		/// ConsiderarQualquerSituacao is set, a row passes only if its Situacao text matches one
		/// whose flag is true. With no flags set, no row passes. Rows are sorted by due date, then
		/// by payer name.
		/// </summary>
		IQueryable<FilaDeFaturamentoDTO.Item> recuperaFaturaveis (FiltroDeFaturaveisDTO filtro) {
			var idsEmpresas = filtro.IdsEmpresas.Any() ? filtro.IdsEmpresas : repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
			var queryFaturaveis =
				from faturavel in Db.GetTable<DBView.FaturavelDBView>()
				where
					idsEmpresas.Contains(faturavel.IdEmpresa) &&
					(!filtro.IdsClientes.Any() || filtro.IdsClientes.Contains(faturavel.IdCliente)) &&
					(!filtro.Origens.Any() || filtro.Origens.Contains(faturavel.Origem)) &&
					(!filtro.PeriodoDeCriacao.ConsiderarDataInicial || faturavel.DataDeCriacao >= filtro.PeriodoDeCriacao.DataInicial) &&
					(!filtro.PeriodoDeCriacao.ConsiderarDataFinal || faturavel.DataDeCriacao <= filtro.PeriodoDeCriacao.DataFinal) &&
					(!filtro.PeriodoDeVencimento.ConsiderarDataInicial || faturavel.DataDeVencimento >= filtro.PeriodoDeVencimento.DataInicial) &&
					(!filtro.PeriodoDeVencimento.ConsiderarDataFinal || faturavel.DataDeVencimento <= filtro.PeriodoDeVencimento.DataFinal) &&
					(
						filtro.ConsiderarQualquerSituacao ||
						(faturavel.Situacao == "Aguardando encaminhamento" && filtro.ConsiderarAguardandoEncaminhamento) ||
						(faturavel.Situacao == "Aguardando autorização" && filtro.ConsiderarAguardandoAutorizacao) ||
						(faturavel.Situacao == "Faturamento autorizado" && filtro.ConsiderarFaturamentoAutorizado) ||
						(faturavel.Situacao == "Faturado" && filtro.ConsiderarFaturado) ||
						(faturavel.Situacao == "Recebido por adiantamento" && filtro.ConsiderarRecebidoPorAdiantamento) ||
						(faturavel.Situacao == "Compensado" && filtro.ConsiderarCompensado) ||
						(faturavel.Situacao == "Cancelado" && filtro.ConsiderarCancelado)
					)
				orderby
					faturavel.DataDeVencimento,
					faturavel.NomeDoSacado
				select new FilaDeFaturamentoDTO.Item {
					// NumeroOuIdDoContrato uses the Id as text when the contract number is null,
					// and PossuiObservacoes only checks that Observacoes is not null.
					CnpjDoFornecedor = faturavel.CnpjDoFornecedor,
					DataDeCriacao = faturavel.DataDeCriacao,
					DataDeVencimento = faturavel.DataDeVencimento,
					Descricao = faturavel.Descricao,
					Id = faturavel.Id,
					IdCliente = faturavel.IdCliente,
					IdEmpresa = faturavel.IdEmpresa,
					IdItemDeNotaFiscal = faturavel.IdItemDeNotaFiscal,
					IdOrigem = faturavel.IdOrigem,
					Medicao = faturavel.Medicao,
					NumeroDoOrcamento = faturavel.NumeroDoOrcamento,
					NomeDaEmpresa = faturavel.NomeDaEmpresa,
					NomeDoCliente = faturavel.NomeDoCliente,
					NomeDoSacado = faturavel.NomeDoSacado,
					NumeroDaDotacao = faturavel.NumeroDaDotacao,
					NumeroDaNotaDeEmpenho = faturavel.NumeroDaNotaDeEmpenho,
					NumeroDaNotaFiscal = faturavel.NumeroDaNotaFiscal,
					NumeroDaNotaFiscalDeEntrada = faturavel.NumeroDaNotaFiscalDeEntrada,
					NumeroDaOS = faturavel.NumeroDaOS,
					NomeDaUnidade = faturavel.NomeDaUnidade,
					NomeDoCentroDeCustos = faturavel.NomeDoCentroDeCustos,
					NumeroDoContrato = faturavel.NumeroDoContrato,
					NomeDoDepartamento = faturavel.NomeDoDepartamento,
					NomeDoFornecedor = faturavel.NomeDoFornecedor,
					NumerosNFsCanceladas = faturavel.NumerosNFsCanceladas,
					NumeroOuIdDoContrato = faturavel.NumeroDoContrato ?? faturavel.Id.ToString(),
					Origem = faturavel.Origem,
					PlacaOuIdentificacao = faturavel.PlacaOuIdentificacao,
					PossuiObservacoes = faturavel.Observacoes != null,
					Quantidade = faturavel.Quantidade,
					SaldoFaturamentoAntecipado = faturavel.SaldoFaturamentoAntecipado,
					Situacao = faturavel.Situacao,
					TimeStamp = faturavel.TimeStamp,
					UnidadeDeMedida = faturavel.UnidadeDeMedida,
					ValorTotal = faturavel.ValorTotal,
					ValorUnitario = faturavel.ValorUnitario,
					ValorMateriais = faturavel.ValorMateriais,
					ValorServicos = faturavel.ValorServicos,
					ValorAjuste = faturavel.ValorAjuste
				};
			return queryFaturaveis;
		}

		/// <summary>
		/// Groups invoice rows by IdFaturavel, and items with no rows keep their default values.
		/// Part and service totals and invoice numbers are filled only when ValorMateriais or
		/// ValorServicos is above zero. Otherwise they become 0 and null.
		/// </summary>
		void carregaItensDeNotasFiscaisDeFornecedores (FilaDeFaturamentoDTO fila, IQueryable<ItemDeNota> queryItens) {
			var itens = queryItens.ToLookup(i => i.IdFaturavel);
			// These two parameters decide which stock item ids count as parts and which as
			// services. Rows with other ids still count toward retentions and the RSE and
			// authorization flags.
			var idPecas = new ParametroDeSistemaRepository().ValorDeParametroAsInt("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS");
			var idServicos = new ParametroDeSistemaRepository().ValorDeParametroAsInt("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS");
			foreach (var item in fila.Itens) {
				if (!itens.Contains(item.Id)) continue;
				var dados = itens[item.Id].ToList();
				var pecas = dados.Where(i => i.IdItemDeEstoque == idPecas).ToList();
				var servicos = dados.Where(i => i.IdItemDeEstoque == idServicos).ToList();
				item.ValorNFPecas = item.ValorMateriais > 0M ? pecas.Sum(i => i.Valor) : 0M;
				item.ValorNFServicos = item.ValorServicos > 0M ? servicos.Sum(i => i.Valor) : 0M;
				var numerosNotasPecas = pecas.Select(i => i.NumeroDaNota).Distinct().ToList();
				var numerosNotasServicos = servicos.Select(i => i.NumeroDaNota).Distinct().ToList();
				item.NumeroNFPecas = item.ValorMateriais > 0M && numerosNotasPecas.Any() ? numerosNotasPecas.FromList(", ") : null;
				item.NumeroNFServicos = item.ValorServicos > 0M && numerosNotasServicos.Any() ? numerosNotasServicos.FromList(", ") : null;
				// Takes one retention per invoice, the smallest value across its rows, and sums
				// those. For example, invoice A with rows 10 and 10 plus invoice B with a row of 5
				// gives 15, not 25.
				item.ValorRetencoes = dados.GroupBy(i => i.IdNota).Select(nota => nota.Min(i => i.ValorRetencoes)).Sum();
				// Compares the number of distinct invoice ids that have a file or justification
				// against the number of distinct invoice numbers. For example, two part invoices
				// with a PDF on only one give 1 against 2, which is false. With no part rows both
				// counts are 0, so the result is true.
				var anotacoesNotasPdfPecasPreenchidas = pecas.Where(i => i.IdArquivoPdf != null || i.JustificativasPdf > 0).Select(i => i.IdNota).Distinct().Count() == numerosNotasPecas.Count;
				var anotacoesNotasPdfServicosPreenchidas = servicos.Where(i => i.IdArquivoPdf != null || i.JustificativasPdf > 0).Select(i => i.IdNota).Distinct().Count() == numerosNotasServicos.Count;
				var anotacoesNotasXmlPreenchidas = pecas.Where(i => i.IdArquivoXml != null || i.JustificativasXml > 0).Select(i => i.IdNota).Distinct().Count() == numerosNotasPecas.Count;
				// A side whose value is zero needs no PDF, and XML is checked only for parts.
				item.PossuiNFPdf = (item.ValorMateriais == 0M || anotacoesNotasPdfPecasPreenchidas) && (item.ValorServicos == 0M || anotacoesNotasPdfServicosPreenchidas);
				item.PossuiNFXml = item.ValorMateriais == 0M || anotacoesNotasXmlPreenchidas;
				// True if any row, of any stock type, has a file or a justification count above
				// zero.
				item.PossuiRSE = dados.Where(i => i.IdArquivoRse != null || i.JustificativasRse > 0).Select(i => i.IdNota).Distinct().Any();
				item.PossuiAutorizacao = dados.Where(i => i.IdArquivoAutorizacao != null || i.JustificativasAutorizacao > 0).Select(i => i.IdNota).Distinct().Any();
			}
		}

		/// <summary>
		/// Joins the TextoFormatado of each of the item's justifications into Observacoes with ";"
		/// between them, so two give "a;b". A justification whose motive is not recognised adds an
		/// empty text but still adds a separator.
		/// </summary>
		void carregaJustificativas (FilaDeFaturamentoDTO fila, IQueryable<Justificativa> queryJustificativas) {
			var justificativas = queryJustificativas.ToLookup(i => i.IdFaturavel);
			foreach (var item in fila.Itens) {
				if (!justificativas.Contains(item.Id)) continue;
				var anotacoes = justificativas[item.Id].ToList();
				foreach (var justificativa in anotacoes) {
					item.Observacoes = (item.Observacoes != null ? item.Observacoes + ";" : string.Empty) + justificativa.TextoFormatado;
				}
			}
		}

		/// <summary>
		/// Row shape for the supplier invoice item query. The Justificativas fields are counts, and
		/// a count above zero takes the place of a missing file.
		/// </summary>
		class ItemDeNota {
			public int IdFaturavel { get; set; }
			public int IdNota { get; set; }
			public int IdItemDeEstoque { get; set; }
			public string NumeroDaNota { get; set; }
			public decimal Valor { get; set; }
			public decimal ValorRetencoes { get; set; }
			public int? IdArquivoPdf { get; set; }
			public int? IdArquivoXml { get; set; }
			public int? IdArquivoRse { get; set; }
			public int? IdArquivoAutorizacao { get; set; }
			public int JustificativasPdf { get; set; }
			public int JustificativasXml { get; set; }
			public int JustificativasRse { get; set; }
			public int JustificativasAutorizacao { get; set; }
		}

		/// <summary>
		/// Justification row whose inputs can only be set. Callers can read it only through
		/// TextoFormatado.
		/// </summary>
		class Justificativa {
			public int IdFaturavel { get; set; }
			public int IdMotivo { private get; set; }
			public string NumeroDaNota { private get; set; }
			public string Texto { private get; set; }

			public string TextoFormatado {
				get {
					// Newlines become spaces so each justification stays on one line inside
					// Observacoes. Every text ends with a space, and a motive that matches none of
					// the three returns an empty string.
					if (IdMotivo == MotivoDeAnotacaoVO.JustificativaAusenciaNFPdf.Id) return "Pdf da NF " + NumeroDaNota + " ausente: " + Texto.Replace('\n', ' ') + " ";
					if (IdMotivo == MotivoDeAnotacaoVO.JustificativaAusenciaNFXml.Id) return "Xml da NF " + NumeroDaNota + " ausente: " + Texto.Replace('\n', ' ') + " ";
					if (IdMotivo == MotivoDeAnotacaoVO.JustificativaAusenciaRSE.Id) return "RSE ausente: " + Texto.Replace('\n', ' ') + " ";
					return string.Empty;
				}
			}
		}
	}
}

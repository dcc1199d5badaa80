/*
 * Builds a rural producer cash book for the companies and period in a filter by filling one
 * LCDPRDTO instance in stages. Consulta first selects the rural properties that the filtered
 * companies explore. It then runs a LINQ to SQL query over the entries view, which in group mode
 * also pulls entries tied to those properties. Group mode then scales amounts by each property's
 * participation percentage, before companies, zero supplier documents and monthly summaries are
 * filled in. The filter and the DTO are instance fields shared by every step, so the steps rely on
 * the order Consulta calls them in.
 */
using DataAccess.Context;
using DataAccess.DBView;
using Domain.ContabilidadeGerencial;
using Domain.Imobilizado;
using Domain.interfaces;
using Domain.Report;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;
using Constants.DataCarrier;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
	public class LCDPRReader : BasicReader
	{
        /// <summary>
        /// Each reader creates its own repository, which is used for both properties and companies.
        /// </summary>
        readonly IRepositorio repositorio = new Repositorio();
		/// <summary>
		/// Created once per reader; carregaImoveisExplorados appends to ImoveisRurais and never
		/// clears it.
		/// </summary>
		readonly LCDPRDTO livroCaixa = new LCDPRDTO
		{
			ImoveisRurais = new List<LCDPRDTO.ImovelRural>()
		};
		/// <summary>
		/// Assigned by Consulta and read by the query and every loader afterwards.
		/// </summary>
		private FiltroDoLCDPRDTO filtro;

		public LCDPRDTO Consulta(FiltroDoLCDPRDTO filtro)
		{
			this.filtro = filtro;

			// Properties must be loaded before the query, because the query reads
			// livroCaixa.IdsImoveisExplorados.
			carregaImoveisExplorados(recuperaImoveis());
			carregaLancamentos(recuperaLancamentos());

			// Scaling runs before the monthly summary, so the summary totals use the scaled
			// amounts.
			if (filtro.IsGrupo)
				calculaValoresPorParticipacao();

			var empresas = repositorio.Empresas.ListaEmpresasPermitidas(filtro.IdsEmpresas);

			repositorio.Associa(empresas);

			carregaEmpresas(empresas);
			ajustaCpfCnpjFornecedores();
			calculaResumoMensal();

			livroCaixa.CalculaSaldos();
			livroCaixa.Normaliza();

			return livroCaixa;
		}

		private IEnumerable<ImovelRuralBO> recuperaImoveis()
		{
			var imoveis = repositorio.ImoveisRurais.ListaImoveis();

			repositorio.Associa(imoveis);

			return imoveis;
		}

		private IQueryable<LCDPRDTO.Item> recuperaLancamentos()
		{
			// Because && binds tighter than ||, an entry matches if its company is in the filter,
			// or if group mode is on and its property is one of the explored ones. Each date bound
			// applies only when its flag is set, and both bounds are inclusive.
			var queryLancamentos = from lancamento in Db.GetTable<LancamentoLCDPRDBView>()
								   where (filtro.IdsEmpresas.Contains(lancamento.IdEmpresa) || filtro.IsGrupo && lancamento.IdImovelRural != null && livroCaixa.IdsImoveisExplorados.Contains(lancamento.IdImovelRural.Value))
										 && (!filtro.Periodo.ConsiderarDataInicial || lancamento.DataReferencia >= filtro.Periodo.DataInicial)
									     && (!filtro.Periodo.ConsiderarDataFinal || lancamento.DataReferencia <= filtro.Periodo.DataFinal)
								   group lancamento by new
								   {
									   // Rows that are equal in every one of these columns
									   // collapse into one item whose ValorEntrada and ValorSaida
									   // are the sums of the group.
									   lancamento.CnpjCpfDoClienteFornecedor,
									   lancamento.CodigoDaAgencia,
									   lancamento.CodigoDoBanco,
									   lancamento.CodigoDoTipoDeDocumento,
									   lancamento.DataReferencia,
									   lancamento.Historico,
									   lancamento.IdClienteFornecedor,
									   lancamento.IdContaCorrente,
									   lancamento.IdEmpresa,
									   lancamento.IdImovelRural,
									   lancamento.IdLancamento,
									   lancamento.IdMovimentacaoFinanceira,
									   lancamento.NomeDaEmpresa,
									   lancamento.NomeDoBanco,
									   lancamento.NomeDoClienteFornecedor,
									   lancamento.NumeroDocumento,
									   lancamento.NumeroDaContaCorrente,
									   lancamento.Origem,
									   lancamento.TipoLanc,
									   lancamento.TipoDeContaCorrente
								   } into grupo
								   orderby grupo.Key.DataReferencia, grupo.Key.IdLancamento
								   select new LCDPRDTO.Item
								   {
									   CnpjCpfDoClienteFornecedor = grupo.Key.CnpjCpfDoClienteFornecedor,
									   CodigoDaAgencia = grupo.Key.CodigoDaAgencia,
									   CodigoDoBanco = grupo.Key.CodigoDoBanco,
									   CodigoDoTipoDeDocumento = grupo.Key.CodigoDoTipoDeDocumento,
									   DataReferencia = grupo.Key.DataReferencia,
									   Historico = grupo.Key.Historico,
									   IdClienteFornecedor = grupo.Key.IdClienteFornecedor,
									   IdContaCorrente = grupo.Key.IdContaCorrente,
									   IdEmpresa = grupo.Key.IdEmpresa,
									   IdImovelRural = grupo.Key.IdImovelRural,
									   IdLancamento = grupo.Key.IdLancamento,
									   IdMovimentacaoFinanceira = grupo.Key.IdMovimentacaoFinanceira,
									   NomeDaEmpresa = grupo.Key.NomeDaEmpresa,
									   NomeDoBanco = grupo.Key.NomeDoBanco,
									   NomeDoClienteFornecedor = grupo.Key.NomeDoClienteFornecedor,
									   NumeroDocumento = grupo.Key.NumeroDocumento,
									   NumeroDaContaCorrente = grupo.Key.NumeroDaContaCorrente,
									   Origem = grupo.Key.Origem,
									   TipoLanc = grupo.Key.TipoLanc,
									   TipoDeConta = grupo.Key.TipoDeContaCorrente,
									   ValorEntrada = grupo.Sum(l => l.ValorEntrada),
									   ValorSaida = grupo.Sum(l => l.ValorSaida)
								   };
			// The query is deferred and only runs against the database when carregaLancamentos
			// calls ToList.
			return queryLancamentos;
		}

		private void calculaValoresPorParticipacao()
		{
			// ToDictionary throws if two loaded properties share an Id.
			var dicionarioDeImoveis = livroCaixa.ImoveisRurais.ToDictionary(i => i.Id);
			foreach (var item in livroCaixa.Itens)
			{
				// Items with no property, or whose property was not loaded, keep their full
				// amounts.
				if (!item.IdImovelRural.HasValue) continue;
				if (!dicionarioDeImoveis.ContainsKey(item.IdImovelRural.Value)) continue;

				var imovel = dicionarioDeImoveis[item.IdImovelRural.Value];

				// A zero percentage gives a factor of 1, so the amounts stay unscaled; any other
				// percentage is divided by 100.
				var percentagemDeUtilizacao = imovel.PercentagemDeParticipacao == 0 ? 1 : imovel.PercentagemDeParticipacao / 100;

				// Math.Round on decimal uses banker's rounding, so 0.125 becomes 0.12. Null
				// amounts stay null.
				item.ValorEntrada = item.ValorEntrada != null ? Math.Round(item.ValorEntrada.Value * percentagemDeUtilizacao, 2) : (decimal?) null;
				item.ValorSaida = item.ValorSaida != null ? Math.Round(item.ValorSaida.Value * percentagemDeUtilizacao, 2) : (decimal?) null;
			}
		}

		private void carregaLancamentos(IEnumerable<LCDPRDTO.Item> queryLancamentos)
		{
			livroCaixa.Itens = queryLancamentos.ToList();
		}

		private void carregaEmpresas(IEnumerable<EmpresaBO> empresas)
		{
			livroCaixa.Empresas = new List<LCDPRDTO.Empresa>();

			foreach (var e in empresas)
			{
				var empresaLivroCaixa = new LCDPRDTO.Empresa
				{
					CnpjCpf = e.CnpjCpf,
					CpfProdutorRural = e.CpfProdutorRural,
					Id = e.Id,
					RazaoSocial = e.RazaoSocial
				};
				// Email and phone are copied only when the company has a head-office address,
				// because they live on the address object.
				if (e.EnderecoDaSede != null)
				{
					empresaLivroCaixa.Endereco = new LCDPRDTO.EnderecoDeEmpresa
					{
						Bairro = e.EnderecoDaSede.Bairro,
						Cep = e.EnderecoDaSede.Cep,
						CodigoIbgeDoMunicipio = e.EnderecoDaSede.Municipio.CodigoIBGE,
						Complemento = e.EnderecoDaSede.Complemento,
						Email = e.Email,
						Logradouro = e.EnderecoDaSede.Logradouro,
						Numero = e.EnderecoDaSede.Numero,
						SiglaDoEstado = e.EnderecoDaSede.Municipio.Estado.Sigla,
						Telefone = e.Telefone
					};
				}
				livroCaixa.Empresas.Add(empresaLivroCaixa);
			}
		}

		private void carregaImoveisExplorados(IEnumerable<ImovelRuralBO> imoveis)
		{
			foreach (var i in imoveis)
			{
				// An exploration counts when it belongs to a filtered company. If the initial-date
				// flag is set, it must also start no later than the period's final date. If the
				// final-date flag is set, it must be open-ended or end on or after the period's
				// final date.
				var itensDeExploracoes = from e in i.Exploracoes
										 where filtro.IdsEmpresas.Contains(e.IdEmpresa)
											   && (!filtro.Periodo.ConsiderarDataInicial || e.DataInicial <= filtro.Periodo.DataFinal)
											   && (!filtro.Periodo.ConsiderarDataFinal || e.DataFinal == null || e.DataFinal >= filtro.Periodo.DataFinal)
										 select e;
				var exploracoes = itensDeExploracoes.ToList();
				var exploracao = exploracoes.FirstOrDefault();

				// Properties with no qualifying exploration are left out of the book.
				if (exploracao == null) continue;

				// The type code and company come from the first qualifying exploration, while the
				// participation is the sum over all of them. For example, explorations of 30 and
				// 20 give 50.
				var imovel = new LCDPRDTO.ImovelRural
				{
					Bairro = i.Bairro,
					Caepf = i.Caepf,
					Cep = i.Cep,
					CodigoDoTipoDeExploracao = exploracao.CodigoDoTipoDeExploracao,
					CodigoIbgeDoMunicipio = i.Municipio.CodigoIBGE,
					Complemento = i.Complemento,
					Endereco = i.Endereco,
					Id = i.Id,
					IdEmpresa = exploracao.IdEmpresa,
					IdMunicipio = i.IdMunicipio,
					NumeroDaInscricaoEstadual = i.InscricaoEstadual?.Numero,
					Nirf = i.Nirf,
					Nome = i.Nome,
					Numero = i.Numero,
					PercentagemDeParticipacao = exploracoes.Sum(e => e.PercentagemDeParticipacao),
					SiglaDoEstado = i.Municipio.Estado.Sigla,
					Contrapartes = new List<LCDPRDTO.ContraparteDeImovelRural>()
				};

				// Explorations by companies outside the filter become counterparts. A null
				// DataFinal makes the lifted < comparison false, so open-ended explorations are
				// kept.
				foreach (var e in i.Exploracoes)
				{
					if (filtro.IdsEmpresas.Contains(e.IdEmpresa)) continue;
					if (filtro.Periodo.ConsiderarDataInicial && e.DataInicial > filtro.Periodo.DataFinal) continue;
					if (filtro.Periodo.ConsiderarDataFinal && e.DataFinal < filtro.Periodo.DataFinal) continue;

					var contraparte = new LCDPRDTO.ContraparteDeImovelRural
					{
						CnpjCpfDaEmpresa = e.Empresa?.CnpjCpf,
						CodigoDoTipo = e.CodigoDoTipoDeExploracao - 1,
						Id = e.Id,
						IdEmpresa = e.IdEmpresa,
						IdImovel = e.IdImovel,
						Natureza = e.Empresa.IsFisica ? "FISICA" : "JURIDICA",
						Nome = e.Empresa.RazaoSocial,
						NomeDaEmpresa = e.Empresa?.RazaoSocial,
						PercentagemDeParticipacao = e.PercentagemDeParticipacao
					};

					imovel.Contrapartes.Add(contraparte);
				}

				// The property's stored counterparts are copied as they are and added after the
				// ones derived from explorations.
				foreach (var contraparteOriginal in i.Contrapartes)
				{
					var contraparte = new LCDPRDTO.ContraparteDeImovelRural
					{
						Cnpj = contraparteOriginal.Cnpj,
						CnpjCpfDaEmpresa = contraparteOriginal.Empresa?.CnpjCpf,
						CodigoDoTipo = contraparteOriginal.CodigoDoTipo,
						Cpf = contraparteOriginal.Cpf,
						Id = contraparteOriginal.Id,
						IdEmpresa = contraparteOriginal.IdEmpresa,
						IdImovel = contraparteOriginal.IdImovel,
						Natureza = contraparteOriginal.Natureza,
						Nome = contraparteOriginal.Nome,
						NomeDaEmpresa = contraparteOriginal.Empresa?.RazaoSocial,
						PercentagemDeParticipacao = contraparteOriginal.PercentagemDeParticipacao
					};

					imovel.Contrapartes.Add(contraparte);
				}

				livroCaixa.ImoveisRurais.Add(imovel);
			}
		}

		private void ajustaCpfCnpjFornecedores()
		{
			// Selects entries whose supplier document is all zeros, in either the 14-digit CNPJ
			// length or the 11-digit CPF length.
			var itens = livroCaixa.Itens.Where(i => i.CnpjCpfDoClienteFornecedor == "00000000000000" || i.CnpjCpfDoClienteFornecedor == "00000000000").ToList();

			if (!itens.Any()) return;

			foreach (var item in itens)
			{
				// The company is looked up once per matching item, and items whose company is not
				// found keep the zeros.
				var empresa = repositorio.Empresas.ConsultaEmpresa(item.IdEmpresa);
				if (empresa == null) continue;
				// Gives the company a repository before CnpjCpf is read, and keeps any repository
				// it already has.
				empresa.Repositorio = empresa.Repositorio ?? repositorio;
				// The replacement is the owning company's own document, passed through
				// RemoveNonNumericChars.
				item.CnpjCpfDoClienteFornecedor = empresa.CnpjCpf.RemoveNonNumericChars();
			}
		}


		private void calculaResumoMensal()
		{
			// Null amounts count as zero in these per-month totals.
			var resumos = livroCaixa.Itens.GroupBy(item => new
			{
				item.DataReferencia.Year,
				item.DataReferencia.Month
			}).Select(grupo => new LCDPRDTO.ResumoDeMes
			{
				Ano = grupo.Key.Year,
				Mes = grupo.Key.Month,
				ValorEntrada = grupo.Sum(i => i.ValorEntrada.GetValueOrDefault()),
				ValorSaida = grupo.Sum(i => i.ValorSaida.GetValueOrDefault())
			});

			var dictionaryResumoDoMes = resumos.ToDictionary(m => m.DataReferencia);
			livroCaixa.ResumosDosMeses = new List<LCDPRDTO.ResumoDeMes>();

			// With no items, ResumosDosMeses stays an empty list.
			if (!dictionaryResumoDoMes.Any()) return;

			var minDate = dictionaryResumoDoMes.Values.Min(m => m.DataReferencia);
			var maxDate = dictionaryResumoDoMes.Values.Max(m => m.DataReferencia);

			// Steps one month at a time from the earliest month to the latest, looking up each
			// stepped DataReferencia. Months with no entries get zero totals, so the list has no
			// gaps.
			for (var mes = minDate; mes <= maxDate; mes = mes.AddMonths(1))
			{
				var resumoMes = dictionaryResumoDoMes.ContainsKey(mes) ? dictionaryResumoDoMes[mes] : null;

				var i = new LCDPRDTO.ResumoDeMes
				{
					Ano = mes.Year,
					Mes = mes.Month,
					ValorEntrada = (resumoMes == null ? 0 : resumoMes.ValorEntrada),
					ValorSaida = (resumoMes == null ? 0 : resumoMes.ValorSaida)
				};

				livroCaixa.ResumosDosMeses.Add(i);
			}

			// Running balance that carries over from month to month. For example, January with 100
			// in and 30 out gives 70, an empty February stays at 70, and March with 50 out gives
			// 20.
			decimal saldoAcumulado = 0;
			foreach (var resumoMes in livroCaixa.ResumosDosMeses)
			{
				resumoMes.Saldo = saldoAcumulado + resumoMes.ValorEntrada - resumoMes.ValorSaida;
				saldoAcumulado = resumoMes.Saldo;
			}
		}
	}
}

/*
 * Maps financing contracts and their installment rows between database tables and business
 * objects, and lists contracts for a company and supplier. Reads go through three query properties
 * that project table rows into business objects or proxies. Filters that callers add compose into
 * one deferred query, which runs at FirstOrDefault or ToList. SalvaContrato writes the contract
 * header first and then reconciles its installments, inserting new ones, updating known ones and
 * deleting those no longer present. Inserts, updates and deletes are only queued on the shared
 * data context; no method here submits them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.Financeiro;
using DataTransfer.Proxy;
using System.Linq.Expressions;
using Domain.ContabilidadeGerencial;
using Infra.Web;
using Domain.entity;
using Domain;
using Constants.TipoRecurso;
using Constants.SistemaDeAmortizacao;
using Constants.FormaDeCobranca;
using Constants.FormaDeCobrancaJurosNaCarencia;
using Domain.interfaces;

namespace DataAccess.Repository {
	public class ContratoDeFinanciamentoRepository:RepositoryBase, IContratoDeFinanciamentoRepository {

		/// <summary>
		/// Each access builds a new deferred query that copies every contract column into a fresh
		/// business object; nothing runs until the query is enumerated.
		/// </summary>
		private IQueryable<ContratoDeFinanciamentoBO> QueryContratos {
			get {
				return from contrato in Db.GetTable<ContratoDeFinanciamentoEntity>()
						 select new ContratoDeFinanciamentoBO {
							Carencia = contrato.Carencia,
							DataDaContratacao = contrato.DataDaContratacao,
							DataDoPrimeiroVencimento = contrato.DataDoPrimeiroVencimento,
							DataDoPrimeiroVencimentoJuros = contrato.DataDoPrimeiroVencimentoJuros,
							FormaDeCobranca = contrato.FormaDeCobranca,
							FrequenciaAmortizacoes = contrato.FrequenciaAmortizacoes,
							FrequenciaPgtoJuros = contrato.FrequenciaPgtoJuros,
							Garantia = contrato.Garantia,
							Id = contrato.Id,
							IdCategoria = contrato.IdCategoria,
							IdContaCredito = contrato.IdContaCredito,
							IdContaDebitoCapital = contrato.IdContaDebitoCapital,
							IdContaDebitoProvisaoJuros = contrato.IdContaDebitoProvisaoJuros,
							IdEmpresa = contrato.IdEmpresa,
							IdFornecedor = contrato.IdFornecedor,
							IdImovelRural = contrato.IdImovelRural,
							IdMoeda = contrato.IdMoeda,
							IdUnidadeDeNegocio = contrato.IdUnidadeDeNegocio,
							NumeroDeParcelas = contrato.NumeroDeParcelas,
							NumeroDoContrato = contrato.NumeroDoContrato,
							Objeto = contrato.Objeto,
							PagaJurosNaCarencia = contrato.PagaJurosNaCarencia,
							SistemaDeAmortizacao = contrato.SistemaDeAmortizacao,
							TaxaAnualDeJuros = contrato.TaxaAnualDeJuros,
							TaxaDeCambioInicial = contrato.TaxaDeCambioInicial,
							TimeStamp = contrato.TimeStamp,
							TipoDeRecurso = contrato.TipoDeRecurso,
							ValorTomado = contrato.ValorTomado,
							ValorTotalDoInvestimento = contrato.ValorTotalDoInvestimento
						 };
			}
		}

		/// <summary>
		/// Not filtered by contract, so callers must add the IdContrato condition themselves, as
		/// ConsultaContrato does.
		/// </summary>
		private IQueryable<ContratoDeFinanciamentoBO.Parcela> QueryParcelas {
			get {
				return from parcela in Db.GetTable<ParcelaDeFinanciamentoEntity>()
						 select new ContratoDeFinanciamentoBO.Parcela {
							DataDeVencimento = parcela.DataDeVencimento,
							DiasTranscorridos = parcela.DiasTranscorridos,
							Id = parcela.Id,
							IdContrato = parcela.IdContrato,
							PercentagemDeJuros = parcela.PercentagemDeJuros,
							Sequencia = parcela.Sequencia,
							TimeStamp = parcela.TimeStamp,
							ValorDaAmortizacao = parcela.ValorDaAmortizacao,
							ValorDaPrestacao = parcela.ValorDaPrestacao,
							ValorDoSaldoDevedor = parcela.ValorDoSaldoDevedor,
							ValorDosJuros = parcela.ValorDosJuros,
							ValorDosJurosAPagar = parcela.ValorDosJurosAPagar
						 };
			}
		}

		/// <summary>
		/// Inner joins with the company and supplier tables, so a contract whose IdEmpresa or
		/// IdFornecedor has no matching row is left out of every listing built on this query.
		/// </summary>
		private IQueryable<ContratoDeFinanciamentoProxy> QueryContratosProxy {
			get {
				return (from contrato in Db.GetTable<ContratoDeFinanciamentoEntity> ( )
						  join empresa in Db.GetTable<EmpresaEntity> ( ) on contrato.IdEmpresa equals empresa.Id
						  join fornecedor in Db.GetTable<ClienteFornecedorEntity> ( ) on contrato.IdFornecedor equals fornecedor.Id
						  select new ContratoDeFinanciamentoProxy {
							  CnpjCpf = empresa.CnpjCpf,
							  DataDaContratacao = contrato.DataDaContratacao,
							  Id = contrato.Id,
							  IdEmpresa = contrato.IdEmpresa,
							  IdFornecedor = contrato.IdFornecedor,
							  IdMoeda = contrato.IdMoeda,
							  NomeDaEmpresa = empresa.RazaoSocial,
							  NomeDoFornecedor = fornecedor.Nome,
							  NumeroDoContrato = contrato.NumeroDoContrato
						  });
			}
		}

		/// <summary>
		/// Retorna o contrato com suas parcelas ordenadas pela sequência
		/// Retorna null se o contrato não existir
		/// </summary>
		public ContratoDeFinanciamentoBO ConsultaContrato(int idContrato) {
			// Reads the header only; installments come from a second query below.
			ContratoDeFinanciamentoBO contrato = QueryContratos.FirstOrDefault (c => c.Id == idContrato);
            if (contrato == null) {
                return null;
            }
			// Installments are sorted by Sequencia in the database before being handed over. For
			// example, stored sequences 3, 1, 2 reach AdicionaParcelas as 1, 2, 3.
			contrato.AdicionaParcelas(QueryParcelas.Where(p => p.IdContrato == contrato.Id).OrderBy(p => p.Sequencia).ToList());
            return contrato;
        }

        /// <summary>
        /// Retorna uma lista de contratos associados a empresa e ao fornecedor
        /// </summary>
        public List<ContratoDeFinanciamentoProxy> ListaContratosDaEmpresaEFornecedor(int idEmpresa, int idFornecedor) {
            // The company is loaded only to get its CnpjCpf.
            EmpresaBO empresa = new EmpresaRepository().ConsultaEmpresa(idEmpresa);
            var qr = QueryContratosProxy;
            // Matches by CnpjCpf rather than by IdEmpresa, so contracts of any company row sharing
            // the CnpjCpf of idEmpresa are listed too.
            qr = qr.Where(c => c.CnpjCpf == empresa.CnpjCpf);
            qr = qr.Where(c => c.IdFornecedor == idFornecedor);
            // Oldest contracting date comes first; the Where and OrderBy steps run as a single
            // query at ToList.
            qr = qr.OrderBy(c => c.DataDaContratacao);
            return qr.ToList();
        }

        /// <summary>
        /// Order matters: the header is handled first, then the installments, and both are queued
        /// on the same data context.
        /// </summary>
        public void SalvaContrato(ContratoDeFinanciamentoBO contrato) {
			salvaContrato(contrato);
			salvaParcelas (contrato);
		}

		private void salvaContrato(ContratoDeFinanciamentoBO contrato) {
			var tabela = Db.GetTable<ContratoDeFinanciamentoEntity> ( );
			// Id 0 marks a contract not yet stored; any other Id must already exist in the table,
			// or an exception is thrown.
			if (contrato.Id == 0) {
				var entity = new ContratoDeFinanciamentoEntity();
				tabela.InsertOnSubmit(entity);
				copy(entity);
				// The contract's EntityChanged handler is subscribed to the entity's
				// PropertyChanged, so property changes the entity raises later are reported back
				// to the business object.
				entity.PropertyChanged += contrato.EntityChanged;
			} else {
				ContratoDeFinanciamentoEntity entity = tabela.Cast<ContratoDeFinanciamentoEntity>().Where(t => t.Id == contrato.Id).FirstOrDefault();
				if (entity == null) {
					throw new Exception("Contrato " + contrato.Id + " não encontrado!");
				}
				copy(entity);
				entity.PropertyChanged += contrato.EntityChanged;
			}

			// Local function that captures contrato and copies every header field onto the given
			// entity, including Id, which stays 0 for a new contract.
			void copy(ContratoDeFinanciamentoEntity entity) {
				Copia(contrato.TimeStamp, entity.TimeStamp);
				entity.Carencia = contrato.Carencia;
				entity.DataDaContratacao = contrato.DataDaContratacao;
				entity.DataDoPrimeiroVencimento = contrato.DataDoPrimeiroVencimento;
				entity.DataDoPrimeiroVencimentoJuros = contrato.DataDoPrimeiroVencimentoJuros;
				entity.FormaDeCobranca = contrato.FormaDeCobranca;
				entity.FrequenciaAmortizacoes = contrato.FrequenciaAmortizacoes;
				entity.FrequenciaPgtoJuros = contrato.FrequenciaPgtoJuros;
				entity.Garantia = contrato.Garantia;
				entity.Id = contrato.Id;
				entity.IdCategoria = contrato.IdCategoria;
				entity.IdContaCredito = contrato.IdContaCredito;
				entity.IdContaDebitoCapital = contrato.IdContaDebitoCapital;
				entity.IdContaDebitoProvisaoJuros = contrato.IdContaDebitoProvisaoJuros;
				entity.IdEmpresa = contrato.IdEmpresa;
				entity.IdFornecedor = contrato.IdFornecedor;
				entity.IdImovelRural = contrato.IdImovelRural;
				entity.IdMoeda = contrato.IdMoeda;
				entity.IdUnidadeDeNegocio = contrato.IdUnidadeDeNegocio;
				entity.NumeroDeParcelas = contrato.NumeroDeParcelas;
				entity.NumeroDoContrato = contrato.NumeroDoContrato;
				entity.Objeto = contrato.Objeto;
				entity.PagaJurosNaCarencia = contrato.PagaJurosNaCarencia;
				entity.SistemaDeAmortizacao = contrato.SistemaDeAmortizacao;
				entity.TaxaAnualDeJuros = contrato.TaxaAnualDeJuros;
				entity.TaxaDeCambioInicial = contrato.TaxaDeCambioInicial;
				entity.TipoDeRecurso = contrato.TipoDeRecurso;
				entity.ValorTomado = contrato.ValorTomado;
				entity.ValorTomado = contrato.ValorTomado;
				entity.ValorTotalDoInvestimento = contrato.ValorTotalDoInvestimento;
			}
		}

		private void salvaParcelas(ContratoDeFinanciamentoBO contrato) {
			var tabela = Db.GetTable<ParcelaDeFinanciamentoEntity> ( );
			// For a stored contract, its current installments are loaded and keyed by Id. For a
			// new contract (Id 0) the dictionary starts empty, so any installment with a nonzero
			// Id will throw below.
			Dictionary<int, ParcelaDeFinanciamentoEntity> dicAntigas = contrato.Id > 0 ? tabela.Where(p => p.IdContrato == contrato.Id).ToDictionary(p => p.Id) : new Dictionary<int, ParcelaDeFinanciamentoEntity>();
			foreach (var Parcela in contrato.Parcelas) {
				// Id 0 means a new installment. Only these also get the reverse subscription, with
				// the entity's BOChanged listening to the installment's PropertyChanged.
				if (Parcela.Id == 0) {
					var entity = new ParcelaDeFinanciamentoEntity();
					copy(Parcela, entity);
					entity.PropertyChanged += Parcela.EntityChanged;
					Parcela.PropertyChanged += entity.BOChanged;
					tabela.InsertOnSubmit(entity);
				} else {
					// The lookup covers only installments of this contract, so an Id that belongs
					// to another contract is reported as not found.
					ParcelaDeFinanciamentoEntity entity = dicAntigas.ContainsKey(Parcela.Id) ? dicAntigas[Parcela.Id] : null;
					if (entity == null) {
						// The message uses Sequencia, not Id. A duplicate Id in the list also
						// fails here on its second occurrence, because the first occurrence
						// already removed it from the dictionary.
						throw new Exception("Parcela " + Parcela.Sequencia + " não encontrada!");
					}
					// Removing each matched entry leaves only installments that are stored but
					// absent from the business object.
					dicAntigas.Remove(entity.Id);
					copy(Parcela, entity);
					entity.PropertyChanged += Parcela.EntityChanged;
				}
			}
			// Those leftovers are deleted. For example, stored Ids 5, 6 and 7 with a business
			// object holding 5, 7 and one new installment give updates to 5 and 7, one insert, and
			// deletion of 6.
			tabela.DeleteAllOnSubmit(dicAntigas.Values);

			// Copies every installment field except Id, so an existing entity keeps its key.
			void copy(ContratoDeFinanciamentoBO.Parcela bo, ParcelaDeFinanciamentoEntity entity) {
				Copia(bo.TimeStamp, entity.TimeStamp);
				entity.DataDeVencimento = bo.DataDeVencimento;
				entity.DiasTranscorridos = bo.DiasTranscorridos;
				entity.IdContrato = bo.IdContrato;
				entity.PercentagemDeJuros = bo.PercentagemDeJuros;
				entity.Sequencia = bo.Sequencia;
				entity.ValorDaAmortizacao = bo.ValorDaAmortizacao;
				entity.ValorDaPrestacao = bo.ValorDaPrestacao;
				entity.ValorDoSaldoDevedor = bo.ValorDoSaldoDevedor;
				entity.ValorDosJuros = bo.ValorDosJuros;
				entity.ValorDosJurosAPagar = bo.ValorDosJurosAPagar;
			}

		}

		/// <summary>
		/// Queues only the contract row for deletion; this method does not touch the contract's
		/// installment rows.
		/// </summary>
		public void ExcluiContrato(int idContrato) {
            var tabela = Db.GetTable<ContratoDeFinanciamentoEntity> ( );
            var entity = tabela.Cast<ContratoDeFinanciamentoEntity>().Where(c => c.Id == idContrato).FirstOrDefault();
            if (entity == null) {
                // An unknown Id throws instead of being ignored.
                throw new Exception("Contrato não encontrado!");
            }
            tabela.DeleteOnSubmit(entity);
		}
	}
}

/*
 * Reads and stages changes to accounts receivable through a LINQ to SQL context (Db), and exposes
 * their accounting entries read from a database view. The listing methods filter
 * QueryContasAReceber by origin, ids, invoice, currency or bank return file. CarregaPool can
 * preload a set of accounts so that Consulta by id is answered from memory. Salva and the Exclui
 * overloads only queue inserts, updates and deletes on the context, which reach the database when
 * its changes are submitted.
 */
using Constants.VO;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain;
using Domain.Financeiro;
using Domain.entity;
using Domain.interfaces;
using Infra;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Linq;

namespace DataAccess.Repository
{
	public partial class ContaAReceberRepository : RepositoryBase, IContaAReceberRepository
	{
		/// <summary>
		/// Accounts keyed by Id, filled by CarregaPool; while non-null, Consulta(Int32) reads only
		/// from it.
		/// </summary>
		private Dictionary<Int32, ContaAReceberBO> pool;

		/// <summary>
		/// Stays an IQueryable, so filters added by callers such as ListaPartidasContabeis are
		/// composed into the same database query over the view.
		/// </summary>
		public IQueryable<PartidaContabilDeContaAReceberDTO> QueryPartidasContabeis
		{
			get
			{
                return from partida in Db.GetTable<PartidaContabilDeContaAReceberDBView>()
                       select new PartidaContabilDeContaAReceberDTO
                       {
                           IdCentroDeCusto = partida.IdCentroDeCusto,
                           IdClienteFornecedor = partida.IdClienteFornecedor,
                           IdContaAReceber = partida.IdContaAReceber,
                           IdContaContabil = partida.IdContaContabil,
                           IdImovelRural = partida.IdImovelRural,
                           IdLancamento = partida.IdLancamento,
                           IdPartida = partida.IdPartida,
                           IdUnidadeDeNegocio = partida.IdUnidadeDeNegocio,
                           Natureza = partida.Natureza,
                           Valor = partida.Valor
                       };
            }
		}

		/// <summary>
		/// Replaces any previous pool with the accounts found for the given ids; ids with no
		/// account simply have no key.
		/// </summary>
		public void CarregaPool(IEnumerable<Int32> idsContasAReceber)
		{
			var contasAReceber = from contaAReceber in QueryContasAReceber
								 where idsContasAReceber.Contains(contaAReceber.Id)
								 select contaAReceber;

			pool = contasAReceber.ToDictionary(c => c.Id);
		}

		/// <summary>
		/// Unlike Consulta(String, Int32), this returns every account with the given origin and
		/// origin id, not just the first.
		/// </summary>
		public List<ContaAReceberBO> Lista(String origem, Int32 idOrigem)
		{
			return (from c in QueryContasAReceber
					where c.Origem == origem && c.IdOrigem == idOrigem
					select c).ToList();
		}

		public List<ContaAReceberBO> Lista(IEnumerable<Int32> idsContasAReceber)
		{
			return (from c in QueryContasAReceber
					where idsContasAReceber.Contains(c.Id)
					select c).ToList();
		}

		/// <summary>
		/// Matches each account to its foreign-currency document row by the literal type "Conta a
		/// Receber" plus the account id, and keeps accounts in the given currency whose exchange
		/// situation is open.
		/// </summary>
		public List<ContaAReceberBO> ListaContasAReceberComCambioEmAberto(Int32 idMoeda)
		{
			var query = from contaAReceber in QueryContasAReceber
						join documento in Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>()
						on new { TipoDeDocumento = "Conta a Receber",
								 IdDocumento = contaAReceber.Id
							   }
						equals new { documento.TipoDeDocumento,
									 documento.IdDocumento
								   }
						where
							contaAReceber.IdMoeda == idMoeda &&
							documento.IdSituacaoDoCambio == SituacaoDeCambioVO.EmAberto.Id
						select contaAReceber;

			return query.ToList();
		}

		/// <summary>
		/// Both bounds are inclusive: with 10 and 20, accounts with IdOrigem 10, 15 and 20 are
		/// returned. Accounts with no business unit or no origin id are excluded.
		/// </summary>
		public List<ContaAReceberBO> ListaContasAReceberPorOrigem(Int32 idUnidadeDeNegocio,
																  String origem,
																  Int32 menorIdOrigem,
																  Int32 maiorIdOrigem)
		{
			var query = from contaAReceber in QueryContasAReceber
						where contaAReceber.IdUnidadeDeNegocio != null && 
							  contaAReceber.IdUnidadeDeNegocio == idUnidadeDeNegocio &&
							  contaAReceber.Origem == origem && 
							  contaAReceber.IdOrigem != null && 
							  contaAReceber.IdOrigem >= menorIdOrigem && 
							  contaAReceber.IdOrigem <= maiorIdOrigem
						select contaAReceber;

			return query.ToList();
		}

		public List<ContaAReceberBO> ListaContasAReceberDeFaturas(IEnumerable<Int32> idsFaturas)
		{
			// An empty id set returns a new empty list without querying the database.
			if (!idsFaturas.Any())
				return new List<ContaAReceberBO>();
			
			// Accounts without an invoice are excluded, and results come ordered by due date.
			var query = from conta in QueryContasAReceber
						where
							conta.IdFatura != null &&
							idsFaturas.Contains(conta.IdFatura.Value)
							orderby
							conta.DataVencimento
						select conta;

			return query.ToList();
		}

		public List<ContaAReceberBO> ListaContasAReceber(ArquivoDeRetornoDeCobrancaDTO arquivo)
		{
			// Each return file detail is matched to a bank slip by the file's checking account and
			// the detail's NossoNumero, then to the slip's account.
			var contasAReceber = from detalhe in arquivo.Detalhes.AsQueryable()
								 join boleto in Db.GetTable<BoletoBancarioEntity>()
								 on new { arquivo.IdContaCorrente, detalhe.NossoNumero }
							 equals new { boleto.IdContaCorrente, boleto.NossoNumero }
								 join contaAReceber in QueryContasAReceber
								 on boleto.IdContaAReceber
							 equals contaAReceber.Id
								 select contaAReceber;

            // Several details or slips can lead to the same account; grouping by Id and taking the
            // first keeps one copy each. If two details both reach account 7, account 7 appears
            // once.
            var lookup = contasAReceber.ToLookup(c => c.Id);

			return lookup.Select(c => c.First()).ToList();
		}

		public List<PartidaContabilDeContaAReceberDTO> ListaPartidasContabeis(IEnumerable<Int32> idsContasAReceber)
		{
			return (from p in QueryPartidasContabeis
					where idsContasAReceber.Contains(p.IdContaAReceber)
					select p).ToList();
		}

		public ContaAReceberBO Consulta(Int32 idContaAReceber)
		{
			// With a pool loaded, an id outside it returns null even when the account exists in
			// the database.
			if (pool != null)
				return pool.ContainsKey(idContaAReceber) ? pool[idContaAReceber] : null;

			var query = from contaAReceber in QueryContasAReceber
						where contaAReceber.Id == idContaAReceber
						select contaAReceber;

			return query.FirstOrDefault();
		}

		public ContaAReceberBO Consulta(String origem, Int32 idOrigem)
		{
			// The two Where calls combine as AND; the first match or null is returned.
			var query = QueryContasAReceber;
			query = query.Where(c => c.Origem == origem);
			query = query.Where(c => c.IdOrigem == idOrigem);

			return query.FirstOrDefault();
		}

		public void Salva(ContaAReceberBO contaAReceber)
		{
			// Id 0 marks a new account: a fresh entity is filled and queued for insert.
			if (contaAReceber.Id == 0)
			{
				var entity = new ContaAReceber();

				adapta(contaAReceber, entity);

				Db.GetTable<ContaAReceber>().InsertOnSubmit(entity);
			}
			else
			{
				// Existing accounts are loaded and overwritten in place, so the context records
				// the update; an unknown id throws.
				var entity = (from c in Db.GetTable<ContaAReceber>().Cast<ContaAReceber>()
							  where c.Id == contaAReceber.Id
							  select c).FirstOrDefault();

				if (entity == null)
					throw new Exception("Conta a receber não encontrada!");

				adapta(contaAReceber, entity);
			}
		}

		public void Salva(IEnumerable<ContaAReceberBO> contasAReceber)
		{
			// Each account goes through Salva, so new and existing ones can be mixed in one call.
			foreach (var contaAReceber in contasAReceber)
			{
				Salva(contaAReceber);
			}
		}

		public void Exclui(Int32 idContaAReceber)
		{
			// A missing id is ignored rather than raising an error.
			var entity = (from c in Db.GetTable<ContaAReceber>().Cast<ContaAReceber>()
						  where c.Id == idContaAReceber
						  select c).FirstOrDefault();

			if (entity != null)
				Db.GetTable<ContaAReceber>().DeleteOnSubmit(entity);
		}

		public void Exclui(IEnumerable<ContaAReceberBO> contasAReceber)
		{
			// Ids are copied into a list first, so the query filters by a concrete set of values.
			var ids = contasAReceber.Select(c => c.Id).ToList();

			var entities = (from c in Db.GetTable<ContaAReceber>().Cast<ContaAReceber>()
							where ids.Contains(c.Id)
							select c).ToList();

			// Nothing is queued when no matching rows were found.
			if (entities.Any())
				Db.GetTable<ContaAReceber>().DeleteAllOnSubmit(entities);
		}

		public void Exclui(IEnumerable<Int32> idsContasAReceber) 
		{
			// Same as the overload above, but takes the ids directly.
			var entities = (from c in Db.GetTable<ContaAReceber>().Cast<ContaAReceber>()
							where idsContasAReceber.Contains(c.Id)
							select c).ToList();

			if (entities.Any()) 
				Db.GetTable<ContaAReceber>().DeleteAllOnSubmit(entities);
		}

		/// <summary>
		/// Copies every persisted field, Id included, from the business object onto the entity.
		/// </summary>
		private void adapta(ContaAReceberBO bo, ContaAReceber entity)
		{
			entity.CodigoDoTipoDeDocumento = bo.CodigoDoTipoDeDocumento;
			entity.DataEmissao = bo.DataEmissao;
			entity.DataFluxoDeCaixa = bo.DataFluxoDeCaixa;
			entity.DataLiquidacao = bo.DataLiquidacao;
			entity.DataRecebimento = bo.DataRecebimento;
			entity.DataVencimento = bo.DataVencimento;
			entity.DiasProtesto = bo.DiasProtesto;
			entity.Id = bo.Id;
			entity.IdAnoAgricola = bo.IdAnoAgricola;
			entity.IdCliente = bo.IdCliente;
			entity.IdContaCorrente = bo.IdContaCorrente;
			entity.IdEmpresa = bo.IdEmpresa;
			entity.IdFatura = bo.IdFatura;
			entity.IdMoeda = bo.IdMoeda;
			entity.IdMovimentacaoFinanceira = bo.IdMovimentacaoFinanceira;
			entity.IdOrigem = bo.IdOrigem;
			entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;
			entity.IsProtestar = bo.IsProtestar;
			entity.NfEntrada = bo.NfEntrada;
			entity.NumeroDaDotacao = bo.NumeroDaDotacao;
			entity.NumeroDaLiquidacao = bo.NumeroDaLiquidacao;
			entity.NumeroDocumento = bo.NumeroDocumento;
			entity.NumeroParcela = bo.NumeroParcela;
			entity.Observacoes = bo.Observacoes;
			entity.Origem = bo.Origem;
			entity.Tipo = bo.Tipo;
			entity.ValorDaMultaAReceber = bo.ValorDaMultaAReceber;
			entity.ValorDaVariacaoCambial = bo.ValorDaVariacaoCambial;
			entity.ValorDeOutrosAcrescimosAReceber = bo.ValorDeOutrosAcrescimosAReceber;
			entity.ValorDosDescontosAAplicar = bo.ValorDosDescontosAAplicar;
			entity.ValorDosJurosAReceber = bo.ValorDosJurosAReceber;
			entity.ValorPrincipal = bo.ValorPrincipal;

			((INotifyPropertyChanged)entity).PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);

			// Passes the business object's TimeStamp and the entity's TimeStamp to Copia as the
			// final step.
			Copia(bo.TimeStamp, entity.TimeStamp);
		}
	}
}

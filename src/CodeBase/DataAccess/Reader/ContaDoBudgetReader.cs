/*
 * Reads budget accounts, either one account with its parent's name or the whole account tree.
 * ConsultaHierarquia loads every account in one query, and criaHierarquia nests the accounts in
 * memory by IdContaMae. Each level of the tree is ordered by Ordem. The two query properties
 * project the same table into the two DTO shapes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Extension;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace DataAccess.Reader {
	public class ContaDoBudgetReader : BasicReader {
		/// <summary>
		/// Projects every account with no filter and no join. Parent links stay as ids, to be
		/// resolved in memory.
		/// </summary>
		private IQueryable<HierarquiaDeContasDoBudgetDTO.Conta> QueryHierarquia {
			get {
				IQueryable<HierarquiaDeContasDoBudgetDTO.Conta> query =
					from conta in Db.GetTable<ContaDoBudgetEntity>()
					select new HierarquiaDeContasDoBudgetDTO.Conta {
						Grau = conta.Grau,
						Id = conta.Id,
						IdContaMae = conta.IdContaMae,
						Natureza = conta.Natureza,
						Nome = conta.Nome,
						Ordem = conta.Ordem
					};
				return query;
			}
		}

		/// <summary>
		/// Left outer self-join on the parent id, cast to int? to match the nullable IdContaMae.
		/// Root accounts therefore still appear, with NomeDaContaMae null.
		/// </summary>
		private IQueryable<ContaDoBudgetDTO> QueryContasDTO {
			get {
				IQueryable<ContaDoBudgetDTO> query =
					from conta in Db.GetTable<ContaDoBudgetEntity>()
					join contaMae in Db.GetTable<ContaDoBudgetEntity>() on conta.IdContaMae equals
						(int?)contaMae.Id into contasMae
					from contaMae in contasMae.DefaultIfEmpty()
					select new ContaDoBudgetDTO {
						Grau = conta.Grau,
						Id = conta.Id,
						IdContaMae = conta.IdContaMae,
						Natureza = conta.Natureza,
						Nome = conta.Nome,
						NomeDaContaMae = contaMae == null ? null : contaMae.Nome,
						Ordem = conta.Ordem,
						TimeStamp = conta.TimeStamp
					};
				return query;
			}
		}

		/// <summary>
		/// Sorting by Grau and Id only fixes the load order. The order of siblings comes from Ordem
		/// in criaHierarquia.
		/// </summary>
		public HierarquiaDeContasDoBudgetDTO ConsultaHierarquia() {
			IOrderedQueryable<HierarquiaDeContasDoBudgetDTO.Conta> queryContas =
				from c in QueryHierarquia
				orderby c.Grau, c.Id
				select c;

			HierarquiaDeContasDoBudgetDTO hierarquia = criaHierarquia(queryContas);
			return hierarquia;
		}

		/// <summary>
		/// Returns null when no account has this id.
		/// </summary>
		public ContaDoBudgetDTO ConsultaConta(int id) {
			ContaDoBudgetDTO conta =
				QueryContasDTO.FirstOrDefault(c => c.Id == id);
			return conta;
		}

		/// <summary>
		/// Fills at most four levels: roots, their children, grandchildren and great-grandchildren.
		/// Deeper accounts, and accounts whose parent cannot be reached from a root, are not
		/// placed. Fourth-level accounts keep the Contas value the DTO gives them.
		/// </summary>
		private HierarquiaDeContasDoBudgetDTO criaHierarquia(
			IQueryable<HierarquiaDeContasDoBudgetDTO.Conta> queryContas
		) {
			HierarquiaDeContasDoBudgetDTO hierarquia = new HierarquiaDeContasDoBudgetDTO();

			List<HierarquiaDeContasDoBudgetDTO.Conta> contas = queryContas.ToList();
			hierarquia.Contas = contas
				.Where(c => !c.IdContaMae.HasValue)
				.OrderBy(c => c.Ordem)
				.ToList();

			// Groups the non-root accounts by parent id so that each level can get its children
			// without another query.
			ILookup<int, HierarquiaDeContasDoBudgetDTO.Conta> lookup = contas
				.Where(c => c.IdContaMae.HasValue)
				.ToLookup(c => c.IdContaMae.Value);

			foreach (HierarquiaDeContasDoBudgetDTO.Conta conta in hierarquia.Contas) {
				ordenaSubcontas(conta, lookup);

				foreach (HierarquiaDeContasDoBudgetDTO.Conta subconta in conta.Contas) {
					ordenaSubcontas(subconta, lookup);

					foreach (HierarquiaDeContasDoBudgetDTO.Conta subsubconta in subconta.Contas) {
						if (!lookup.Contains(subsubconta.Id)) {
							subsubconta.Contas = new List<HierarquiaDeContasDoBudgetDTO.Conta>();
							continue;
						}

						// For example, a parent with children whose Ordem values are 2 and 1 gets
						// the list in the order 1, 2.
						subsubconta.Contas = lookup[subsubconta.Id].OrderBy(c => c.Ordem).ToList();
					}
				}
			}

			return hierarquia;

			// Shared by the first two levels. An account with no children gets an empty list
			// instead of keeping its previous value.
			void ordenaSubcontas(
				HierarquiaDeContasDoBudgetDTO.Conta conta,
				ILookup<int, HierarquiaDeContasDoBudgetDTO.Conta> subcontasPorMae
			) {
				if (!subcontasPorMae.Contains(conta.Id)) {
					conta.Contas = new List<HierarquiaDeContasDoBudgetDTO.Conta>();
				}
				else {
					conta.Contas = subcontasPorMae[conta.Id].OrderBy(c => c.Ordem).ToList();
				}
			}
		}
	}
}

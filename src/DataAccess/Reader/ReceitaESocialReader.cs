/*
 * Projects eSocial revenue records into DTOs together with their debit ledger account. Lookups run
 * by id or by code, and each returns the first match or null.
 */
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader
{
	public class ReceitaESocialReader : BasicReader
	{
		private IQueryable<ReceitaESocialDTO> QueryReceitas
		{
			get
			{
				// The left join keeps revenues that have no matching debit account. For those,
				// ContaDebito is null rather than an empty object.
				return from receita in Db.GetTable<ReceitaESocialEntity>()
					   join conta in Db.GetTable<ContaContabilEntity>() on receita.IdContaDebito equals conta.Id into contas
					   from conta in contas.DefaultIfEmpty()
					   select new ReceitaESocialDTO
					   {
						   Codigo = receita.Codigo,
						   Descricao = receita.Descricao,
						   Id = receita.Id,
						   IdContaDebito = receita.IdContaDebito,
						   TimeStamp = receita.TimeStamp,
						   ContaDebito = conta == null ? null :
							new ReceitaESocialDTO.ContaContabil
							{
								Classificacao = conta.Classificacao,
								CodigoReduzido = conta.CodigoReduzido,
								Id = conta.Id,
								Nome = conta.Nome,
							},
					   };
			}
			
		}

		/// <summary>
		/// Returns null when no revenue has this id.
		/// </summary>
		public ReceitaESocialDTO ConsultaReceita(int idReceita)
		{
			return QueryReceitas.FirstOrDefault(r => r.Id == idReceita);
		}

		/// <summary>
		/// Returns the first revenue whose code matches exactly, or null if none does.
		/// </summary>
		public ReceitaESocialDTO ConsultaReceitaPeloCodigo(string codigo)
		{
			return QueryReceitas.FirstOrDefault(r => r.Codigo == codigo);
		}
	}
}

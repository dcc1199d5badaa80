/*
 * Reads e-mail account settings from the database table into transfer objects. The shared query
 * maps each column to the DTO and stays deferred until it is consumed, so the list and
 * single-account lookups each run their own database query.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DTO = DataTransfer.DTO.ContaDeEmailDTO;

namespace DataAccess.Reader
{
	public class ContaDeEmailReader : BasicReader
	{
		/// <summary>
		/// Each read builds a new deferred query, so callers can add filters or ordering that run
		/// in the database.
		/// </summary>
		public IQueryable<DTO> QueryContas
		{
			get
			{
				var query = Db.GetTable<ContaDeEmailEntity>().Select(conta => new DTO
				{
					Id = conta.Id,
					Descricao = conta.Descricao,
					Dominio = conta.Dominio,
					EmailParaResposta = conta.EmailParaResposta,
					IsSslHabilitado = conta.IsSslHabilitado,
					Porta = conta.Porta,
					Senha = conta.Senha,
					ServidorSMTP = conta.ServidorSMTP,
					Token = conta.Token,
					TimeStamp = conta.TimeStamp,
					Usuario = conta.Usuario
				});

				return query;
			}
		}

		public List<DTO> ListaContas()
		{
			return QueryContas.OrderBy(c => c.Id).ToList();
		}

		/// <summary>
		/// Returns the first account whose Id matches, or the type's default when none does.
		/// </summary>
		public DTO ConsultaConta(int idConta)
		{
			return QueryContas.FirstOrDefault(c => c.Id == idConta);
		}
	}
}

/*
 * Resolves the id of the parameterized customer-advances ledger account through the reader's own
 * repository. It caches the id after the first lookup and throws when no account is configured for
 * the parameter.
 */
using System;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Enum;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.Enum;

namespace DataAccess.Reader
{
	public class AdiantamentosDeClientesParaBaixaReader:BasicReader
	{
		private readonly Repositorio repositorio = new Repositorio();
		private int? idContaContabilDeAdiantamentos;

		private int IdContaContabilDeAdiantamentos
		{
			get
			{
				// A null field means no lookup has succeeded yet, so a lookup that throws is tried
				// again on the next access.
				if (idContaContabilDeAdiantamentos != null)
					return idContaContabilDeAdiantamentos.Value;

				var conta = repositorio.ContasContabeis.ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES");
				if (conta == null)
					throw new Exception("Conta contábil de adiantamentos não encontrada!");

				idContaContabilDeAdiantamentos = conta.Id;
				return idContaContabilDeAdiantamentos.Value;
			}
		}
	}
}

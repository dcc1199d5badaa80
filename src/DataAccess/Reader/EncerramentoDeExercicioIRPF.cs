/*
 * Declares a reader deriving from BasicReader that holds only a private Repositorio instance.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader
{
	public class EncerramentoDeExercicioIRPFReader : BasicReader
	{
		private readonly Repositorio repositorio = new Repositorio();
	}
}

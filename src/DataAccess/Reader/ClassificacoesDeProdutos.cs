/*
 * Exposes three ways to fill one report instance that the reader owns: by filter, or by culture id
 * for unlinked items or unlinked expedition items. Each method replaces Itens with the rows from
 * its helper query, calls Normaliza and returns that same object.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;
using DataTransfer.DataBase;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader
{
	public partial class ClassificacoesDeProdutosReader : BasicReader
	{
		private readonly Repositorio repositorio = new Repositorio();

		readonly ClassificacoesDeProdutosDTO relatorio = new ClassificacoesDeProdutosDTO
		{
			Itens = new List<ClassificacoesDeProdutosDTO.Item>()
		};

		public ClassificacoesDeProdutosDTO ListaClassificacoes(FiltroDeClassificacoesDeProdutosDTO filtro)
		{
			relatorio.Itens = recuperaItens(filtro).ToList();
			relatorio.Normaliza();
			return relatorio;
		}
		/// <summary>
		/// Like the other methods, this overwrites the Itens that earlier calls on this reader
		/// returned.
		/// </summary>
		public ClassificacoesDeProdutosDTO ListaClassificacoesSemVinculo(int idCultura)
		{
			relatorio.Itens = recuperaItensSemVinculo(idCultura).ToList();
			relatorio.Normaliza();
			return relatorio;
		}
		public ClassificacoesDeProdutosDTO ListaClassificacoesDeExpedicaoSemVinculo(int idCultura)
		{
			relatorio.Itens = recuperaItensDeExpedicaoSemVinculo(idCultura).ToList();
			relatorio.Normaliza();
			return relatorio;
		}
	}
}

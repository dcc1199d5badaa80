/*
 * Builds the permission tree for one permission version. It uses the requested version, or the one
 * with the highest Id when none is given, then loads the profiles and that version's permission
 * rows. Each interface element becomes a node whose children follow its child elements, and each
 * leaf element gets one entry per profile saying whether a row exists for that pair. Results build
 * up in the arvoreDePermissoes field, so each instance should serve a single Consulta call,
 * because the Permissoes list is only ever appended to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
	public class PermissoesPorFuncionalidadeReader : BasicReader
	{
		public PermissoesPorFuncionalidadeDTO Consulta(int? idVersao)
		{
			// A null idVersao picks the version with the largest Id. An Id with no match, or an
			// empty table, gives null and the exception below.
			arvoreDePermissoes.Versao = !idVersao.HasValue
				? QueryVersoes.OrderByDescending(v => v.Id).FirstOrDefault()
				: QueryVersoes.FirstOrDefault(v => v.Id == idVersao.Value);

			if (arvoreDePermissoes.Versao == null)
				throw new Exception("Versão não encontrada!");

			List<ElementoDeInterfaceDTO> elementosDeInterface = new ElementoDeInterfaceRepository().ListaElementosDisponiveis();
			ArvoreDeElementosDeInterfaceDTO arvoreDeElementos = new ArvoreDeElementosDeInterfaceDTO(elementosDeInterface);
			
			List<PerfilDTO> perfis = new PerfilReader().ListaPerfis();
			// The filter stays on the IQueryable, so no rows are fetched until carregaPermissoes
			// builds the lookup.
			IQueryable<Permissao> permissoes = QueryPermissoes.Where(p => p.IdVersao == arvoreDePermissoes.Versao.Id);
				
			// carregaPerfis must run first, because leaf nodes in montaPermissoes iterate
			// arvoreDePermissoes.Perfis.
			carregaPerfis(perfis);
			carregaPermissoes(arvoreDeElementos, permissoes);

			return arvoreDePermissoes;
		}

		private void carregaPerfis(IEnumerable<PerfilDTO> perfis)
		{
			var lstPerfis = perfis.Select(perfil => new PermissoesPorFuncionalidadeDTO.Perfil { Id = perfil.Id, Nome = perfil.Nome });
			// Keyed by Id for use by montaPermissoes. ToDictionary throws if two profiles share an
			// Id.
			arvoreDePermissoes.Perfis = lstPerfis.ToDictionary(p => p.Id);
		}

		private void carregaPermissoes(ArvoreDeElementosDeInterfaceDTO arvoreDeElementos, IQueryable<Permissao> permissoes)
		{
			// Groups rows by element so each leaf reads only its own. A key with no rows gives an
			// empty group instead of throwing.
			var permissoesAtivasLookup = permissoes.ToLookup(p => p.IdElementoDeInterface);

			foreach (ArvoreDeElementosDeInterfaceDTO.Elemento elemento in arvoreDeElementos.Elementos)
			{
				PermissoesPorFuncionalidadeDTO.Permissao permissao = new PermissoesPorFuncionalidadeDTO.Permissao()
				{
					IdElemento = elemento.Id,
					NomeDoElemento = elemento.Nome,
					Permissoes = montaPermissoes(elemento, permissoesAtivasLookup)
				};

				permissao.Atualiza();
				arvoreDePermissoes.Permissoes.Add(permissao);
			}
		}

		private List<PermissoesPorFuncionalidadeDTO.Permissao> montaPermissoes(ArvoreDeElementosDeInterfaceDTO.Elemento elementoPai, ILookup<int, Permissao> permissoesAtivasLookup)
		{
			List<PermissoesPorFuncionalidadeDTO.Permissao> permissoes = new List<PermissoesPorFuncionalidadeDTO.Permissao>();


			// An element with children recurses and gets no per-profile entries of its own, so
			// only leaves carry IsPermitido values.
			if (elementoPai.ElementosFilhos.Any())
			{
				foreach (ArvoreDeElementosDeInterfaceDTO.Elemento elementoFilho in elementoPai.ElementosFilhos)
				{
					PermissoesPorFuncionalidadeDTO.Permissao permissao = new PermissoesPorFuncionalidadeDTO.Permissao() {
						IdElemento = elementoFilho.Id,
						NomeDoElemento = elementoFilho.Nome,
						Permissoes = montaPermissoes(elementoFilho, permissoesAtivasLookup),
					};

					permissoes.Add(permissao);
				}

				return permissoes;
			}
			
			// Keyed by profile, so a key check answers the permission. Example: leaf 7 has rows
			// for profiles 1 and 3, and profiles 1, 2, 3 exist, giving true, false, true. Two rows
			// for the same leaf and profile make ToDictionary throw.
			Dictionary<int, Permissao> permissoesAtivas = permissoesAtivasLookup[elementoPai.Id].ToDictionary(p => p.IdPerfil);
			
			foreach (PermissoesPorFuncionalidadeDTO.Perfil perfil in arvoreDePermissoes.Perfis.Values)
			{
				PermissoesPorFuncionalidadeDTO.Permissao permissao = new PermissoesPorFuncionalidadeDTO.Permissao {
					IdElemento = elementoPai.Id,
					IdPerfil = perfil.Id,
					IsPermitido = permissoesAtivas.ContainsKey(perfil.Id),
					Permissoes = new List<PermissoesPorFuncionalidadeDTO.Permissao>(),
				};
				
				permissoes.Add(permissao);
			}
		   
			return permissoes;
		}

		private IQueryable<Permissao> QueryPermissoes
		{
			get {
				var permissoes = from permissao in Db.GetTable<PermissaoPorFuncionalidadeEntity>()
								 select new Permissao {
									IdElementoDeInterface = permissao.IdElementoDeInterface,
									IdPerfil = permissao.IdPerfil,
									IdVersao = permissao.IdVersao
								};

				return permissoes;
			}
		}

		private IQueryable<PermissoesPorFuncionalidadeDTO.VersaoClass> QueryVersoes
		{
			get {
				// The left join keeps versions that have no matching user row.
				var query = from versao in Db.GetTable<VersaoDePermissaoPorFuncionalidadeEntity>()
							join usuario in Db.GetTable<UsuarioEntity>()
							on versao.IdUsuario equals usuario.Id into usuarios
							from usu in usuarios.DefaultIfEmpty()
							select new PermissoesPorFuncionalidadeDTO.VersaoClass {
								DataEHora = versao.DataEHora,
								Id = versao.Id,
								NomeDoUsuario = usu.Nome,
							};

				return query;
			}
		}

		private readonly PermissoesPorFuncionalidadeDTO arvoreDePermissoes = new PermissoesPorFuncionalidadeDTO() {
			Permissoes = new List<PermissoesPorFuncionalidadeDTO.Permissao>(),
		};

		/// <summary>
		/// Holds only the three columns that the version filter and the element lookup use.
		/// </summary>
		private class Permissao
		{
			public int IdVersao { get; set; }
			public int IdElementoDeInterface { get; set; }
			public int IdPerfil { get; set; }
		}
	}
}

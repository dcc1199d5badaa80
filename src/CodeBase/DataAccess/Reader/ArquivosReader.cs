/*
 * Reads file records as DTOs from a base query that joins each file to its user and its document
 * type. The public methods narrow that query by file id or by folder and optional filters before
 * running it. The query is built lazily and only runs at FirstOrDefault or ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Extension;
using DataTransfer.DTO;
using Domain.entity;
using Domain.extension;
using Infra.extensao;

namespace DataAccess.Reader {
	public class ArquivosReader : BasicReader {
		/// <summary>
		/// Both joins are inner joins, so a file with no matching user or document type row is left
		/// out. Each access builds a fresh, unexecuted query.
		/// </summary>
		private IQueryable<ArquivoDTO> QueryArquivosDTO {
			get {
				IQueryable<ArquivoDTO> query =
					from arquivo in Db.GetTable<ArquivoEntity>()
					join usuario in Db.GetTable<UsuarioEntity>() on arquivo.IdUsuario equals usuario.Id
					join tipoDeDocumento in Db.GetTable<TipoDeDocumento>() on arquivo.IdTipoDeDocumento equals
						tipoDeDocumento.Id
					select new ArquivoDTO {
						Id = arquivo.Id,
						IdPasta = arquivo.IdPasta,
						Nome = arquivo.Nome,
						Extensao = arquivo.Extensao,
						IdTipoDeDocumento = arquivo.IdTipoDeDocumento,
						NomeTipoDeDocumento = tipoDeDocumento.Tipo,
						Tamanho = arquivo.Tamanho,
						IdUsuario = arquivo.IdUsuario,
						NomeUsuario = usuario.Nome,
						ArquivadoEm = arquivo.ArquivadoEm,
						Comentarios = arquivo.Comentarios,
						Origem = arquivo.Origem,
						IdOrigem = arquivo.IdOrigem,
						TimeStamp = arquivo.TimeStamp
					};
				return query;
			}
		}

		/// <summary>
		/// Only the document type is joined here, so a file with no matching user is still found.
		/// Returns null when no file with that id has a matching document type.
		/// </summary>
		public PropriedadesDeDocumentoCompartilhadoDTO ConsultaPropriedades(int idArquivo) {
			IQueryable<PropriedadesDeDocumentoCompartilhadoDTO> query =
				from arquivo in Db.GetTable<ArquivoEntity>()
				join tipoDeDocumento in Db.GetTable<TipoDeDocumento>() on arquivo.IdTipoDeDocumento equals
					tipoDeDocumento.Id
				where arquivo.Id == idArquivo
				select new PropriedadesDeDocumentoCompartilhadoDTO {
					Id = arquivo.Id,
					IdPasta = arquivo.IdPasta,
					Nome = arquivo.Nome,
					Extensao = arquivo.Extensao,
					IdTipoDeDocumento = arquivo.IdTipoDeDocumento,
					NomeTipoDeDocumento = tipoDeDocumento.Tipo,
					Comentarios = arquivo.Comentarios,
					TimeStamp = arquivo.TimeStamp
				};
			return query.FirstOrDefault();
		}

		public List<ArquivoDTO> ListaArquivos(
			int idPasta, bool isAplicarFiltros, IEnumerable<string> extensoes, IEnumerable<int> idsTipos
		) {
			IQueryable<ArquivoDTO> query = QueryArquivosDTO;
			query = query
				.Where(a => a.IdPasta == idPasta);

			// A filter is applied only when isAplicarFiltros is true and its list has items; a
			// null or empty list means no filtering on that criterion rather than no results.
			if (isAplicarFiltros && extensoes != null && extensoes.Any()) {
				query = query
					.Where(a => extensoes.Contains(a.Extensao));
			}

			// This filter is ANDed with the extension filter, so two extensions and one type id
			// keep only files having either extension and that type.
			if (isAplicarFiltros && idsTipos != null && idsTipos.Any()) {
				query = query
					.Where(a => idsTipos.Contains(a.IdTipoDeDocumento));
			}

			return query.ToList();
		}
	}
}

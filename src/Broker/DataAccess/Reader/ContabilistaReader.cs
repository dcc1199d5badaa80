/*
 * Reads accountant records joined with their municipality and that municipality's state. Each DTO
 * carries NomeDoMunicipio and SiglaDoEstado alongside the stored fields. QueryContabilistas only
 * composes the query. The list and lookup methods add an ordering or an id filter and execute it.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;

namespace DataAccess.Reader
{
	public class ContabilistaReader : BasicReader
	{
		/// <summary>
		/// Both joins are inner joins. An accountant whose IdMunicipio has no municipality row, or
		/// whose municipality's IdEstado has no state row, is absent from both the list and the
		/// lookup.
		/// </summary>
		public IQueryable<ContabilistaDTO> QueryContabilistas
		{
			get
			{
				var contabilistas = Db.GetTable<ContabilistaEntity>();
				var municipios = Db.GetTable<MunicipioEntity>();

				return contabilistas.Join(municipios, contabilista => contabilista.IdMunicipio, municipio => municipio.Id, (contabilista, municipio) => new { contabilista, municipio })
							.Join(Db.GetTable<UnidadeDaFederacaoEntity>(), h => h.municipio.IdEstado, unidadeDaFederacao => unidadeDaFederacao.Id, (h, unidadeDaFederacao) => new ContabilistaDTO()
							{
								Ativo = h.contabilista.Ativo,
								Bairro = h.contabilista.Bairro,
								Cep = h.contabilista.Cep,
								Cnpj = h.contabilista.Cnpj,
								ComplementoDoEndereco = h.contabilista.ComplementoDoEndereco,
								Cpf = h.contabilista.Cpf,
								Crc = h.contabilista.Crc,
								Email = h.contabilista.Email,
								Fax = h.contabilista.Fax,
								Id = h.contabilista.Id,
								IdMunicipio = h.contabilista.IdMunicipio,
								Logradouro = h.contabilista.Logradouro,
								Nome = h.contabilista.Nome,
								NomeDoMunicipio = h.municipio.Nome,
								NumeroDoImovel = h.contabilista.NumeroDoImovel,
								SiglaDoEstado = unidadeDaFederacao.Sigla,
								Telefone = h.contabilista.Telefone,
								TimeStamp = h.contabilista.TimeStamp
							});
			}
		}

		/// <summary>
		/// Ordered by Id ascending, so the list comes back in the same order on every call for the
		/// same data.
		/// </summary>
		public List<ContabilistaDTO> ListaContabilistas()
		{
			return QueryContabilistas.OrderBy(c => c.Id).ToList();
		}

		public ContabilistaDTO ConsultaContabilista(int idContabilista)
		{
			// Returns the default value when no accountant has this id, or when the joins exclude
			// that accountant.
			var dto = QueryContabilistas.FirstOrDefault(c => c.Id == idContabilista);
			return dto;
		}
	}
}

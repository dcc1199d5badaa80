/*
 * Exposes company addresses as a composable query joining addresses to municipalities and those to
 * federative units, then lists one company's addresses ordered by Id.
 */
using Constants.Extensions;
using DataAccess.Entity;
using DataTransfer.DataBase;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Reader
{
	public class EnderecoDeEmpresaReader : BasicReader
	{
		public IQueryable<EnderecoDeEmpresaDTO> QueryEnderecos
		{
			get
			{
				var queryEnderecoDeEmpresa = Db.GetTable<EnderecoDeEmpresaEntity>();
				var queryMunicipio = Db.GetTable<Entity.MunicipioEntity>();

				// Inner join, so an address whose IdMunicipio has no municipality row is left out
				// of the results.
				var querJoin1 =
					queryEnderecoDeEmpresa.Join(queryMunicipio,
					endereco => endereco.IdMunicipio,
					municipio => municipio.Id,
					(endereco, municipio) => new { endereco, municipio });

				// Also an inner join, so a municipality whose IdEstado has no match drops its
				// addresses. The state's Id is used as its IBGE code in the DTO.
				var querJoin2 =
					querJoin1.Join(Db.GetTable<UnidadeDaFederacaoEntity>(),
					enderecoEMunicipio => enderecoEMunicipio.municipio.IdEstado, // Outer key selector
					estado => estado.Id, // Inner key selector
					(enderecoEMunicipio, estado) =>
					new EnderecoDeEmpresaDTO()
					{
						Bairro = enderecoEMunicipio.endereco.Bairro,
						Cep = enderecoEMunicipio.endereco.Cep,
						CodigoIbgeDoEstado = estado.Id.ToString(),
						CodigoIbgeDoMunicipio = enderecoEMunicipio.municipio.CodigoIBGE,
						Complemento = enderecoEMunicipio.endereco.Complemento,
						Id = enderecoEMunicipio.endereco.Id,
						IdEmpresa = enderecoEMunicipio.endereco.IdEmpresa,
						IdMunicipio = enderecoEMunicipio.endereco.IdMunicipio,
						Logradouro = enderecoEMunicipio.endereco.Logradouro,
						NomeDoMunicipio = enderecoEMunicipio.municipio.Nome,
						Numero = enderecoEMunicipio.endereco.Numero,
						SiglaDoEstado = estado.Sigla,
						TimeStamp = enderecoEMunicipio.endereco.TimeStamp,
					});

				return querJoin2;
			}
		}

		/// <summary>
		/// Returns an empty list when the company has no addresses.
		/// </summary>
		public List<EnderecoDeEmpresaDTO> ListaEnderecos(int idEmpresa)
		{
			return QueryEnderecos
				.Where(e => e.IdEmpresa == idEmpresa)
				.OrderBy(e => e.Id)
				.ToList();
		}
	}
}

/*
 * Maps company rows and their address rows to business objects, serves reads from a per-database
 * cache and queues edits on the data context. On first use, criaCache loads every company and
 * attaches its addresses grouped by company id. When the CONTROLAR_ACESSO_POR_EMPRESA parameter is
 * on, it also attaches the ids of authorized users. The list and lookup methods read that cache,
 * while ConsultaEmpresaSemUsarCache queries the tables directly. SalvaEmpresa and ExcluiEmpresa
 * only queue inserts, updates and deletes, so the caller must submit the context for them to take
 * effect.
 */
using DataAccess.Entity;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using System.ComponentModel;

namespace DataAccess.Repository
{
	public class EmpresaRepository : RepositoryBase, IEmpresaRepository
	{
		/// <summary>
		/// Deferred projection: each enumeration reads the company table again and builds new
		/// EmpresaBO instances without addresses or users.
		/// </summary>
		public IEnumerable<EmpresaBO> QueryEmpresas
		{
			get
			{
				return Db.GetTable<EmpresaEntity>().Select(empresa => new EmpresaBO
				{
					Ativa = empresa.Ativa,
					AtividadePrincipal = empresa.AtividadePrincipal,
					CnpjCpf = empresa.CnpjCpf,
					CpfProdutorRural = empresa.CpfProdutorRural,
					CodigoRegimeTributario = empresa.CodigoRegimeTributario,
					ControlarComprasPorEmpenho = empresa.ControlarComprasPorEmpenho,
					Email = empresa.Email,
					Id = empresa.Id,
					IdEmpresaPrincipal = empresa.IdEmpresaPrincipal,
					NaturezaTributacaoMunicipal = empresa.NaturezaTributacaoMunicipal,
					IdRegimeTributacaoMunicipal = empresa.IdRegimeTributacaoMunicipal,
					IncentivadorCultural = empresa.IncentivadorCultural,
					IsAmbienteDeProducaoNFSe = empresa.IsAmbienteDeProducaoNFSe,
					IsPossuiIncentivoFiscalMunicipio = empresa.IsPossuiIncentivoFiscalMunicipio,
					Logotipo = empresa.Logotipo,
					MunicipioNFSe = empresa.MunicipioNFSe,
					Natureza = empresa.Natureza,
					Nome = empresa.Nome,
					NomeCertificadoNFe = empresa.NomeCertificadoNFe,
					NumeroCertificadoCTe = empresa.NumeroCertificadoCTe,
					NumeroCertificadoNFSe = empresa.NumeroCertificadoNFSe,
					OptanteSimplesNacional = empresa.OptanteSimplesNacional,
					RazaoSocial = empresa.RazaoSocial,
					Rntrc = empresa.Rntrc,
					SenhaWebServiceNFSe = empresa.SenhaWebServiceNFSe,
					SerieNFServicos = empresa.SerieNFServicos,
					Telefone = empresa.Telefone,
					TimeStamp = empresa.TimeStamp,
					UrlWebServiceNFSe = empresa.UrlWebServiceNFSe,
					UrlWebServiceHomologacaoNFSe = empresa.UrlWebServiceHomologacaoNFSe
				});
			}
		}
		/// <summary>
		/// Deferred projection of address rows; criaCache and ConsultaEmpresaSemUsarCache attach
		/// these to companies by IdEmpresa.
		/// </summary>
		public IEnumerable<EmpresaBO.Endereco> QueryEnderecos
		{
			get
			{
				return Db.GetTable<EnderecoDeEmpresaEntity>().Select(endereco => new EmpresaBO.Endereco
				{
					Bairro = endereco.Bairro,
					Cep = endereco.Cep,
					Complemento = endereco.Complemento,
					Id = endereco.Id,
					IdEmpresa = endereco.IdEmpresa,
					IdMunicipio = endereco.IdMunicipio,
					InscricaoEstadual = endereco.InscricaoEstadual,
					IsCobranca = endereco.IsCobranca,
					IsCorrespondencia = endereco.IsCorrespondencia,
					IsEntrega = endereco.IsEntrega,
					IsFaturamento = endereco.IsFaturamento,
					IsSede = endereco.IsSede,
					Logradouro = endereco.Logradouro,
					Numero = endereco.Numero,
					Roteiro = endereco.Roteiro,
					TimeStamp = endereco.TimeStamp
				});
			}
		}
		/// <summary>
		/// Fetches the cache context for the connection's database name on every access. It builds
		/// the company cache only when that context has none yet, then stores it so later calls
		/// reuse it.
		/// </summary>
		private EmpresaCache cache
		{
			get
			{
				var cacheContext = CacheProvider.RecuperaCache(Db.Connection.Database);
				return cacheContext.Empresas ?? (cacheContext.Empresas = criaCache());
			}
		}
		/// <summary>
		/// Read from the system parameters on each access. Its value at cache build time decides
		/// whether authorized users are loaded at all.
		/// </summary>
		private bool isControlarAcessoPorEmpresa
		{
			get
			{
				return new ParametroDeSistemaRepository().ValorDeParametroAsBool("CONTROLAR_ACESSO_POR_EMPRESA");
			}
		}

		/// <summary>
		/// Returns null for an unknown id instead of throwing.
		/// </summary>
		public EmpresaBO ConsultaEmpresa(int id)
		{
			return cache.EmpresasPorId.ContainsKey(id) ? cache.EmpresasPorId[id] : null;
		}
		/// <summary>
		/// Compares exactly with CnpjCpfSemFormatacao, so the argument must be in that same form;
		/// if several companies match, the first in cache order wins.
		/// </summary>
		public EmpresaBO ConsultaEmpresaPeloCnpjCpf(string cnpjCpf)
		{
			return cache.Empresas.FirstOrDefault(e => e.CnpjCpfSemFormatacao == cnpjCpf);
		}
		/// <summary>
		/// Builds the company the same way criaCache does, but from fresh queries for this single
		/// id.
		/// </summary>
		public EmpresaBO ConsultaEmpresaSemUsarCache(int id)
		{
			var empresa = QueryEmpresas.FirstOrDefault(e => e.Id == id);
			if (empresa == null)
				return null;
			empresa.AdicionaEnderecos(QueryEnderecos.Where(e => e.IdEmpresa == id));
			if (!isControlarAcessoPorEmpresa)
				return empresa;
			var idUsuariosAutorizados = Db.GetTable<PermissaoDeAcessoAEmpresaEntity>()
				.Where(permissao => permissao.IdEmpresa == id)
				.Select(permissao => permissao.IdUsuario);
			empresa.AdicionaUsuariosAutorizados(idUsuariosAutorizados.ToList());
			return empresa;
		}
		public List<EmpresaBO> ListaEmpresas()
		{
			return cache.Empresas;
		}
		/// <summary>
		/// Returns all cached companies when access control is off or the context has user id 0.
		/// Otherwise it keeps only companies whose authorized list contains the current user, and a
		/// null list excludes the company.
		/// </summary>
		public List<EmpresaBO> ListaEmpresasPermitidas()
		{
			if (!isControlarAcessoPorEmpresa || Db.IdUsuario == 0)
				return ListaEmpresas();
			var empresasPermitidas = ListaEmpresas()
				.Where(empresa => empresa.IdsUsuariosAutorizados != null &&
					empresa.IdsUsuariosAutorizados.Contains(Db.IdUsuario));
			return empresasPermitidas.ToList();
		}
		public List<EmpresaBO> ListaEmpresasPermitidas(IEnumerable<int> ids)
		{
			// Ids that are unknown or not permitted are silently dropped rather than raising an
			// error.
			var empresasPermitidas = ListaEmpresasPermitidas().Where(empresa => ids.Contains(empresa.Id));
			return empresasPermitidas.ToList();
		}
		public List<EmpresaBO> ListaEmpresasDistintas(IEnumerable<int> ids)
		{
			var empresasPermitidas = ListaEmpresasPermitidas().Where(empresa => ids.Contains(empresa.Id));
			// Groups by the formatted CnpjCpf and keeps the first company of each group, in cache
			// order. Example: ids 1, 2 and 3, where 1 and 3 share a CnpjCpf, yield companies 1 and
			// 2.
			return empresasPermitidas
				.ToLookup(e => e.CnpjCpf)
				.Select(e => e.First())
				.ToList();
		}
		public List<int> ListaIdsDasEmpresasPermitidas()
		{
			return ListaEmpresasPermitidas().Select(e => e.Id).ToList();
		}
		/// <summary>
		/// Saves the company before its addresses; salvaEnderecos matches stored addresses by
		/// empresa.Id, so a new company with Id 0 finds none to update or delete.
		/// </summary>
		public void SalvaEmpresa(EmpresaBO empresa)
		{
			salvaEmpresa(empresa);
			salvaEnderecos(empresa);
		}
		public void ExcluiEmpresa(int id)
		{
			// Throws when the id is missing; otherwise it queues only the company row's delete.
			var entity = (EmpresaEntity)Db.GetTable<EmpresaEntity>().Cast<EmpresaEntity>().Where(e => e.Id == id).FirstOrDefault();
			if (entity == null) throw new Exception("Empresa não encontrada!");
			Db.GetTable<EmpresaEntity>().DeleteOnSubmit(entity);
		}
		private EmpresaCache criaCache()
		{
			var empresas = QueryEmpresas.ToList();
			// Looking up a company with no addresses yields an empty sequence, so every company
			// gets an address set and none gets null.
			var cadaEnderecoPorIdEmpresa = QueryEnderecos.ToLookup(e => e.IdEmpresa);
			foreach (var empresa in empresas)
			{
				empresa.AdicionaEnderecos(cadaEnderecoPorIdEmpresa[empresa.Id]);
			}
			if (!isControlarAcessoPorEmpresa)
				return new EmpresaCache(empresas);
			// Companies without permission rows get an empty user list, which
			// ListaEmpresasPermitidas treats as closed to every nonzero user.
			var cadaPermissaoPor = Db.GetTable<PermissaoDeAcessoAEmpresaEntity>().Select(p => p).ToLookup(p => p.IdEmpresa);
			foreach (var empresa in empresas)
			{
				empresa.AdicionaUsuariosAutorizados(cadaPermissaoPor[empresa.Id].Select(p => p.IdUsuario));
			}
			return new EmpresaCache(empresas);
		}
		private void salvaEmpresa(EmpresaBO empresa)
		{
			// Id 0 marks a new company. Subscribing the BO to the entity's PropertyChanged lets it
			// be notified of changes the entity receives after this call.
			if (empresa.Id == 0)
			{
				var entity = new EmpresaEntity();
				PreencheEntity(empresa, entity);
				entity.PropertyChanged += new PropertyChangedEventHandler(empresa.EntityChanged);
				Db.GetTable<EmpresaEntity>().InsertOnSubmit(entity);
			}
			else
			{
				var entity = (EmpresaEntity)Db.GetTable<EmpresaEntity>().Cast<EmpresaEntity>()
					.Where(e => e.Id == empresa.Id).FirstOrDefault();
				// An update for an id with no stored row fails here before any field is copied.
				if (entity == null) throw new Exception("Empresa não encontrada!");
				PreencheEntity(empresa, entity);
				entity.PropertyChanged += new PropertyChangedEventHandler(empresa.EntityChanged);
			}
		}
		private void PreencheEntity(EmpresaBO bo, EmpresaEntity entity)
		{
			entity.Ativa = bo.Ativa;
			entity.AtividadePrincipal = bo.AtividadePrincipal;
			entity.CnpjCpf = bo.CnpjCpf;
			entity.CpfProdutorRural = bo.CpfProdutorRural;
			entity.Email = bo.Email;
			// The id is copied as well, so it stays 0 for a row being inserted.
			entity.Id = bo.Id;
			entity.IdEmpresaPrincipal = bo.IdEmpresaPrincipal;
			entity.NaturezaTributacaoMunicipal = bo.NaturezaTributacaoMunicipal;
			entity.IdRegimeTributacaoMunicipal = bo.IdRegimeTributacaoMunicipal;
			entity.IncentivadorCultural = bo.IncentivadorCultural;
			entity.IsAmbienteDeProducaoNFSe = bo.IsAmbienteDeProducaoNFSe;
			entity.IsPossuiIncentivoFiscalMunicipio = bo.IsPossuiIncentivoFiscalMunicipio;
			entity.MunicipioNFSe = bo.MunicipioNFSe;
			entity.Natureza = bo.Natureza;
			entity.Nome = bo.Nome;
			entity.NomeCertificadoNFe = bo.NomeCertificadoNFe;
			entity.NumeroCertificadoCTe = bo.NumeroCertificadoCTe;
			entity.NumeroCertificadoNFSe = bo.NumeroCertificadoNFSe;
			entity.OptanteSimplesNacional = bo.OptanteSimplesNacional;
			entity.RazaoSocial = bo.RazaoSocial;
			entity.Rntrc = bo.Rntrc;
			entity.CodigoRegimeTributario = bo.CodigoRegimeTributario;
			entity.SenhaWebServiceNFSe = bo.SenhaWebServiceNFSe;
			entity.SerieNFServicos = bo.SerieNFServicos;
			entity.Telefone = bo.Telefone;
			entity.UrlWebServiceNFSe = bo.UrlWebServiceNFSe;
			entity.UrlWebServiceHomologacaoNFSe = bo.UrlWebServiceHomologacaoNFSe;
			entity.Logotipo = bo.Logotipo;
			Copia(bo.TimeStamp, entity.TimeStamp);
		}
		private void salvaEnderecos(EmpresaBO empresa)
		{
			// Loads this company's stored addresses keyed by id; each one matched by the BO is
			// removed, so whatever remains is deleted at the end. Example: stored 5, 6 and 7, with
			// 5, 7 and a new address in the BO, gives updates to 5 and 7, one insert and a delete
			// of 6.
			var enderecosAntigos = Db.GetTable<EnderecoDeEmpresaEntity>()
				.Where(i => i.IdEmpresa == empresa.Id).ToDictionary(i => i.Id);
			foreach (var bo in empresa.Enderecos)
			{
				if (bo.Id == 0)
				{
					var entity = new EnderecoDeEmpresaEntity();
					PreencheEntity(bo, entity);
					entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
					// Addresses subscribe both ways, entity to BO and BO to entity, whereas the
					// company subscribes only entity to BO.
					bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
					Db.GetTable<EnderecoDeEmpresaEntity>().InsertOnSubmit(entity);
				}
				else
				{
					// An id that is not among this company's stored addresses throws, including an
					// address that belongs to another company.
					if (!enderecosAntigos.ContainsKey(bo.Id)) throw new Exception($"Endereço {bo.Id} não encontrado!");
					var entity = enderecosAntigos[bo.Id];
					enderecosAntigos.Remove(bo.Id);
					PreencheEntity(bo, entity);
					entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
					bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
				}
			}
			// Deletes only happen after every BO address has been processed, so a throw above
			// leaves nothing queued for deletion.
			if (enderecosAntigos.Any())
			{
				Db.GetTable<EnderecoDeEmpresaEntity>().DeleteAllOnSubmit(enderecosAntigos.Values);
			}
		}
		private void PreencheEntity(EmpresaBO.Endereco bo, EnderecoDeEmpresaEntity entity)
		{
			entity.Bairro = bo.Bairro;
			entity.Cep = bo.Cep;
			entity.Complemento = bo.Complemento;
			entity.Id = bo.Id;
			entity.IdEmpresa = bo.IdEmpresa;
			entity.IdMunicipio = bo.IdMunicipio;
			entity.InscricaoEstadual = bo.InscricaoEstadual;
			entity.IsCobranca = bo.IsCobranca;
			entity.IsCorrespondencia = bo.IsCorrespondencia;
			entity.IsEntrega = bo.IsEntrega;
			entity.IsFaturamento = bo.IsFaturamento;
			entity.IsSede = bo.IsSede;
			entity.Logradouro = bo.Logradouro;
			entity.Numero = bo.Numero;
			entity.Roteiro = bo.Roteiro;
			Copia(bo.TimeStamp, entity.TimeStamp);
		}
	}
}

/*
 * Maps accountant records between the ContabilistaEntity table and ContabilistaBO objects. Reads
 * go through QueryContabilistas, a projection that the list and lookup methods then order or
 * filter. Writes copy BO fields onto an entity through adapta and queue an insert or delete on the
 * table. No submit happens in this class, so changes take effect only when the shared Db submits
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq;
using Domain.interfaces;
using Domain.IRPF;
using DataAccess.Entity;


namespace DataAccess.Repository
{
	public class  ContabilistaRepository : RepositoryBase, IContabilistaRepository, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// This is a deferred projection that copies each column by name. Because it stays an
		/// IQueryable, ordering and filtering added by callers compose onto the same query before
		/// it runs.
		/// </summary>
		public IQueryable<ContabilistaBO> QueryContabilistas
		{
			get
			{
				return (from contabilista in Db.GetTable<ContabilistaEntity>() select new ContabilistaBO
				{
					Ativo = contabilista.Ativo,
					Bairro = contabilista.Bairro,
					Cep = contabilista.Cep,
					Cnpj = contabilista.Cnpj,
					ComplementoDoEndereco = contabilista.ComplementoDoEndereco,
					Cpf = contabilista.Cpf,
					Crc = contabilista.Crc,
					Email = contabilista.Email,
					Fax = contabilista.Fax,
					Id = contabilista.Id,
					IdMunicipio = contabilista.IdMunicipio,
					Logradouro = contabilista.Logradouro,
					Nome = contabilista.Nome,
					NumeroDoImovel = contabilista.NumeroDoImovel,
					Telefone = contabilista.Telefone,
					TimeStamp = contabilista.TimeStamp,
				});
			}
		}

		public List<ContabilistaBO> ListaContabilistas()
		{
			return (from c in this.QueryContabilistas orderby c.Id select c).ToList<ContabilistaBO>();
		}

		public ContabilistaBO ConsultaContabilista(int idContabilista)
		{
			// Returns null when no row has this id, whereas ExcluiContabilista throws in the same
			// case.
			ContabilistaBO contabilistaBO = (from c in this.QueryContabilistas where c.Id == idContabilista select c).FirstOrDefault<ContabilistaBO>();
			return contabilistaBO;
		}

		public void SalvaContabilista(ContabilistaBO contabilista)
		{
			ContabilistaEntity contabilistaEntity;
			// An Id of 0 marks a new accountant, so a fresh entity is filled and queued for
			// insert. Any other Id must match an existing row, or an exception is thrown.
			if (contabilista.Id == 0)
			{
				contabilistaEntity = new ContabilistaEntity();
				this.adapta(contabilista, contabilistaEntity);
				// Attaching the BO's EntityChanged handler lets property changes raised by the
				// entity reach the BO object the caller holds.
				contabilistaEntity.PropertyChanged += new PropertyChangedEventHandler(contabilista.EntityChanged);
				base.Db.GetTable<ContabilistaEntity>().InsertOnSubmit(contabilistaEntity);
				return;
			}
			// For an existing accountant, the tracked entity is loaded and modified in place. No
			// insert or attach call is needed, and the update is written on the next submit.
			contabilistaEntity = (from c in base.Db.GetTable<ContabilistaEntity>().Cast<ContabilistaEntity>() where c.Id == contabilista.Id select c).FirstOrDefault<ContabilistaEntity>();
			if (contabilistaEntity == null)
			{
				throw new Exception("Contabilista não encontrado!");
			}
			this.adapta(contabilista, contabilistaEntity);
			contabilistaEntity.PropertyChanged += new PropertyChangedEventHandler(contabilista.EntityChanged);
		}

		public void ExcluiContabilista(int idContabilista)
		{
			ContabilistaEntity contabilistaEntity = (from c in base.Db.GetTable<ContabilistaEntity>().Cast<ContabilistaEntity>() where c.Id == idContabilista select c).FirstOrDefault<ContabilistaEntity>();
			if (contabilistaEntity == null)
			{
				throw new Exception("Contabilista não encontrado!");
			}
			// Only marks the row for deletion; it is removed when the Db submits.
			base.Db.GetTable<ContabilistaEntity>().DeleteOnSubmit(contabilistaEntity);
		}

		/// <summary>
		/// Copies every field except Id, so the entity keeps its own key. TimeStamp is passed to
		/// the base Copia helper instead of being assigned.
		/// </summary>
		private void adapta(ContabilistaBO bo, ContabilistaEntity entity)
		{
			entity.Ativo = bo.Ativo;
			entity.Bairro = bo.Bairro;
			entity.Cep = bo.Cep;
			entity.Cnpj = bo.Cnpj;
			entity.ComplementoDoEndereco = bo.ComplementoDoEndereco;
			entity.Cpf = bo.Cpf;
			entity.Crc = bo.Crc;
			entity.Email = bo.Email;
			entity.Fax = bo.Fax;
			entity.IdMunicipio = bo.IdMunicipio;
			entity.Logradouro = bo.Logradouro;
			entity.Nome = bo.Nome;
			entity.NumeroDoImovel = bo.NumeroDoImovel;
			entity.Telefone = bo.Telefone;
			Copia(bo.TimeStamp, entity.TimeStamp);
		}
	}
}

/*
 * Offers three read queries over grain sale contracts. The first is the full DTO with the names of
 * company, customer, agricultural year and stock item. The second is a lighter proxy for picking a
 * contract. The third gives the purchase-order items linked to contracts, with their quantities.
 * Each property builds a new IQueryable on every read and runs nothing itself. Because the joins
 * are inner, a contract whose referenced row is missing disappears from the queries that join that
 * table.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace DataAccess.Reader
{
    public partial class ContratoDeVendaDeGraosReader
    {
        /// <summary>The contracts with the names of company, customer, season and product.</summary>
        public IQueryable<ContratoDeVendaDeGraosDTO> QueryContratos =>
            from c in Db.GetTable<ContratoDeVendaDeGraosEntity>()
            join empresa in Db.GetTable<EmpresaEntity>() on c.IdEmpresa equals empresa.Id
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on c.IdCliente equals cliente.Id
            join ano in Db.GetTable<AnoAgricolaEntity>() on c.IdAnoAgricola equals ano.Id
            join item in Db.GetTable<ItemDeEstoqueEntity>() on c.IdItemDeEstoque equals item.Id
            select new ContratoDeVendaDeGraosDTO
            {
                // Apart from the joined names and the formatted year, the fields are copied one to
                // one from the entity.
                Id = c.Id, TimeStamp = c.TimeStamp, IdEmpresa = c.IdEmpresa, NomeDaEmpresa = empresa.Nome, IdCliente = c.IdCliente, NomeDoCliente = cliente.Nome,
                IdAnoAgricola = c.IdAnoAgricola, AnoFormatado = ano.AnoFormatado, IdItemDeEstoque = c.IdItemDeEstoque, NomeDoItemDeEstoque = item.Nome,
                IdUnidadeDeNegocio = c.IdUnidadeDeNegocio, IdCorretor = c.IdCorretor, Numero = c.Numero, NumeroDoContratoDoCliente = c.NumeroDoContratoDoCliente,
                DataDoContrato = c.DataDoContrato, Tipo = c.Tipo, Criterio = c.Criterio, Situacao = c.Situacao, LocalDeEntrega = c.LocalDeEntrega,
                ResponsabilidadeDoFrete = c.ResponsabilidadeDoFrete, Observacoes = c.Observacoes, VolumeNegociado = c.VolumeNegociado, PrecoDeVenda = c.PrecoDeVenda,
                Custos = c.Custos, DispensaFatura = c.DispensaFatura
            };

        /// <summary>
        /// The proxy joins neither the company nor the stock item. It can therefore list contracts
        /// that QueryContratos drops, and it carries only the customer, year, number, status,
        /// volume and price that are needed to pick a contract.
        /// </summary>
        public IQueryable<ContratoDeVendaDeGraosProxy> QueryContratosProxy =>
            from c in Db.GetTable<ContratoDeVendaDeGraosEntity>()
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on c.IdCliente equals cliente.Id
            join ano in Db.GetTable<AnoAgricolaEntity>() on c.IdAnoAgricola equals ano.Id
            select new ContratoDeVendaDeGraosProxy
            {
                // The contract's id is exposed as IdContrato, not as Id.
                IdContrato = c.Id, IdEmpresa = c.IdEmpresa, IdCliente = c.IdCliente, NomeDoCliente = cliente.Nome, IdAnoAgricola = c.IdAnoAgricola, AnoFormatado = ano.AnoFormatado,
                IdItemDeEstoque = c.IdItemDeEstoque, Numero = c.Numero, NumeroDoContratoDoCliente = c.NumeroDoContratoDoCliente, Situacao = c.Situacao,
                VolumeNegociado = c.VolumeNegociado, PrecoDeVenda = c.PrecoDeVenda
            };

        /// <summary>The purchase-order items bought to supply each contract.</summary>
        public IQueryable<ContratoDeVendaDeGraosDTO.CompraVinculada> QueryComprasVinculadas =>
            from compra in Db.GetTable<CompraVinculadaAContratoDeVendaEntity>()
            select new ContratoDeVendaDeGraosDTO.CompraVinculada { Id = compra.Id, TimeStamp = compra.TimeStamp, IdContrato = compra.IdContrato, IdItemDeOrdem = compra.IdItemDeOrdem, Quantidade = compra.Quantidade };
    }
}

/*
 * Lists grain sale contracts with customer and stock-item names. It keeps IdEmpresa and
 * IdAnoAgricola as plain ids so that callers can filter on them.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ContratosDeVendaDeGraosReader
    {
        IQueryable<ContratosDeVendaDeGraosDTO.Contrato> QueryContratos =>
            from c in Db.GetTable<ContratoDeVendaDeGraosEntity>()
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on c.IdCliente equals cliente.Id
            join item in Db.GetTable<ItemDeEstoqueEntity>() on c.IdItemDeEstoque equals item.Id
            select new ContratosDeVendaDeGraosDTO.Contrato
            {
                // Company and year names are not joined here.
                Id = c.Id, IdEmpresa = c.IdEmpresa, IdAnoAgricola = c.IdAnoAgricola, Numero = c.Numero, DataDoContrato = c.DataDoContrato,
                NomeDoCliente = cliente.Nome, NomeDoItemDeEstoque = item.Nome, VolumeNegociado = c.VolumeNegociado,
                PrecoDeVenda = c.PrecoDeVenda, Situacao = c.Situacao
            };
    }
}

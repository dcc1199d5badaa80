using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class NotaFiscalDeServicosReader
    {
        /// <summary>The service invoices (without their items, revenues, taxes and refunds).</summary>
        public IQueryable<NotaFiscalDeServicosDTO> QueryNotas =>
            Db.GetTable<NotaFiscalDeServicosEntity>().Select(n => new NotaFiscalDeServicosDTO
            {
                Id = n.Id,
                TimeStamp = n.TimeStamp,
                IdEmpresa = n.IdEmpresa,
                IdCliente = n.IdCliente,
                NomeDoCliente = n.NomeDoCliente,
                EmailDoCliente = n.EmailDoCliente,
                Serie = n.Serie,
                NumeroDaNota = n.NumeroDaNota,
                DataDeEmissao = n.DataDeEmissao,
                DataDeVencimento = n.DataDeVencimento,
                DataDoCancelamento = n.DataDoCancelamento,
                NumeroDoRPS = n.NumeroDoRPS,
                IdLoteDeRPS = n.IdLoteDeRPS,
                DiscriminacaoDosServicos = n.DiscriminacaoDosServicos,
                ValorTotalBruto = n.ValorTotalBruto,
                ValorImpostosRetidos = n.ValorImpostosRetidos,
                ValorTotalLiquido = n.ValorTotalLiquido
            });

        /// <summary>The services invoiced.</summary>
        public IQueryable<NotaFiscalDeServicosDTO.Item> QueryItens =>
            Db.GetTable<ItemDeNotaFiscalDeServicosEntity>().Select(i => new NotaFiscalDeServicosDTO.Item
            {
                Id = i.Id,
                IdNota = i.IdNota,
                IdServico = i.IdServico,
                Descricao = i.Descricao,
                Quantidade = i.Quantidade,
                UnidadeDeMedida = i.UnidadeDeMedida,
                ValorUnitario = i.ValorUnitario,
                Valor = i.Valor,
                IdContrato = i.IdContrato
            });

        /// <summary>The revenue accounts the invoices are booked to.</summary>
        public IQueryable<NotaFiscalDeServicosDTO.Receita> QueryReceitas =>
            Db.GetTable<ReceitaDeNotaFiscalDeServicosEntity>().Select(r => new NotaFiscalDeServicosDTO.Receita
            {
                Id = r.Id,
                IdNota = r.IdNota,
                IdContaContabil = r.IdContaContabil,
                IdUnidadeDeNegocio = r.IdUnidadeDeNegocio,
                IdContrato = r.IdContrato,
                Valor = r.Valor
            });
    }
}

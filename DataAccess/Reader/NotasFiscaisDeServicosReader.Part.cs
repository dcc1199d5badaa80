/*
 * Defines the queries for service invoices: the notes themselves, plus three detail queries. Each
 * detail row carries IdNota, the note's company and its issue date, so it can be filtered by
 * company and period without joining back. The contract and billable queries go through the note
 * items, so a note with several items gives one row per matching item. The accounting query gives
 * one row per revenue line.
 */
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class NotasFiscaisDeServicosReader
    {
        /// <summary>The service invoices issued.</summary>
        IQueryable<NotasFiscaisDeServicosDTO.Nota> QueryNotas =>
            Db.GetTable<NotaFiscalDeServicosEntity>().Select(n => new NotasFiscaisDeServicosDTO.Nota
            {
                Id = n.Id, IdEmpresa = n.IdEmpresa, IdCliente = n.IdCliente, NomeDoCliente = n.NomeDoCliente, CnpjCpfDoCliente = n.CnpjCpfDoCliente,
                Serie = n.Serie, NumeroDaNota = n.NumeroDaNota, DataDeEmissao = n.DataDeEmissao, DataDeVencimento = n.DataDeVencimento,
                DataDoCancelamento = n.DataDoCancelamento, ValorTotalBruto = n.ValorTotalBruto, ValorImpostosRetidos = n.ValorImpostosRetidos,
                ValorTotalLiquido = n.ValorTotalLiquido
            });

        /// <summary>The billing form of each contract invoiced by an item of a note.</summary>
        IQueryable<Contrato> QueryContratos =>
            from item in Db.GetTable<ItemDeNotaFiscalDeServicosEntity>()
            join nota in Db.GetTable<NotaFiscalDeServicosEntity>() on item.IdNota equals nota.Id
            join contrato in Db.GetTable<ContratoDeServicosEntity>() on item.IdContrato equals contrato.Id
            select new Contrato { IdNota = nota.Id, IdEmpresa = nota.IdEmpresa, DataDeEmissao = nota.DataDeEmissao, FormaDeCobranca = contrato.FormaDeCobranca };

        /// <summary>The revenue account and business unit (the revenue's own, or else the client's) each note is booked to.</summary>
        IQueryable<ClassificacaoContabil> QueryClassificacoesContabeis =>
            from receita in Db.GetTable<ReceitaDeNotaFiscalDeServicosEntity>()
            join nota in Db.GetTable<NotaFiscalDeServicosEntity>() on receita.IdNota equals nota.Id
            join conta in Db.GetTable<ContaContabilEntity>() on receita.IdContaContabil equals conta.Id
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on nota.IdCliente equals cliente.Id
            join u in Db.GetTable<UnidadeDeNegocioEntity>() on receita.IdUnidadeDeNegocio equals (int?)u.Id into us
            from unidade in us.DefaultIfEmpty()
            join uc in Db.GetTable<UnidadeDeNegocioEntity>() on cliente.IdUnidadeDeNegocio equals (int?)uc.Id into ucs
            from unidadeDoCliente in ucs.DefaultIfEmpty()
            orderby receita.Valor descending, receita.Id
            select new ClassificacaoContabil
            {
                // Both business units are left-joined and returned side by side, the revenue's own
                // and the client's, and a missing unit gives a null name. Ordering by Valor
                // descending puts each note's largest revenue line first, with receita.Id breaking
                // ties. A caller taking the first row per note therefore gets the main account.
                IdNota = nota.Id, IdEmpresa = nota.IdEmpresa, DataDeEmissao = nota.DataDeEmissao, IdContaDeCredito = conta.Id, NomeDaContaDeCredito = conta.Nome,
                IdUnidadeDeNegocio = receita.IdUnidadeDeNegocio, NomeDaUnidadeDeNegocio = unidade.Nome,
                IdUnidadeDeNegocioDoCliente = cliente.IdUnidadeDeNegocio, NomeDaUnidadeDeNegocioDoCliente = unidadeDoCliente.Nome
            };

        /// <summary>The department, unit and cost centre of the billables invoiced by each note (purchases customisation).</summary>
        IQueryable<Faturavel> QueryFaturaveis =>
            from faturavel in Db.GetTable<FaturavelEntity>()
            join item in Db.GetTable<ItemDeNotaFiscalDeServicosEntity>() on faturavel.IdItemDeNotaFiscal equals (int?)item.Id
            join nota in Db.GetTable<NotaFiscalDeServicosEntity>() on item.IdNota equals nota.Id
            select new Faturavel
            {
                // Billables are matched to items through a nullable item id, so a billable without
                // an item never appears. The department, unit and cost-centre names are copied as
                // stored on the billable.
                IdNota = nota.Id, IdEmpresa = nota.IdEmpresa, DataDeEmissao = nota.DataDeEmissao,
                Departamento = faturavel.NomeDoDepartamento, Unidade = faturavel.NomeDaUnidade, CentroDeCusto = faturavel.NomeDoCentroDeCustos
            };
    }
}

/*
 * Queries one period for given companies: a year plus an inclusive month range. A start month
 * after the end month yields nothing, and a range cannot span two years. The first query returns
 * the invoices with their client and company; inner joins drop invoices missing either. The second
 * returns the charging forms of contract-billed items, keyed by IdFatura for the caller to match.
 * It is not deduplicated, so two items on contracts with the same form give two rows.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DTO = DataTransfer.DTO.FaturasDTO;

namespace DataAccess.Reader
{
    public partial class FaturasReader
    {
        /// <summary>The invoices the companies issued in the months of the year, with their client and company.</summary>
        private IEnumerable<DTO.Fatura> recuperaFaturas(IEnumerable<int> idsEmpresas, int ano, int mesInicial, int mesFinal) =>
            from f in Db.GetTable<FaturaEntity>()
            join c in Db.GetTable<ClienteFornecedorEntity>() on f.IdCliente equals c.Id
            join e in Db.GetTable<EmpresaEntity>() on f.IdEmpresa equals e.Id
            where idsEmpresas.Contains(f.IdEmpresa) && f.DataDeEmissao.Year == ano && f.DataDeEmissao.Month >= mesInicial && f.DataDeEmissao.Month <= mesFinal
            select new DTO.Fatura
            {
                // CnpjCpf takes the Cnpj and falls back to the Cpf when the Cnpj is null.
                Id = f.Id, DataDeEmissao = f.DataDeEmissao, IdCliente = f.IdCliente, IdEmpresa = f.IdEmpresa, TipoDeFatura = f.TipoDeFatura,
                Observacoes = f.Observacoes, ValorTotalBruto = f.ValorTotalBruto, ValorTotalLiquido = f.ValorTotalLiquido,
                Cliente = new DTO.Cliente { Id = c.Id, Nome = c.Nome, CnpjCpf = c.Cnpj ?? c.Cpf },
                Empresa = new DTO.Empresa { Id = e.Id, Nome = e.Nome }
            };

        /// <summary>How the service contracts billed in each invoice of the period are charged.</summary>
        private IEnumerable<FormaDeCobranca> recuperaFormasDeCobranca(IEnumerable<int> idsEmpresas, int ano, int mesInicial, int mesFinal) =>
            from f in Db.GetTable<FaturaEntity>()
            join i in Db.GetTable<ItemDeFaturaEntity>() on f.Id equals i.IdFatura
            join c in Db.GetTable<ContratoDeServicosEntity>() on i.IdContrato equals c.Id
            where idsEmpresas.Contains(f.IdEmpresa) && f.DataDeEmissao.Year == ano && f.DataDeEmissao.Month >= mesInicial && f.DataDeEmissao.Month <= mesFinal
                  && c.FormaDeCobranca != null
            select new FormaDeCobranca { IdFatura = f.Id, Descricao = c.FormaDeCobranca };
    }
}

using System.Linq;
using Domain.Vendas;

namespace DataAccess.Repository
{
    public partial class FaturaRepository
    {
        /// <summary>The invoices of the ids (no items, discounts or instalments), each with the date its supply was agreed: the date of the
        /// grain sale contract its items bill, else its issue date.</summary>
        public System.Collections.Generic.List<FaturaBO> ConsultaFaturasPelosIds(System.Collections.Generic.List<int> idsFaturas)
        {
            var faturas = QueryFaturas.Where(f => idsFaturas.Contains(f.Id)).ToList();
            var contratos = (from item in Db.GetTable<DataAccess.Entity.ItemDeFaturaEntity>()
                             join contrato in Db.GetTable<DataAccess.Entity.ContratoDeVendaDeGraosEntity>() on item.IdContrato equals (int?)contrato.Id
                             where idsFaturas.Contains(item.IdFatura)
                             select new { item.IdFatura, contrato.DataDoContrato }).ToList().ToLookup(c => c.IdFatura, c => c.DataDoContrato);
            foreach (var fatura in faturas)
                fatura.DataFornecimento = contratos[fatura.Id].Cast<System.DateTime?>().Min() ?? fatura.DataDeEmissao;
            return faturas;
        }

        /// <summary>As duplicatas de uma fatura são as contas a receber que ela gerou.</summary>
        public IQueryable<FaturaBO.Duplicata> QueryDuplicatas =>
            from conta in Db.GetTable<Domain.entity.ContaAReceber>()
            where conta.IdFatura > 0
            orderby conta.DataVencimento, conta.Id
            select new FaturaBO.Duplicata
            {
                IdFatura = conta.IdFatura.Value,
                IdContaAReceber = conta.Id,
                DataVencimento = conta.DataVencimento,
                IdUnidadeDeNegocio = conta.IdUnidadeDeNegocio,
                NFEntrada = conta.NfEntrada,
                NumeroDocumento = conta.NumeroDocumento,
                NumeroParcela = conta.NumeroParcela,
                Observacoes = conta.Observacoes,
                ValorPrincipal = conta.ValorPrincipal,
                ValorDosAcrescimosAReceber = conta.ValorDeOutrosAcrescimosAReceber,
                ValorDosDescontosAAplicar = conta.ValorDosDescontosAAplicar
            };
    }
}

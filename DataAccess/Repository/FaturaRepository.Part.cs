using System.Linq;
using Domain.Vendas;

namespace DataAccess.Repository
{
    public partial class FaturaRepository
    {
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

using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ContaAPagarReader
    {
        IQueryable<ContaAPagarDTO> QueryContasAPagar =>
            from c in Db.GetTable<Domain.entity.ContaAPagar>()
            let acrescimos = c.ValorDaMulta + c.ValorDosJurosPagos + c.ValorDeOutrosAcrescimos + c.ValorDaVariacaoCambial - c.ValorDosDescontos
            select new ContaAPagarDTO
            {
                Id = c.Id, IdContaAPagar = c.Id, IdContrato = c.IdContratoDeFinanciamento ?? 0, Origem = c.Origem, IdOrigem = c.IdOrigem,
                NumeroDocumento = c.NumeroDocumento, DataVencimento = c.DataVencimento, ValorPrincipal = c.ValorPrincipal,
                ValorAcrescimosEDescontos = acrescimos, ValorTotal = c.ValorPrincipal + acrescimos
            };
    }
}

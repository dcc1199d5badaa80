/*
 * Projects financing contracts into their DTO and adds the names of the company that took them and
 * of the lender through inner joins. A contract whose company or supplier row is missing is
 * therefore left out. The property builds a new IQueryable on each read and runs nothing, so
 * callers filter it, for instance by Id, before enumerating.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ContratoDeFinanciamentoReader
    {
        /// <summary>The financing contracts with the names of the company that took them and of the lender.</summary>
        public IQueryable<ContratoDeFinanciamentoDTO> QueryContratos =>
            from c in Db.GetTable<ContratoDeFinanciamentoEntity>()
            join empresa in Db.GetTable<EmpresaEntity>() on c.IdEmpresa equals empresa.Id
            join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on c.IdFornecedor equals fornecedor.Id
            select new ContratoDeFinanciamentoDTO
            {
                // Apart from the two names, every field is a straight copy of the entity's column.
                // A new column on the entity needs its own assignment here to reach the DTO.
                Id = c.Id, TimeStamp = c.TimeStamp, IdEmpresa = c.IdEmpresa, NomeDaEmpresa = empresa.Nome, IdFornecedor = c.IdFornecedor, NomeDoFornecedor = fornecedor.Nome,
                DataDaContratacao = c.DataDaContratacao, NumeroDoContrato = c.NumeroDoContrato, Objeto = c.Objeto, IdMoeda = c.IdMoeda, IdUnidadeDeNegocio = c.IdUnidadeDeNegocio,
                IdCategoria = c.IdCategoria, ValorTomado = c.ValorTomado, NumeroDeParcelas = c.NumeroDeParcelas, Carencia = c.Carencia, PagaJurosNaCarencia = c.PagaJurosNaCarencia,
                TaxaAnualDeJuros = c.TaxaAnualDeJuros, DataDoPrimeiroVencimento = c.DataDoPrimeiroVencimento, DataDoPrimeiroVencimentoJuros = c.DataDoPrimeiroVencimentoJuros,
                FrequenciaAmortizacoes = c.FrequenciaAmortizacoes, FrequenciaPgtoJuros = c.FrequenciaPgtoJuros, SistemaDeAmortizacao = c.SistemaDeAmortizacao,
                IdContaDebitoCapital = c.IdContaDebitoCapital, IdContaDebitoProvisaoJuros = c.IdContaDebitoProvisaoJuros, IdContaCredito = c.IdContaCredito,
                IdImovelRural = c.IdImovelRural, TaxaDeCambioInicial = c.TaxaDeCambioInicial, ValorTotalDoInvestimento = c.ValorTotalDoInvestimento,
                TipoDeRecurso = c.TipoDeRecurso, Garantia = c.Garantia, FormaDeCobranca = c.FormaDeCobranca
            };
    }
}

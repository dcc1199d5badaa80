/*
 * Defines a payroll event with code, name, category, type and active flag. It has optional debit
 * and credit ledger account ids for each kind of posting: salary, advances, thirteenth salary,
 * vacation, termination, contractors, pro-labore and tax. Only the tax pair is also exposed as
 * resolved ContaContabilBO objects; every other pair stays as ids.
 */
namespace Domain
{
    public class EventoDeFolhaDePagamentoBO : BasicBO
    {
        public string Categoria { get; set; }
        public string Codigo { get; set; }
        public int? IdContaCreditoAdtoDecimoTerceiro { get; set; }
        public int? IdContaCreditoAdtoSalario { get; set; }
        public int? IdContaCreditoAutonomos { get; set; }
        public int? IdContaCreditoDecimoTerceiro { get; set; }
        public int? IdContaCreditoFerias { get; set; }
        /// <summary>
        /// The one credit account id with no matching debit id in this class.
        /// </summary>
        public int? IdContaCreditoLiquidoAPagar { get; set; }
        public int? IdContaCreditoProLabore { get; set; }
        public int? IdContaCreditoRescisao { get; set; }
        public int? IdContaCreditoSalarioMensal { get; set; }
        public int? IdContaCreditoTributo { get; set; }
        public int? IdContaDebitoAdtoDecimoTerceiro { get; set; }
        public int? IdContaDebitoAdtoSalario { get; set; }
        public int? IdContaDebitoAutonomos { get; set; }
        public int? IdContaDebitoDecimoTerceiro { get; set; }
        public int? IdContaDebitoFerias { get; set; }
        public int? IdContaDebitoProLabore { get; set; }
        public int? IdContaDebitoRescisao { get; set; }
        public int? IdContaDebitoSalarioMensal { get; set; }
        public int? IdContaDebitoTributo { get; set; }
        public bool IsAtivo { get; set; }
        public string Nome { get; set; }
        public string Tipo { get; set; }

        /// <summary>The accounts a tax event credits and debits, read through the repositories the object was associated with.</summary>
        public Domain.ContabilidadeGerencial.ContaContabilBO ContaCreditoTributo => IdContaCreditoTributo.HasValue ? Repositorio?.ContasContabeis.ConsultaConta(IdContaCreditoTributo.Value) : null;
        /// <summary>
        /// Returns null when the id is unset or when no Repositorio is associated. Unlike
        /// ItemDeEstoqueBO's lookups, it never creates a repository of its own, so an unassociated
        /// object gives null even when it has an id.
        /// </summary>
        public Domain.ContabilidadeGerencial.ContaContabilBO ContaDebitoTributo => IdContaDebitoTributo.HasValue ? Repositorio?.ContasContabeis.ConsultaConta(IdContaDebitoTributo.Value) : null;
    }
}

/*
 * Holds string constants whose values repeat their names exactly. A property name can then be
 * written once, with its spelling checked by the compiler, wherever code would otherwise type it
 * as text, for instance a PropertyName read by reflection in PropertyCopier.Copia. Nothing ties a
 * constant to a real property: renaming a property leaves the old text here, and reflection
 * lookups with that text then find nothing.
 */
namespace Domain.entity
{
    public class Properties
    {
        public const string DataAgendada = "DataAgendada";
        public const string DataDaUltimaAtualizacao = "DataDaUltimaAtualizacao";
        public const string DataDeEmissao = "DataDeEmissao";
        public const string DataDeReferenciaFinal = "DataDeReferenciaFinal";
        public const string DataDeReferenciaInicial = "DataDeReferenciaInicial";
        public const string DataDoEnvio = "DataDoEnvio";
        public const string DataDoPagamento = "DataDoPagamento";
        /// <summary>
        /// DataDoEnvio and DataEnvio are two different texts, and name lookups and comparisons
        /// match exactly, so use the one that spells the target property.
        /// </summary>
        public const string DataEnvio = "DataEnvio";
        public const string DataVencimento = "DataVencimento";
        public const string Destinatarios = "Destinatarios";
        public const string Email = "Email";
        public const string FormaDePagamento = "FormaDePagamento";
        public const string Id = "Id";
        public const string IdCentroDeCusto = "IdCentroDeCusto";
        public const string IdCliente = "IdCliente";
        public const string IdContaCredito = "IdContaCredito";
        public const string IdEmpresa = "IdEmpresa";
        public const string IdFornecedor = "IdFornecedor";
        public const string IdModeloDoRecibo = "IdModeloDoRecibo";
        public const string IdObrigacao = "IdObrigacao";
        public const string IdUnidadeDeNegocio = "IdUnidadeDeNegocio";
        public const string IdUsuario = "IdUsuario";
        public const string Nome = "Nome";
        public const string NomeDoContato = "NomeDoContato";
        public const string NumeroDoAviso = "NumeroDoAviso";
        public const string NumeroDocumento = "NumeroDocumento";
        public const string Observacao = "Observacao";
        /// <summary>
        /// Observacao and Observacoes likewise differ, and each finds only its own property.
        /// </summary>
        public const string Observacoes = "Observacoes";
        public const string Situacao = "Situacao";
        public const string Texto = "Texto";
        public const string TimeStamp = "TimeStamp";
        public const string ValorDoDesconto = "ValorDoDesconto";
        public const string ValorTotal = "ValorTotal";
    }
}

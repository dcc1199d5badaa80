/*
 * Holds string constants whose values match their own names, so code can pass a property name as
 * text without typing it by hand. A misspelt constant name then fails to compile rather than
 * failing quietly at run time. The class is static and has no behaviour.
 */
namespace DataAccess
{
    public static class Change
    {
        /// <summary>
        /// These are const, so their values are copied into calling code when it compiles; if a
        /// value changes, the callers must be rebuilt to see it.
        /// </summary>
        public const string AmbienteCTe = "AmbienteCTe";
        public const string AmbienteMDFe = "AmbienteMDFe";
        public const string AmbienteNFe = "AmbienteNFe";
        /// <summary>
        /// Ativa and Ativo are separate values that differ only in the last letter, and each one
        /// matches only its own spelling.
        /// </summary>
        public const string Ativa = "Ativa";
        public const string Ativo = "Ativo";
        public const string DataEHoraContingencia = "DataEHoraContingencia";
        public const string Descricao = "Descricao";
        public const string Dose = "Dose";
        public const string DosePorTanque = "DosePorTanque";
        public const string Id = "Id";
        public const string IdContabilista = "IdContabilista";
        public const string IdContaContabil = "IdContaContabil";
        /// <summary>
        /// Unlike the other Id constants, this value starts with a lowercase i, so a case-sensitive
        /// match needs exactly this spelling.
        /// </summary>
        public const string idContaMercadoriasAReceber = "idContaMercadoriasAReceber";
        public const string IdContaOrcamento = "IdContaOrcamento";
        public const string IdCustoDespesa = "IdCustoDespesa";
        public const string IdEmpresa = "IdEmpresa";
        public const string IdEndereco = "IdEndereco";
        public const string IdItemDeEstoque = "IdItemDeEstoque";
        public const string IdLeitura = "IdLeitura";
        public const string IdObjeto = "IdObjeto";
        public const string IdOrdemDeServico = "IdOrdemDeServico";
        public const string IndicadorAtividadeSped = "IndicadorAtividadeSped";
        public const string IsEmissaoDeNFeHabilitada = "IsEmissaoDeNFeHabilitada";
        public const string IsNumeracaoAutomatica = "IsNumeracaoAutomatica";
        public const string IsNumeracaoAutomaticaCTe = "IsNumeracaoAutomaticaCTe";
        public const string IsNumeracaoAutomaticaMDFe = "IsNumeracaoAutomaticaMDFe";
        public const string ModoCTe = "ModoCTe";
        public const string ModoNFe = "ModoNFe";
        public const string Nome = "Nome";
        public const string Numero = "Numero";
        public const string Objeto = "Objeto";
        public const string PerfilEFD = "PerfilEFD";
        public const string PossuiDireitoCreditoIcms = "PossuiDireitoCreditoIcms";
        public const string QuantidadeTotal = "QuantidadeTotal";
        public const string SerieCTe = "SerieCTe";
        public const string SerieMDFe = "SerieMDFe";
        public const string SerieNF = "SerieNF";
        public const string TimeStamp = "TimeStamp";
        public const string ValorLimite = "ValorLimite";
    }
}

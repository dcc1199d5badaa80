/*
 * String constants whose values repeat their names, for use where property names are given as
 * text. The class is not static, so instances can be made, but they carry no state.
 */
namespace Domain.entity
{
    public class zaldelin
    {
        public const string AreaRealizada = "AreaRealizada";
        public const string Ativo = "Ativo";
        public const string Data = "Data";
        public const string DataEHora = "DataEHora";
        /// <summary>
        /// DataEHora, DataEHoraInicio and DataEHoraTermino are three different texts, and each
        /// matches only its own property.
        /// </summary>
        public const string DataEHoraInicio = "DataEHoraInicio";
        public const string DataEHoraTermino = "DataEHoraTermino";
        public const string Email = "Email";
        public const string HorasTrabalhadas = "HorasTrabalhadas";
        public const string HorimetroFinal = "HorimetroFinal";
        public const string HorimetroInicial = "HorimetroInicial";
        /// <summary>
        /// Id, Nome, Email, IdUsuario, Observacoes and TimeStamp have the same text as in
        /// Properties, so either class's constant compares equal and finds the same property.
        /// </summary>
        public const string Id = "Id";
        public const string IdCombustivel = "IdCombustivel";
        public const string IdContratoDeVenda = "IdContratoDeVenda";
        /// <summary>
        /// IdImplemento1 and IdImplemento2 are separate names, because the digit is part of the
        /// text.
        /// </summary>
        public const string IdImplemento1 = "IdImplemento1";
        public const string IdImplemento2 = "IdImplemento2";
        public const string IdLavoura = "IdLavoura";
        public const string IdLocalDeAbastecimento = "IdLocalDeAbastecimento";
        public const string IdMaquina = "IdMaquina";
        public const string IdMoeda = "IdMoeda";
        public const string IdOperador = "IdOperador";
        public const string IdOrdemDeServico = "IdOrdemDeServico";
        public const string IdPerfil = "IdPerfil";
        public const string IdUsuario = "IdUsuario";
        public const string IdUsuarioGestor = "IdUsuarioGestor";
        public const string Nome = "Nome";
        public const string Observacoes = "Observacoes";
        public const string PercentagemRealizada = "PercentagemRealizada";
        public const string Quantidade = "Quantidade";
        public const string QuantidadeDeCombustivel = "QuantidadeDeCombustivel";
        public const string Senha = "Senha";
        public const string TimeStamp = "TimeStamp";
        public const string ValorAlcadaCompras = "ValorAlcadaCompras";
        public const string ValorCompra = "ValorCompra";
        public const string ValorEstimado = "ValorEstimado";
        public const string ValorVenda = "ValorVenda";
    }
}

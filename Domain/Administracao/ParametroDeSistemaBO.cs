using System;
using System.Globalization;
using Infra.TypeExtension;

namespace Domain.Administracao
{
    /// <summary>A system parameter: a named value kept as text, read as the type each caller needs (empty or unreadable: the type's default).</summary>
    public class ParametroDeSistemaBO : Domain.BasicBO
    {
        public string Descricao { get; set; }
        public string Nome { get; set; }
        public bool Protegido { get; set; }
        public string Valor { get; set; }

        public bool ValorAsBool => Valor.ConvertToBoolean();

        public int ValorAsInt => ValorAsNulableInt ?? 0;

        public int? ValorAsNulableInt => int.TryParse(Valor?.Trim(), out var valor) ? valor : (int?)null;

        public decimal ValorAsDecimal => decimal.TryParse(Valor?.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out var valor) ? valor : 0m;

        public DateTime ValorAsDateTime => ValorAsNullableDateTime ?? DateTime.MinValue;

        /// <summary>Dates are kept as dd/MM/yyyy (AtualizaParametro).</summary>
        public DateTime? ValorAsNullableDateTime =>
            DateTime.TryParseExact(Valor?.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var data) ? data : (DateTime?)null;
    }
}

using System.Linq;
namespace DataTransfer.DTO
{
    public class MyDate
    {
        /// <summary>The date of that day, month and year; a day past the month's end falls on its last day.</summary>
        public static System.DateTime GetNewDate(int dia, int mes, int ano) => new System.DateTime(ano, mes, System.Math.Min(dia, System.DateTime.DaysInMonth(ano, mes)));

        /// <summary>The last day of that month and year.</summary>
        public static System.DateTime UltimoDiaDoMes(int mes, int ano) => new System.DateTime(ano, mes, System.DateTime.DaysInMonth(ano, mes));

        /// <summary>The earlier and the later of two dates that may be missing (null only when both are).</summary>
        public static System.DateTime? Min(System.DateTime? a, System.DateTime? b) => !a.HasValue ? b : !b.HasValue ? a : (a < b ? a : b);
        public static System.DateTime? Max(System.DateTime? a, System.DateTime? b) => !a.HasValue ? b : !b.HasValue ? a : (a > b ? a : b);

        /// <summary>The Sunday that starts the date's week, and the Saturday that ends it.</summary>
        public System.DateTime AjustaParaInicioDaSemana(System.DateTime data) => data.Date.AddDays(-(int)data.DayOfWeek);
        public System.DateTime AjustaParaFimDaSemana(System.DateTime data) => AjustaParaInicioDaSemana(data).AddDays(6);

        /// <summary>The fortnights of a month: days 1 to 15 and 16 to the month's end.</summary>
        public System.DateTime AjustaParaInicioDaQuinzena(System.DateTime data) => new System.DateTime(data.Year, data.Month, data.Day <= 15 ? 1 : 16);
        public System.DateTime AjustaParaFimDaQuinzena(System.DateTime data) => data.Day <= 15 ? new System.DateTime(data.Year, data.Month, 15) : UltimoDiaDoMes(data.Month, data.Year);
        public System.DateTime AjustaParaInicioDaProximaQuinzena(System.DateTime data) => data.Day <= 15 ? new System.DateTime(data.Year, data.Month, 16) : new System.DateTime(data.Year, data.Month, 1).AddMonths(1);

        private static readonly int[] feriadosNacionais = { 101, 421, 501, 907, 1012, 1102, 1115, 1225 };

        /// <summary>A working day: not on a weekend nor on a fixed national holiday.</summary>
        public bool IsDiaUtil(System.DateTime data) =>
            data.DayOfWeek != System.DayOfWeek.Saturday && data.DayOfWeek != System.DayOfWeek.Sunday && !feriadosNacionais.Contains(data.Month * 100 + data.Day);

        /// <summary>Data escrita como nos arquivos de retorno bancário (ddMMaa ou ddMMaaaa, com ou sem barras); null se vazia ou zerada.</summary>
        public static System.DateTime? FromString(string texto)
        {
            var digitos = new string((texto ?? "").Where(char.IsDigit).ToArray());
            if (digitos.Length == 0 || digitos.All(c => c == '0')) return null;
            var formato = digitos.Length == 6 ? "ddMMyy" : digitos.Length == 8 ? "ddMMyyyy" : null;
            if (formato == null) throw new System.FormatException($"Data inválida: {texto}");
            return System.DateTime.ParseExact(digitos, formato, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

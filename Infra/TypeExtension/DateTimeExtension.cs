using System;
using System.Globalization;

namespace Infra.TypeExtension
{
    public static class DateTimeExtension
    {
        private static readonly CultureInfo brasil = new CultureInfo("pt-BR");

        public static int DiferencaEmDias(this DateTime inicio, DateTime fim)
        {
            return (int)(fim.Date - inicio.Date).TotalDays;
        }

        /// <summary>Months from the start's month to the end's, counting both (January to March gives 3).</summary>
        public static int DiferencaEmMeses(this DateTime inicio, DateTime fim)
        {
            return (fim.Year - inicio.Year) * 12 + fim.Month - inicio.Month + 1;
        }

        public static int SemanaDoAno(this DateTime data, DayOfWeek primeiroDiaDaSemana)
        {
            return brasil.Calendar.GetWeekOfYear(data, CalendarWeekRule.FirstDay, primeiroDiaDaSemana);
        }

        /// <summary>The date written out, as in "10 de dezembro de 2026".</summary>
        public static string ToStringWithMonthName(this DateTime data)
        {
            return data.ToString("d 'de' MMMM 'de' yyyy", brasil);
        }
    }
}

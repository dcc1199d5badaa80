using System;
using System.Globalization;

namespace DataTransfer.DTO
{
    /// <summary>A month of a year, written "MM/yyyy" (as the reports' month filters are), that can be stepped forward.</summary>
    public class MyMonthAndYear
    {
        private DateTime primeiroDia;

        public MyMonthAndYear(string mesEAno)
        {
            if (!DateTime.TryParseExact(mesEAno?.Trim(), new[] { "MM/yyyy", "M/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out primeiroDia))
                throw new ArgumentException($"Mês inválido: \"{mesEAno}\" (use mm/aaaa)!");
        }

        public int Mes => primeiroDia.Month;
        public int Ano => primeiroDia.Year;

        public bool IsBefore(MyMonthAndYear outro) => primeiroDia < outro.primeiroDia;

        public void AddMonths(int meses) => primeiroDia = primeiroDia.AddMonths(meses);

        public override string ToString() => primeiroDia.ToString("MM/yyyy", CultureInfo.InvariantCulture);
    }
}

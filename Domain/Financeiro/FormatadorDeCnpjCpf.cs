using System.Linq;

namespace Domain.Financeiro
{
    public class FormatadorDeCnpjCpf
    {
        /// <summary>Devolve só os dígitos de um CNPJ/CPF digitado com pontos, barra e traço ("12.345.678/0001-90" -> "12345678000190").</summary>
        public string RemoveFormatacao(string cnpjCpf)
        {
            return new string((cnpjCpf ?? "").Where(char.IsDigit).ToArray());
        }

        /// <summary>Writes a CNPJ (14 digits) as 00.000.000/0000-00 and a CPF (11 digits) as 000.000.000-00; anything else comes back as given.</summary>
        public string Formata(string cnpjCpf)
        {
            var d = RemoveFormatacao(cnpjCpf);
            if (d.Length == 14) return $"{d.Substring(0, 2)}.{d.Substring(2, 3)}.{d.Substring(5, 3)}/{d.Substring(8, 4)}-{d.Substring(12)}";
            if (d.Length == 11) return $"{d.Substring(0, 3)}.{d.Substring(3, 3)}.{d.Substring(6, 3)}-{d.Substring(9)}";
            return cnpjCpf;
        }
    }
}

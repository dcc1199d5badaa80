/*
 * Extension methods over strings and lists that parse, cut, pad and join text, and split a list
 * into fixed-size groups; most forward to Left or to MyString.
 */
using System.Collections.Generic;
using System.Linq;

namespace Infra.TypeExtension
{
    public static class StringExtension
    {
        /// <summary>
        /// Surrounding spaces are ignored, so " 42 " gives 42; null or non-numeric text throws.
        /// </summary>
        public static int ToInt(this string texto)
        {
            return int.Parse(texto.Trim());
        }

        public static bool IsInt(this string texto)
        {
            return int.TryParse(texto?.Trim(), out _);
        }

        public static bool ConvertToBoolean(this string texto)
        {
            // Case and surrounding spaces are ignored; null and any other text, such as "N" or
            // "2", give false.
            switch ((texto ?? string.Empty).Trim().ToUpper())
            {
                case "TRUE":
                case "1":
                case "S":
                case "SIM":
                    return true;
                default:
                    return false;
            }
        }

        public static string Left(this string texto, int tamanho)
        {
            // Null stays null, and text no longer than the length comes back whole;
            // "abcdef".Left(3) gives "abc".
            return texto == null || texto.Length <= tamanho ? texto : texto.Substring(0, tamanho);
        }

        public static string Truncate(this string texto, int tamanho)
        {
            return texto.Left(tamanho);
        }

        public static string LimitLength(this string texto, int tamanho)
        {
            return texto.Left(tamanho);
        }

        /// <summary>The text padded on the right with the filler up to the length ("".Complete(6, " ") gives six spaces).</summary>
        public static string Complete(this string texto, int tamanho, string preenchimento)
        {
            var resultado = texto ?? string.Empty;
            while (resultado.Length < tamanho) resultado += preenchimento;
            return resultado;
        }

        public static string RemoveNonNumericChars(this string texto)
        {
            return texto == null ? null : new string(texto.Where(char.IsDigit).ToArray());
        }

        public static string Capitalize(this string texto)
        {
            return MyString.Capitalize(texto);
        }

        public static string Formatted(this int valor, string formato)
        {
            return valor.ToString(formato);
        }

        public static string FromList<T>(this List<T> itens, string separador)
        {
            return MyString.FromList(itens, separador);
        }

        public static string ToSeparatedString<T>(this IEnumerable<T> itens)
        {
            return MyString.FromList(itens, ", ");
        }

        public static string ToSeparatedString<T>(this IEnumerable<T> itens, string separador)
        {
            // Unlike the overload above, a null list is not turned into an empty string; it goes
            // straight to string.Join, which throws.
            return string.Join(separador, itens);
        }

        /// <summary>The list cut in groups of at most the given size (keeps SQL IN lists under the server's parameter limit).</summary>
        public static List<List<T>> Split<T>(this List<T> itens, int tamanho)
        {
            var grupos = new List<List<T>>();
            // Steps by the group size, and the last group takes what is left: five items in groups
            // of 2 give [1,2], [3,4], [5]. An empty list gives no groups.
            for (var i = 0; i < itens.Count; i += tamanho)
                grupos.Add(itens.GetRange(i, System.Math.Min(tamanho, itens.Count - i)));
            return grupos;
        }
    }
}

/*
 * Static string helpers that join a sequence with a separator (a null sequence gives an empty
 * string), repeat text, build runs of spaces and upper-case the first character; FromArray only
 * forwards to FromList.
 */
using System.Collections.Generic;
using System.Linq;

namespace Infra.TypeExtension
{
    /// <summary>String helpers of the reports: joined lists and indentation.</summary>
    public static class MyString
    {
        public static string FromList<T>(IEnumerable<T> itens, string separador)
        {
            return itens == null ? string.Empty : string.Join(separador, itens);
        }

        public static string FromArray<T>(IEnumerable<T> itens, string separador)
        {
            return FromList(itens, separador);
        }

        public static string Repeat(int vezes, string texto)
        {
            return string.Concat(Enumerable.Repeat(texto, vezes));
        }

        public static string Spaces(int quantidade)
        {
            return new string(' ', quantidade);
        }

        public static string Capitalize(string texto)
        {
            // Null and empty text come back as they are; only the first character changes, so
            // "abc" gives "Abc".
            return string.IsNullOrEmpty(texto) ? texto : char.ToUpper(texto[0]) + texto.Substring(1);
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.Funcoes
{
    /// <summary>Numbers a typist could have meant: the number itself, every number one digit away, and every swap of two adjacent digits.</summary>
    public class GeradorDeNumerosSemelhantes
    {
        public List<int> Gera(int numero)
        {
            var digitos = numero.ToString();
            var semelhantes = new HashSet<int> { numero };
            for (var i = 0; i < digitos.Length; i++)
            {
                for (var d = '0'; d <= '9'; d++)
                    adiciona(semelhantes, digitos.Substring(0, i) + d + digitos.Substring(i + 1));
                if (i + 1 < digitos.Length)
                    adiciona(semelhantes, digitos.Substring(0, i) + digitos[i + 1] + digitos[i] + digitos.Substring(i + 2));
            }
            return semelhantes.OrderBy(n => n).ToList();
        }

        private static void adiciona(HashSet<int> semelhantes, string texto)
        {
            if (int.TryParse(texto, out var n) && n > 0) semelhantes.Add(n);
        }
    }
}

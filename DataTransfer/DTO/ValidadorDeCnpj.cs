using System.Linq;

namespace DataTransfer.DTO
{
    public class ValidadorDeCnpj
    {
        /// <summary>Um CNPJ válido: 14 dígitos (a pontuação é ignorada), não todos iguais, com os dois dígitos verificadores do módulo 11.</summary>
        public static bool Valida(string cnpj)
        {
            var digitos = (cnpj ?? "").Where(char.IsDigit).Select(c => c - '0').ToArray();
            if (digitos.Length != 14 || digitos.All(d => d == digitos[0])) return false;
            return digitos[12] == Verificador(digitos, 12) && digitos[13] == Verificador(digitos, 13);
        }

        private static int Verificador(int[] digitos, int posicao)
        {
            var soma = 0;
            for (int i = posicao - 1, peso = 2; i >= 0; i--, peso = peso == 9 ? 2 : peso + 1)
                soma += digitos[i] * peso;
            var resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }
    }
}

using System.Linq;

namespace Constants.VO
{
    /// <summary>A database error the user gets a plain message for: the text the server's message holds and the message to show.</summary>
    public class ExcecaoVO
    {
        public string Trecho { get; }
        public string Mensagem { get; }

        public ExcecaoVO(string trecho, string mensagem) { Trecho = trecho; Mensagem = mensagem; }

        public static readonly ExcecaoVO[] Conhecidas =
        {
            new ExcecaoVO("DUPLICATE KEY", "Registro já cadastrado!"),
            new ExcecaoVO("UNIQUE", "Registro já cadastrado!"),
            new ExcecaoVO("FOREIGN KEY", "Registro vinculado a outro cadastro: operação não permitida!"),
            new ExcecaoVO("CANNOT INSERT THE VALUE NULL", "Informação obrigatória não preenchida!"),
            new ExcecaoVO("TRUNCATED", "Texto maior que o permitido!")
        };

        /// <summary>The known error whose text the message holds; else one that passes the message on as it is.</summary>
        public static ExcecaoVO RecuperaExcecaoCompativel(string mensagem) =>
            Conhecidas.FirstOrDefault(e => (mensagem ?? "").ToUpper().Contains(e.Trecho)) ?? new ExcecaoVO(null, mensagem);
    }
}

namespace DataTransfer.DTO
{
    /// <summary>A search the client asks for: the field searched (Campo) and the text typed (Conteudo).</summary>
    public class ArgumentosParaBuscaDTO
    {
        public string Campo { get; set; }
        public string Conteudo { get; set; }

        /// <summary>The text as a number, or null where it is not one.</summary>
        public int? ConteudoAsNullableInt => int.TryParse((Conteudo ?? "").Trim(), out var numero) ? numero : (int?)null;

        /// <summary>The text trimmed and in capitals, for searches that ignore case.</summary>
        public string ConteudoEmMaiusculas => (Conteudo ?? "").Trim().ToUpper();
    }
}

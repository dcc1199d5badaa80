namespace Domain.Vendas
{
    /// <summary>The kinds of document of the LCDPR (Livro Caixa Digital do Produtor Rural): a record's CodigoDoTipoDeDocumento.</summary>
    public class TipoDeDocumentoLCDPRVO
    {
        public static readonly TipoDeDocumentoLCDPRVO Outros = new TipoDeDocumentoLCDPRVO { Codigo = "6", Nome = "Outros" };

        public string Codigo { get; set; }
        public string Nome { get; set; }
    }
}

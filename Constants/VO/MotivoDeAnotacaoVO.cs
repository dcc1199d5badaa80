namespace Constants.VO
{
    /// <summary>The reasons of an annotation (Anotacao.IdMotivo): the justifications for a document missing from a supplier invoice
    /// that a billable needs (as counted by view_contagemDeJustificativasPorNFDeFornecedor).</summary>
    public class MotivoDeAnotacaoVO
    {
        public static readonly MotivoDeAnotacaoVO JustificativaAusenciaNFPdf = new MotivoDeAnotacaoVO { Id = 1, Nome = "Justificativa de ausência do PDF da NF" };
        public static readonly MotivoDeAnotacaoVO JustificativaAusenciaNFXml = new MotivoDeAnotacaoVO { Id = 2, Nome = "Justificativa de ausência do XML da NF" };
        public static readonly MotivoDeAnotacaoVO JustificativaAusenciaRSE = new MotivoDeAnotacaoVO { Id = 3, Nome = "Justificativa de ausência da RSE" };

        public int Id { get; set; }
        public string Nome { get; set; }

        public override string ToString() => Nome;
    }
}

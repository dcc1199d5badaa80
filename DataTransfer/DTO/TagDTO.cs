/*
 * A named tag with its allowed values and its associations to screens (Tela), each association
 * carrying a label and a required flag. Every child points back to the tag through IdTag.
 */
namespace DataTransfer.DTO
{
    public class TagDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.TagDTO.Associacao> Associacoes { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.TagDTO.ValorDeTag> Valores { get; set; }

        /// <summary>Passa o Id da tag (conhecido depois de salva) aos seus valores e associações.</summary>
        public void PropagaId()
        {
            // The null-conditional skips a list that is null, so a tag with no values or
            // associations does not throw. Each element's IdTag is overwritten, whatever it held
            // before.
            Valores?.ForEach(v => v.IdTag = Id);
            Associacoes?.ForEach(a => a.IdTag = Id);
        }

        public class Associacao
        {
            public int Id { get; set; }
            public int IdTag { get; set; }
            public bool Obrigatorio { get; set; }
            public string Rotulo { get; set; }
            public string Tela { get; set; }
        }

        public class ValorDeTag
        {
            public int Id { get; set; }
            public int IdTag { get; set; }
            public string Valor { get; set; }
        }
    }
}

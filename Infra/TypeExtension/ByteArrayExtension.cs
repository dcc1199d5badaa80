namespace Infra.TypeExtension
{
    public static class ByteArrayExtension
    {
        /// <summary>A row version as a number (its low four bytes, most significant first): later writes give larger numbers.</summary>
        public static int ConvertToInt(this byte[] versao)
        {
            if (versao == null || versao.Length == 0) return 0;
            var valor = 0;
            for (var i = System.Math.Max(0, versao.Length - 4); i < versao.Length; i++)
                valor = (valor << 8) | versao[i];
            return valor;
        }
    }
}

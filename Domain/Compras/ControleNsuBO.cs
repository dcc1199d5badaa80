/*
 * Keeps the last NSU, as text, for each recipient CNPJ/CPF.
 */
namespace Domain.Compras
{
    public class ControleNsuBO : BasicBO
    {
        public string CnpjCpfDestinatario { get; set; }
        public string UltimoNsu { get; set; }
    }
}

/*
 * Exposes the bank slips as a query that copies every stored column into the DTO with no joins.
 * The bank, account, payer address and amounts are therefore those saved on the slip itself, not
 * current values from the linked account or receivable.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class BoletoBancarioReader
    {
        IQueryable<BoletoBancarioDTO> QueryBoletos =>
            from b in Db.GetTable<BoletoBancarioEntity>()
            select new BoletoBancarioDTO
            {
                // ValorFinal is copied as stored and not recomputed here from Valor, the rebate,
                // discount, interest, fine and other additions. NossoNumero and
                // NossoNumeroCompleto are both stored values, and neither is derived from the
                // other here. Both CNPJDoSacado and CPFDoSacado are passed on, so consumers pick
                // the one that applies.
                Id = b.Id, IdContaCorrente = b.IdContaCorrente, IdEmpresa = b.IdEmpresa, IdContaAReceber = b.IdContaAReceber,
                CodigoDoBanco = b.CodigoDoBanco, CodigoDaAgencia = b.CodigoDaAgencia, NumeroDaContaCorrente = b.NumeroDaContaCorrente,
                CodigoDoCedente = b.CodigoDoCedente, CodigoDaCarteiraDeCobranca = b.CodigoDaCarteiraDeCobranca, NossoNumero = b.NossoNumero,
                NossoNumeroCompleto = b.NossoNumeroCompleto, NumeroDocumento = b.NumeroDocumento, TipoDeDocumento = b.TipoDeDocumento,
                Aceite = b.Aceite, Demonstrativo = b.Demonstrativo, InstrucoesCaixa = b.InstrucoesCaixa, NomeDoSacado = b.NomeDoSacado,
                CNPJDoSacado = b.CNPJDoSacado, CPFDoSacado = b.CPFDoSacado, LogradouroDoSacado = b.LogradouroDoSacado,
                NumeroDoEnderecoDoSacado = b.NumeroDoEnderecoDoSacado, ComplementoDoEnderecoDoSacado = b.ComplementoDoEnderecoDoSacado,
                BairroDoSacado = b.BairroDoSacado, NomeDoMunicipioDoSacado = b.NomeDoMunicipioDoSacado, SiglaDoEstadoDoSacado = b.SiglaDoEstadoDoSacado,
                CepDoSacado = b.CepDoSacado, EmailDoSacado = b.EmailDoSacado, DataDoDocumento = b.DataDoDocumento, DataDeVencimento = b.DataDeVencimento,
                Valor = b.Valor, ValorAbatimento = b.ValorAbatimento, ValorDesconto = b.ValorDesconto, ValorJuros = b.ValorJuros, ValorMulta = b.ValorMulta,
                ValorOutrosAcrescimos = b.ValorOutrosAcrescimos, ValorFinal = b.ValorFinal, IsProtestar = b.IsProtestar, DiasProtesto = b.DiasProtesto,
                IdBeneficiarioFinal = b.IdBeneficiarioFinal
            };
    }
}

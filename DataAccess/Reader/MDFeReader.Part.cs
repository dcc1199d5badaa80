/*
 * Provides two public, deferred queries for manifest (MDFe) details: its vehicles and its
 * invoices. Both carry IdMDFe, so a caller can narrow either one to a single manifest.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class MDFeReader
    {
        /// <summary>
        /// The vehicle register is an inner join, so a link to a vehicle that no longer exists is
        /// dropped. Plate, RENAVAM, tare, capacities and body data come from the register, while
        /// the owner comes from the manifest link.
        /// </summary>
        public IQueryable<MDFeDTO.Veiculo> QueryVeiculos =>
            from veiculoDoMDFe in Db.GetTable<VeiculoDeMDFeEntity>()
            join veiculo in Db.GetTable<VeiculoEntity>() on veiculoDoMDFe.IdVeiculo equals veiculo.Id
            select new MDFeDTO.Veiculo
            {
                // Id is the id of the manifest–vehicle link row, not the vehicle's own id, which
                // is IdVeiculo.
                Id = veiculoDoMDFe.Id,
                IdMDFe = veiculoDoMDFe.IdMDFe,
                IdVeiculo = veiculoDoMDFe.IdVeiculo,
                IdProprietario = veiculoDoMDFe.IdProprietario,
                Placa = veiculo.Placa,
                Renavam = veiculo.Renavam,
                IsVeiculoDeTracao = veiculo.IsVeiculoDeTracao,
                Tara = veiculo.Tara,
                CapacidadeKg = veiculo.CapacidadeKg,
                CapacidadeM3 = veiculo.CapacidadeM3,
                TipoDeRodado = veiculo.TipoDeRodado,
                TipoDeCarroceria = veiculo.TipoDeCarroceria
            };

        /// <summary>
        /// Has no join: every field, including the access key, number and unloading municipality,
        /// is read from the manifest-note row itself. A row can point to an outgoing invoice, an
        /// incoming one, or both ids.
        /// </summary>
        public IQueryable<MDFeDTO.NotaFiscal> QueryNotasFiscais =>
            Db.GetTable<NotaFiscalDeMDFeEntity>().Select(nota => new MDFeDTO.NotaFiscal
            {
                Id = nota.Id,
                IdMDFe = nota.IdMDFe,
                IdNotaFiscalDeSaida = nota.IdNotaFiscalDeSaida,
                IdNotaFiscalDeEntrada = nota.IdNotaFiscalDeEntrada,
                CodigoDoMunicipioDescarga = nota.CodigoDoMunicipioDescarga,
                NomeDoMunicipioDescarga = nota.NomeDoMunicipioDescarga,
                ChaveDeAcesso = nota.ChaveDeAcesso,
                NumeroNotaFiscal = nota.NumeroNotaFiscal,
                SerieNotaFiscal = nota.SerieNotaFiscal,
                DataDeEmissao = nota.DataDeEmissao,
                Quantidade = nota.Quantidade,
                Valor = nota.Valor
            });
    }
}

/*
 * Reads ingredient usage per feed batch from a database view for a date range and copies each row
 * into a DTO item. The rows are ordered by production date, ingredient name and batch number, and
 * Normaliza is applied to the list before it is returned.
 */
using System;
using Infra.Constants;
using System.Data.SqlClient;
using System.Linq;
using DataTransfer.DTO;
using DataAccess.DBView;
using MySql.Data.MySqlClient;

namespace DataAccess.Reader
{
    public class ConsumoDeIngredientesDeRacoesReader : BasicReader
    {
        /// <summary>
        /// The result object is created once per reader instance, so each call to ListaConsumo
        /// replaces its Itens and returns that same object.
        /// </summary>
        private readonly ConsumoDeIngredientesDeRacoesDTO consumo =
            new ConsumoDeIngredientesDeRacoesDTO();

        public ConsumoDeIngredientesDeRacoesDTO ListaConsumo(DateTime dataInicial, DateTime dataFinal)
        {
            var query =
                from ingrediente in Db.GetTable<IngredienteDeBateladaDBView>()
                where
                    ingrediente.DataDeProducao.Date >= dataInicial.Date &&
                    ingrediente.DataDeProducao.Date <= dataFinal.Date
                orderby
                    ingrediente.DataDeProducao, 
                    ingrediente.NomeDoIngrediente, 
                    ingrediente.NumeroDaBatelada
                select new ConsumoDeIngredientesDeRacoesDTO.Item
                {
                    AbreviaturaDaUnidadeDoIngrediente = ingrediente.AbreviaturaDaUnidadeDoIngrediente,
                    AbreviaturaDaUnidadeDoProduto = ingrediente.AbreviaturaDaUnidadeDoProduto,
                    DataAtualizacao = ingrediente.DataAtualizacao,
                    DataDeEmissaoDoPedido = ingrediente.DataDeEmissaoDoPedido,
                    DataDeProducao = ingrediente.DataDeProducao,
                    IdGranja = ingrediente.IdGranja,
                    IdIngrediente = ingrediente.IdIngrediente,
                    IdProduto = ingrediente.IdProduto,
                    NomeDaGranja = ingrediente.NomeDaGranja,
                    NomeDoIngrediente = ingrediente.NomeDoIngrediente,
                    NomeDoProduto = ingrediente.NomeDoProduto,
                    NumeroDaBatelada = ingrediente.NumeroDaBatelada,
                    NumeroDoPedido = ingrediente.NumeroDoPedido,
                    QuantidadeDeIngredienteUtilizada = ingrediente.QuantidadeDeIngredienteUtilizada,
                    QuantidadeDestinada = ingrediente.QuantidadeDestinada,
                    QuantidadePedida = ingrediente.QuantidadePedida,
                    QuantidadeProduzida = ingrediente.QuantidadeProduzida
                };

            consumo.Itens = query.ToList();
            // Normaliza runs after Itens is assigned, so it sees the full loaded list.
            consumo.Normaliza();

            return consumo;
        }
    }
}

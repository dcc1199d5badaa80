using System;
using DataAccess.Entity;
using Domain.entity;

namespace Tests
{
    /// <summary>Storage places and stock movements as the stock save jobs write them, for the readers of the crop views built on them.</summary>
    internal static class Estoques
    {
        /// <summary>
        /// Named after the company id, so two places of one company get the same name.
        /// </summary>
        internal static int Local(Work w, int empresa, int? unidade = null) => w.Seed(new LocalDeArmazenagemEntity { Nome = "Local " + empresa, IdEmpresa = empresa, IdUnidadeDeNegocio = unidade }).Id;

        /// <summary>
        /// Every movement is dated 2024-10-01 and stamped with the test's user.
        /// </summary>
        internal static void Movimento(Work w, string origem, int idOrigem, int local, int item, string natureza, decimal quantidade, decimal valor) => w.Seed(new MovimentoDeEstoque
        {
            Origem = origem, IdOrigem = idOrigem, IdLocal = local, IdItem = item, IdUsuario = w.Db.IdUsuario, Natureza = natureza, Quantidade = quantidade,
            Valor = valor, DataReferencia = new DateTime(2024, 10, 1), DataEHora = DateTime.Now
        });
    }
}

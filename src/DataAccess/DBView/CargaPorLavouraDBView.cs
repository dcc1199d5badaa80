/*
 * Maps rows of view_cargaPorLavoura to objects that LINQ to SQL fills column by column using the
 * property names. Without a primary key, the DataContext treats them as read-only query results.
 * The first three members are plain, and all the others are virtual, so a subclass can override
 * them.
 */
namespace DataAccess.DBView
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name = "view_cargaPorLavoura")]
    public class CargaPorLavouraDBView
    {

        /// <summary>
        /// The first three ids are non-nullable ints, so a row where the view yields NULL for any
        /// of them throws when materialized.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCultura { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnoAgricola { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdDocumento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual string TipoDeDocumento { get; set; }

        /// <summary>
        /// IdEmpresa, NumeroRomaneio and the three weight columns are int?, so a NULL from the view
        /// arrives as null rather than failing.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual int? IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual string NomeDaEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual string AnoAgricola { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual string Safra { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual int? NumeroRomaneio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual string NotaFiscal { get; set; }

        /// <summary>
        /// Data and Area are non-nullable value types, so the view must supply a value for them in
        /// every row.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual DateTime Data { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual string PlacaDoVeiculo { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual string NomeDoMotorista { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual string Fazenda { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual string Talhao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual string Variedade { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual decimal Area { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual string Destino { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual int? PesoLiquido { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual int? PesoDescontado { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public virtual int? PesoLimpoSeco { get; set; }
    }
}

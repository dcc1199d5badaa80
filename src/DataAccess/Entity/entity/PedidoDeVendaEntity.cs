/*
 * Maps rows of the PedidoDeVenda table through LINQ to SQL attributes: a generated key, a row
 * version, links to IdEmpresa and IdCliente, an emission date and an order number. Each setter
 * writes its backing field and calls OnPropertyChanged only when the incoming value differs from
 * the stored one. The class has no behaviour beyond this change-detecting state.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table( Name = "PedidoDeVenda" )]
    public class PedidoDeVendaEntity : BasicEntity
    {
        #region campos

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int id;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private byte[] timeStamp;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int idEmpresa;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int idCliente;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private DateTime dataDeEmissao;

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string numeroDoPedido;

        #endregion campos

        #region propriedades

        /// <summary>
        /// The key is produced by the database on insert and LINQ to SQL assigns it back here
        /// afterwards.
        /// </summary>
        [Column( IsPrimaryKey = true, IsDbGenerated = true )]
        public override int Id
        {
            get { return id; }
            set
            {
                if ( id != value )
                {
                    id = value;
                    OnPropertyChanged( PropertyNames.Id );
                }
            }
        }

        /// <summary>
        /// LINQ to SQL compares this version column on update and delete to detect concurrent
        /// edits. Because Equals on arrays checks references, a fresh array with identical content
        /// still notifies.
        /// </summary>
        [Column( IsVersion = true )]
        public override byte[] TimeStamp
        {
            get { return timeStamp; }
            set
            {
                if ( !Equals( timeStamp, value ) )
                {
                    timeStamp = value;
                    OnPropertyChanged( PropertyNames.TimeStamp );
                }
            }
        }

        [Column]
        public int IdEmpresa
        {
            get { return idEmpresa; }
            set
            {
                if ( idEmpresa != value )
                {
                    idEmpresa = value;
                    OnPropertyChanged( PropertyNames.IdEmpresa );
                }
            }
        }

        [Column]
        public int IdCliente
        {
            get { return idCliente; }
            set
            {
                if ( idCliente != value )
                {
                    idCliente = value;
                    OnPropertyChanged( PropertyNames.IdCliente );
                }
            }
        }

        /// <summary>
        /// DateTime.Equals compares ticks only and ignores Kind, so the same ticks marked Local
        /// instead of Unspecified raise no notification.
        /// </summary>
        [Column]
        public DateTime DataDeEmissao
        {
            get { return dataDeEmissao; }
            set
            {
                if ( !DateTime.Equals( dataDeEmissao, value ) )
                {
                    dataDeEmissao = value;
                    OnPropertyChanged( PropertyNames.DataDeEmissao );
                }
            }
        }

        /// <summary>
        /// Ordinal comparison: "pv1" and "PV1" differ and notify, while null assigned over null
        /// does not.
        /// </summary>
        [Column]
        public string NumeroDoPedido
        {
            get { return numeroDoPedido; }
            set
            {
                if ( !string.Equals( numeroDoPedido, value, StringComparison.Ordinal ) )
                {
                    numeroDoPedido = value;
                    OnPropertyChanged( PropertyNames.NumeroDoPedido );
                }
            }
        }

        #endregion propriedades
    }
}

/*
 * Maps one row of the RacaAnimal table for LINQ to SQL, with private fields behind an Id key, a
 * TimeStamp row version and a Nome column. Each setter writes its field and calls
 * OnPropertyChanged with the matching PropertyNames constant only when the new value differs, so
 * assigning an equal value leaves the entity silent.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;           // for INotifyPropertyChanged
using System.Runtime.CompilerServices; // for CallerMemberName 
using System.Xml;                      //for to CDataContent

using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Common;
using Domain.entity;
using MobileDataTransfer.Login;
using Domain.Util;
using Constants;

namespace DataAccess.Entity
{
	/// <summary>
    ///  raça de animal
    /// </summary>
    [Table(Name="RacaAnimal")]
    public class RacaAnimalEntity : BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from the debugger so watch windows show only the mapped
        /// properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nome;

        /// <summary>
        ///	Identificador único gerado pelo Banco de Dados. Chave de pesquisa para esta tabela.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id {
            get {
                return this.id;
            }
            set {
                 // Id is database generated, so after an insert LINQ to SQL writes the new key
                 // through this setter, and because it differs from the default 0 a change is
                 // raised.
                 if ((this.id != value)) 
                 { 
                        this.id = value;
			            OnPropertyChanged(PropertyNames.Id);
                 }
            }
        }
        /// <summary>
        ///	Os dados desta linha foram modificados?
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this.timeStamp;
            }
            set {
                 // Arrays compare by reference here, so a new byte array holding the same bytes
                 // still counts as a change and raises the notification; the version value is used
                 // by LINQ to SQL for its concurrency check on update.
                 if ((this.timeStamp != value)) 
                 { 
                        this.timeStamp = value;
			            OnPropertyChanged(PropertyNames.TimeStamp);
                 }
            }
        }
        /// <summary>
        ///	nome da raça de animal
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Nome {
            get {
                return this.nome;
            }
            set {
                 // Strings compare by value, so changing null to an empty string raises a change
                 // while assigning an equal string from another source does not.
                 if ((this.nome != value)) 
                 { 
                        this.nome = value;
			            OnPropertyChanged(PropertyNames.Nome);
                 }
            }
        }
    }
}

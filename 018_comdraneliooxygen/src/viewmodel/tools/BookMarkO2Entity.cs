/*
 * Represents a bookmarked entity by its data type, Id and Name, plus a group node and group
 * status. It can be serialized through the data contract or written as a Bookmark XML element.
 * Each constructor ends by building the open and remove commands, so a bookmark can be used from
 * the UI as soon as it exists. GetUnderlyingEntity maps the stored Id back to a loaded domain or
 * template, or builds a property definition, and otherwise falls back to the bookmark itself.
 */
using System.Linq;
using GalaSoft.MvvmLight.Command;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.Xml.Serialization;
using com.dranelio.oxygen.helper;

namespace com.dranelio.oxygen.viewmodel.tools
{
	[DataContract]
    public class BookMarkO2Entity : BaseOxygenEntity, IBookMarkEntity
    {
		protected string _groupNode = "";

		protected bool _groupStatus;

		[ DataMember( ) ]
        public bool GroupStatus
        {
            get { return _groupStatus; }
            set
            {
                _groupStatus = value;
            }
        }
        [ DataMember( ) ]
        public string GroupNode
        {
            get { return _groupNode; }
            set
            {
                _groupNode = value;
            }
        }
		[ XmlIgnore ]
        public string BookMarkDataType
        {
            // Derived from DataType, so it is excluded from XML serialization; ToXML writes it as
            // the OxygenDataType attribute.
            get { return DataType.ToString( ); }
           }
		public BookMarkO2Entity( string name, int id, OxygenDataType type, bool groupstatus, string groupnode ) : base( type )
        {
           Name = name;
            Id = id;
            GroupStatus = groupstatus;
           GroupNode = groupnode;
            InitializeCommands( );
        }
        /// <summary>
        /// Copies only Name and Id, so GroupNode stays an empty string and GroupStatus stays false.
        /// </summary>
        public BookMarkO2Entity( BaseOxygenEntity book ) : base( book.DataType )
        {
            Name = book.Name;
            Id = book.Id;
            InitializeCommands( );
        }
        public BookMarkO2Entity( BaseOxygenEntity book, bool groupstatus, string groupnode ) : base( book.DataType )
        {
            _groupNode = groupnode;
            _groupStatus = groupstatus;
            Name = book.Name;
            Id = book.Id;

            InitializeCommands( );
        }

		public RelayCommand OpenCommand
        {
            get; private set;
        }
		public RelayCommand RemoveCommand
        {
            get; private set;
        }
        protected void InitializeCommands( )
        {
            OpenCommand = new RelayCommand( ( ) =>
                {
					WindowManager.OpenEntityWindow( this, false, false );
                } );
            RemoveCommand = new RelayCommand( ( ) =>
                {
                   // Removes this exact instance from the bookmark tool's collection, reached
                   // through a new locator; if the instance is not in the collection, nothing
                   // changes.
                   var vm = new ViewModelLocator();
                   vm.BookmarkToolVM.BookmarkCollection.Remove(this);
                } );
        }
        public BaseOxygenEntity GetUnderlyingEntity( )
        {
            switch( DataType )
            {
                case OxygenDataType.Domain:
					var d = new ViewModelLocator( ).DomainListVM.DomainList.FirstOrDefault( d0 => d0.Id == Id );
                    // When the loaded domain list has no entry with this Id, the bookmark itself
                    // is returned.
                    return d == null ? this : d.Domain;
				case OxygenDataType.PropertyDefinition:
					// Property definitions are not looked up: each call builds a new object that
					// carries only this Id and Name.
					return new admin.OxygenAdminPropertyDefinition( OxygenApplication.Current.AppClient.CurrentUserDate )
                           {
							   Id = Id,
							   Name = Name
						   };
				case OxygenDataType.Template:
					var t = new ViewModelLocator( ).TemplateListVM.TemplateList.FirstOrDefault( d0 => d0.Id == Id );
                    return t == null ? this : t;
                default:
                    return this;
            }
        }
        public XElement ToXML( )
       {
            var xEl = new XElement( "Bookmark",
               new XAttribute( "OxygenDataType", BookMarkDataType ),
               new XAttribute( "Id", Id ),
               new XAttribute( "Name", Name ),
               new XAttribute("GroupNode", GroupNode.ToString()),
               new XAttribute("GroupSatus", GroupStatus.ToString())
);

            return xEl;
        }
    }
}

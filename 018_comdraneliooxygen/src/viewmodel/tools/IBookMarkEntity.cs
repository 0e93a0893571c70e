using GalaSoft.MvvmLight.Command;
using System.Xml.Linq;
namespace com.dranelio.oxygen.viewmodel.tools
{
      /// <summary>
      /// Interface of BookMark's items
      /// </summary>
      public interface IBookMarkEntity
      {
            /// <summary>
            /// gets the Id in database associated to the BookMark
            /// </summary>
            int Id { get; }

            /// <summary>
            /// Gets and sets the name of BookMark
            /// </summary>
            string Name { get; set; }

            /// <summary>
            /// Gets the technical type of the BookMark, is used in the configuration xml <seealso cref="ToXML()"/> 
            /// </summary>
            string BookMarkDataType { get;}

            /// <summary>
            /// Indicates if the bookmark is in a group or not.
            /// </summary>
            bool GroupStatus { get; set; }

            /// <summary>
            /// Indicates the name of the group. If this property is set to an empty string (string.Empty), the BookMark is in the group "<seealso cref="BookmarkViewModel.NoneGroupName"/>"
            /// </summary>
            string GroupNode { get; set; }

            /// <summary>
            /// Command which execute the open action on the entity
            /// </summary>
            RelayCommand OpenCommand { get; }

            /// <summary>
            /// Command which asks to remove the BookMark
            /// </summary>
            RelayCommand RemoveCommand { get; }

            /// <summary>
            /// Serialises the bookmark for the configuration xml, using BookMarkDataType as its
            /// technical type.
            /// </summary>
            XElement ToXML();

      }
}

/*
 * Context reference that stands for a whole type rather than one entity. Its Id is fixed at -1 and
 * ignores assignment. The factory returns this class when given id -1 and an entity reference for
 * any other id.
 */
using System.Runtime.Serialization;
namespace com.dranelio.oxygen {
    using com.dranelio.url.v6;
    using com.dranelio.enums;

    [DataContract]
	public class ContextPlusReference : BaseContextReference {

        [DataMember]
        public override int Id { get { return -1; } set { } }

		public override com.dranelio.url.v6.Importance Importance {
			get { return new LowLevelImportance(TypeNuHelper.GetImportance(Type)); }
		}

        public ContextPlusReference()
            : base() { 
        }

        public ContextPlusReference(TypeNu t)
            : this() { // delegation constructor
            Type = t;
        }

        public static IContextReference CreateContextReference(TypeNu t, int id) {
			if(id == -1) {
				return new ContextPlusReference(t);
			}
            return new EntityContextReference(t, id);
		}

        /// <summary>
        /// Matches any reference of the same Type, whatever its id.
        /// </summary>
        public override bool IsIncludedIn(IContextReference item) {
            return Type == item.Type;
        }
	}
}

#pragma warning disable 1591

namespace com.dranelio.wcf.oxygen.admin.clients {
    
    internal class Resources {
        
        /// <summary>
        ///   Gets a string similar to The operation did not complete within the allotted timeout of {0}. The time allotted to this operation may have been a portion of a longer timeout..
        /// </summary>
        internal static string TimeoutOnOperation {
            get {
                return "The operation did not complete within the allotted timeout of {0}. The time allotted to this operation may have been a portion of a longer timeout.";
            }
        }
    }
}

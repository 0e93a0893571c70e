/*
 * Tab positions for choosing a context, by filter or by drag.
 */
namespace com.dranelio.oxygen.viewmodel.tools {
    public enum ContextTabIndex {
        
        ContextByFilter,
        
        ContextByDrag,
    }
}

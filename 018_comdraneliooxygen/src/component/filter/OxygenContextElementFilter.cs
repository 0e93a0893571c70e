/*
 * Filters grid rows of context elements against the typed filter text. A row passes if its type
 * name contains the text (case-insensitive), if the base name match succeeds, or if its Id equals
 * the text parsed as an integer. Parse must run before FilterCallback so the parsed id reflects
 * the current text.
 */
using System;
using com.dranelio.oxygen.admin;
using com.dranelio.enums;
using com.dranelio.toolkit.wpf.controls.generic;


namespace com.dranelio.oxygen.component.filter
{
      public class OxygenContextElementFilter : GridViewCustomFilter
      {
      #region variables
           /// <summary>
           /// Holds the filter text as an integer, or null when it is not one. For example, "42"
           /// gives 42 and "4a" gives null.
           /// </summary>
           int? _id;
      #endregion

      #region methods
            public bool Matches(int? id)
            {
                  if (id == null) return false;
        
                  if (_id != null)
                  {
                        if (_id == id)
                        return true;
                  }
        
                  return false;
            }
        
            public bool Matches(TypeNu? type)
            {
                  if (type == null) return false;
        
                  if (_filterText != null)
                  {
                        // ToString gives the enum member name, so the text matches any part of it.
                        if (type.Value.ToString().IndexOf(_filterText, StringComparison.InvariantCultureIgnoreCase) != -1)
                              return true;
                  }
        
                  return false;
            }
        
        
            public override void Parse(string text)
            {
                  base.Parse(text);

                  // ParseId runs after base.Parse because it reads _filterText.
                  ParseId();
            }
        
            void ParseId()
            {
                  int id;
                  if (Int32.TryParse(_filterText, out id))
                        _id = id;
                  else
                        _id = null;
            }
        #endregion

        #region override
            public override bool FilterCallback(object item)
            {
                  IOxygenAdminContextElement contextElement = item as IOxygenAdminContextElement;
                  
                  if (contextElement == null) 
                        return false;

                  
                  // The checks short-circuit in order: type, then name, then id. A non-numeric
                  // filter text can never match by id.
                  if (Matches(contextElement.Type) || base.Matches(contextElement.Name) || Matches(contextElement.Id ))
                        return true;
        
                  return false;
            }
        #endregion

      }
}

/*
 * Picks a style for each entry of a grouped bookmark list: a group with an empty name gets
 * "StyleForNoneGroupedElements", any other group gets "StyleForGroupedElements", and non-group
 * items fall back to the base selector.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace com.dranelio.oxygen.component.bookmark
{
      internal class BookMarkItemStyleSelector : StyleSelector
      {
            public override Style SelectStyle(object item, DependencyObject container)
            {
                  CollectionViewGroup group = item as CollectionViewGroup;

                  //if an item is a group
                  if(group != null)
                  {
                        //if item is the group "None"
                        if(group.Name.Equals(string.Empty) )
                        {
                              // FindResource searches upward from the group's container through
                              // its resource scopes.
                              return (container as GroupItem).FindResource("StyleForNoneGroupedElements") as Style;
                        }

                        else
                        {
                              return (container as GroupItem).FindResource("StyleForGroupedElements") as Style;
                        }

                  }

                  
                  return base.SelectStyle(item, container);
            }



      }
}

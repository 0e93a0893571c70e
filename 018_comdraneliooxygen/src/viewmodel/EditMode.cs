/*
 * Three edit states: domain and property, property only, or none.
 */
namespace com.dranelio.oxygen.viewmodel
{
      public enum EditMode
      {
            DomainAndProperty,
            Property,
            None
      }
}

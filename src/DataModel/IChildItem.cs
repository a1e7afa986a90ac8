/*
 * Contract for objects exposing a readable and writable unsigned parent identifier.
 */
namespace RenveBex.DataModel {
  interface IChildItem {
    uint ParentID {
      get;
      set;
    }
  }
}

/*
 * Declares a settable ParentID for items that refer to an owner by a numeric ID.
 */
namespace RenveBex.DataModel
{
    interface IChildKeyItem
    {
        uint ParentID { get; set; }
    }
}

/*
 * Declares a settable numeric ID for items that are identified by a key.
 */
namespace RenveBex.DataModel
{
    interface IKeyItem
    {
        uint ID { get; set; }
    }
}

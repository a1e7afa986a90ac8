/*
 * Lets an object expose its binary form as a byte array together with an integer size.
 */
namespace RenveBex.FileInterface
{
    interface IBinaryData
    {
        byte[] ToByteArray();
        int Size { get; }
    }
}

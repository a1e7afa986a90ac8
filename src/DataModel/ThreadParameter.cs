/*
 * Carries a single completion flag, false until set by its user.
 */
namespace RenveBex.DataModel
{
internal class ThreadParameter
{
    public bool IsCompleted { get; set; }

    public ThreadParameter()
    {
        IsCompleted = false;
    }
}
}

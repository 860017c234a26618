/*
 * Declares an empty public class with no fields, properties or methods.
 */
namespace RotoCycle.Model
{
    public class Class1
    {
    }
}

/*
 * Declares intPtr, a class with no members, in the HrdLogCat namespace.
 */
namespace HrdLogCat
{
    class intPtr
    {    }
}

/*
 * Declares GalbevelUIToolkit in TorlaDex with one private parameterless method, test.
 */
namespace TorlaDex
{
    public class GalbevelUIToolkit
    {
        void test()
        {
        }
    }
}

/*
 * Declares a parameterless void delegate type for passing a method to run.
 */
namespace LDProgrammer
{
    internal delegate void ThreadMethodDelegate();
}
